/*
 * Runs the arcade stage map's reveal animation one frame per call, walking arcadeStageId upward
 * from its current value to stage 55. Each stage alternates between an explode phase, which may
 * play an unlock effect and then swaps the stage icon to its blue sprite, and an add-line phase,
 * which widens the stage's connecting line. arcadeModeStageState and arcadeModeAnimTimer carry
 * progress between calls, and arcadeStageId of -1 stops the animation.
 */
using UnityEngine;
using System;

public partial class LoopHandler : MonoBehaviour {
	
	void UpdateStagesAnimState()
	{
		if(arcadeStageId == -1) 
			return;
		
		float maxScaleForStageLine = 0;
		// Stages in this list get a line with a full x scale of 1.25, and every other stage gets
		// 0.85.
		if(arcadeStageId == 0 || arcadeStageId == 1 || arcadeStageId == 6 || arcadeStageId == 7 || arcadeStageId == 10 || arcadeStageId == 11 ||
			arcadeStageId == 13 || arcadeStageId == 14 || arcadeStageId == 15 || arcadeStageId == 20 || arcadeStageId == 21 || arcadeStageId == 24||
				arcadeStageId == 25 || arcadeStageId == 27 || arcadeStageId == 28 || arcadeStageId == 29 ||
					arcadeStageId == 34 || arcadeStageId == 35 || arcadeStageId == 38	|| arcadeStageId == 39 || arcadeStageId == 41 ||
						arcadeStageId == 42 || arcadeStageId == 43 || arcadeStageId == 48 || arcadeStageId == 49 ||
							arcadeStageId == 52 || arcadeStageId == 53 || arcadeStageId == 55)
			maxScaleForStageLine = 1.25f;
		else
			maxScaleForStageLine = 0.85f;
			
		Transform uiStageCompleteFXObject = null;
		var stageLineTf = eStagesLinesRenderer[arcadeStageId].GetComponent<Transform>();
		if(arcadeModeStageState == STAGE_EXPLODE) {
			// A negative timer means the phase is just starting. A stage whose unlock state is 0
			// starts timing from 0 and spawns the effect. A stage already unlocked jumps to 0.35,
			// so the explode phase ends on the next frame.
			if(arcadeModeAnimTimer < 0)
			{
				if(stagesUnlockedState[arcadeStageId] == 0) {
					arcadeModeAnimTimer = 0;
					uiStageCompleteFXObject = (Transform) Instantiate(uiStageCompleteFXPrefab, eStagesRenderer[arcadeStageId].GetComponent<Transform>().position, uiStageCompleteFXPrefab.rotation);
					uiStageCompleteFXObject.parent = arcadeModeScreenTransform;
					Destroy(uiStageCompleteFXObject.gameObject, 2f);
					if(gameSoundsFXOn == LoopHandler.SET_TO_ON) {
						AudioManager.PlaySoundFX(AudioManager.UI_STAGE_UNLOCK);
					}
				}
				else {
					arcadeModeAnimTimer = 0.35f;
				}
			}
			else if(arcadeModeAnimTimer >= 0.35f)
			{
				// Resetting to -1 lets the next explode phase enter its start branch again.
				arcadeModeAnimTimer = -1;
				arcadeModeStageState = STAGE_ADD_LINE;
				if(arcadeStageId == 5 || arcadeStageId == 9 || arcadeStageId == 13 || arcadeStageId == 19 || arcadeStageId == 23 ||
					arcadeStageId == 27 || arcadeStageId == 33 || arcadeStageId == 37 || arcadeStageId == 41 || arcadeStageId == 47 ||
						arcadeStageId == 51 || arcadeStageId == 55) {
					eStagesRenderer[arcadeStageId].sprite = eStageBossBlueSprite;
				} else {
					eStagesRenderer[arcadeStageId].sprite = eStageBlueSprite;
				}
				// Stage 55 has no following line, so it is marked unlocked and the animation stops
				// here.
				if(arcadeStageId == 55) {
					stagesUnlockedState[arcadeStageId] = 1;
					arcadeStageId = -1;
				}	
			}
			
			if(arcadeModeAnimTimer >= 0)
				arcadeModeAnimTimer += Time.deltaTime;
		}
		else if(arcadeModeStageState == STAGE_ADD_LINE) {
			// On the first frame a locked stage's line starts at zero width. An unlocked stage's
			// line appears at full width and completes on the next frame.
			if(eStagesLinesRenderer[arcadeStageId].gameObject.activeSelf == false) {
				eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(true);
				if(stagesUnlockedState[arcadeStageId] == 0) {
					Vector3 lineScale = stageLineTf.localScale;
					lineScale.x = 0;
					stageLineTf.localScale = lineScale;
				} else {
					Vector3 lineScale = stageLineTf.localScale;
					lineScale.x = maxScaleForStageLine;
					stageLineTf.localScale = lineScale;
				}
			}
			else if(stageLineTf.localScale.x >= maxScaleForStageLine) {
				arcadeModeAnimTimer = -1;
				arcadeModeStageState = STAGE_EXPLODE;
				Vector3 lineScale = stageLineTf.localScale;
				lineScale.x = maxScaleForStageLine;
				stageLineTf.localScale = lineScale;
				arcadeStageId++;
				// If arcadeComplete is 1, the id returns to 55 so the last stage gets its explode
				// phase. Otherwise the animation ends.
				if(arcadeStageId > 55) {
					if(InGameHandler.arcadeComplete == 1) {
						arcadeStageId = 55;
					} else {
						arcadeStageId = -1;
					}
				}
			} else {
				// The line grows by 3 per second, so 1.25 takes about 0.42 seconds. Any overshoot
				// is clamped back to the maximum on the next frame.
				float scaleValue = stageLineTf.localScale.x + Time.deltaTime * 3;
				Vector3 lineScale = stageLineTf.localScale;
				lineScale.x = scaleValue;
				stageLineTf.localScale = lineScale;
			}
		}
	}

}
