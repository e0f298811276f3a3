/*
 * Updates the arcade stage map and the best-score label shown for the current arcade start point.
 * UpdateStagesLockedState looks at one stage index, arcadeStageId, in each call and compares it
 * with the static InGameHandler.arcadeLatestCheckPoint. It either resets that stage's icon and
 * line and sets the index to -1, puts the stage into the add-line state, or hands it to
 * UpdateStagesAnimState. Once the index is -1, it rebuilds stagesUnlockedState.
 * UpdateArcadeModeScore picks a slot in InGameHandler.arcadeBestScores from
 * InGameHandler.arcadeStartLevel. Both methods key on the same sixteen checkpoint values (1, 7,
 * 11, 14, 15, 21, 25, 28, 29, 35, 39, 42, 43, 49, 53, 56), so the two lists must be changed
 * together.
 */
using UnityEngine;
using Boo.Lang.Runtime;

public partial class LoopHandler : MonoBehaviour
{
    /// <summary>
    /// Handles the single stage whose index is in arcadeStageId, from 0 to 55. Checkpoint value k
    /// belongs to stage index k-1, which opens a segment that runs up to the stage before the next
    /// checkpoint. Segment checkpoint 7 covers stages 6 to 9, and checkpoint 11 covers stages 10 to
    /// 12. Each block sets the stage to the red sprite, or the boss red sprite at boss indices,
    /// when the latest checkpoint has not moved past the stage's segment. Otherwise it lets
    /// UpdateStagesAnimState handle the stage. Any other index, including -1, matches no stage
    /// block.
    /// </summary>
    private void UpdateStagesLockedState()
    {
        // Stages 0 to 5 belong to checkpoint 1, so they reset only when the latest checkpoint
        // equals exactly 1. At every later checkpoint they fall to UpdateStagesAnimState.
        if (arcadeStageId == 0 && InGameHandler.arcadeLatestCheckPoint == 1)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            // Stage 0 is the only stage whose line is switched on when it resets. Every other
            // reset branch turns its line off.
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(true);
            // Setting -1 ends the work for this stage. The blocks are separate if statements
            // rather than one chain, so no later stage block matches -1 in this call, and the
            // unlocked-state rebuild at the bottom runs right away.
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 0)
            this.UpdateStagesAnimState();

        // Same test as stage 0, but the line is hidden. From stage 1 on, every reset branch hides
        // the stage's line object.
        if (arcadeStageId == 1 && InGameHandler.arcadeLatestCheckPoint == 1)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 1)
            this.UpdateStagesAnimState();

        if (arcadeStageId == 2 && InGameHandler.arcadeLatestCheckPoint == 1)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 2)
            this.UpdateStagesAnimState();

        if (arcadeStageId == 3 && InGameHandler.arcadeLatestCheckPoint == 1)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 3)
            this.UpdateStagesAnimState();

        if (arcadeStageId == 4 && InGameHandler.arcadeLatestCheckPoint == 1)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 4)
            this.UpdateStagesAnimState();

        // Index 5 is the last stage of the checkpoint-1 segment and uses the boss red sprite.
        // Indices 9, 13, 19, 23, 27, 33, 37, 41, 47, 51 and 55 do the same.
        if (arcadeStageId == 5 && InGameHandler.arcadeLatestCheckPoint == 1)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageBossRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 5)
            this.UpdateStagesAnimState();

        // Stage 6 opens the checkpoint-7 segment, so it has three outcomes. If the latest
        // checkpoint is below 7, the stage resets. If it equals 7, the stage gets the red sprite
        // and enters the add-line state. If it is above 7, it animates. With checkpoint 7, for
        // example, the middle branch runs.
        if (arcadeStageId == 6 && InGameHandler.arcadeLatestCheckPoint < 7)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 6 && InGameHandler.arcadeLatestCheckPoint == 7)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            // The add-line branch leaves arcadeStageId unchanged instead of setting it to -1. So
            // stagesUnlockedState is not rebuilt in this call, and the same stage can come back
            // through this branch on the next call.
            arcadeModeStageState = STAGE_ADD_LINE;
            this.UpdateStagesAnimState();
        }
        else if (arcadeStageId == 6)
            this.UpdateStagesAnimState();

        // Stages after a segment's first stage test with less-than-or-equal against the segment's
        // checkpoint. With checkpoint 7, stage 8 resets and the index becomes -1. With checkpoint
        // 11, stage 8 goes to UpdateStagesAnimState.
        if (arcadeStageId == 7 && InGameHandler.arcadeLatestCheckPoint <= 7)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 7)
            this.UpdateStagesAnimState();

        if (arcadeStageId == 8 && InGameHandler.arcadeLatestCheckPoint <= 7)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 8)
            this.UpdateStagesAnimState();

        if (arcadeStageId == 9 && InGameHandler.arcadeLatestCheckPoint <= 7)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageBossRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 9)
            this.UpdateStagesAnimState();

        // Stage 10 opens the checkpoint-11 segment and uses the same three-way split as stage 6:
        // below 11 it resets, at 11 it enters the add-line state, above 11 it animates.
        if (arcadeStageId == 10 && InGameHandler.arcadeLatestCheckPoint < 11)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 10 && InGameHandler.arcadeLatestCheckPoint == 11)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            arcadeModeStageState = STAGE_ADD_LINE;
            this.UpdateStagesAnimState();
        }
        else if (arcadeStageId == 10)
            this.UpdateStagesAnimState();

        if (arcadeStageId == 11 && InGameHandler.arcadeLatestCheckPoint <= 11)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 11)
            this.UpdateStagesAnimState();

        if (arcadeStageId == 12 && InGameHandler.arcadeLatestCheckPoint <= 11)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 12)
            this.UpdateStagesAnimState();

        // Stage 13 is both a boss and the first stage of the checkpoint-14 segment. Its add-line
        // branch therefore keeps the boss red sprite rather than the plain red one.
        if (arcadeStageId == 13 && InGameHandler.arcadeLatestCheckPoint < 14)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageBossRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 13 && InGameHandler.arcadeLatestCheckPoint == 14)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageBossRedSprite;
            arcadeModeStageState = STAGE_ADD_LINE;
            this.UpdateStagesAnimState();
        }
        else if (arcadeStageId == 13)
            this.UpdateStagesAnimState();

        // Checkpoints 14 and 15 are adjacent, so the checkpoint-14 segment holds only stage 13,
        // and stage 14 opens the next segment.
        if (arcadeStageId == 14 && InGameHandler.arcadeLatestCheckPoint < 15)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 14 && InGameHandler.arcadeLatestCheckPoint == 15)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            arcadeModeStageState = STAGE_ADD_LINE;
            this.UpdateStagesAnimState();
        }
        else if (arcadeStageId == 14)
            this.UpdateStagesAnimState();

        // Stages 15 to 19 all test against checkpoint 15, the checkpoint of their segment. Stage
        // 19, the boss, closes the segment.
        if (arcadeStageId == 15 && InGameHandler.arcadeLatestCheckPoint <= 15)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 15)
            this.UpdateStagesAnimState();

        if (arcadeStageId == 16 && InGameHandler.arcadeLatestCheckPoint <= 15)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 16)
            this.UpdateStagesAnimState();

        if (arcadeStageId == 17 && InGameHandler.arcadeLatestCheckPoint <= 15)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 17)
            this.UpdateStagesAnimState();

        if (arcadeStageId == 18 && InGameHandler.arcadeLatestCheckPoint <= 15)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 18)
            this.UpdateStagesAnimState();

        // Boss stage closing the checkpoint-15 segment. It resets at checkpoint 15 or lower and
        // animates from checkpoint 21 on.
        if (arcadeStageId == 19 && InGameHandler.arcadeLatestCheckPoint <= 15)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageBossRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 19)
            this.UpdateStagesAnimState();

        // Stage 20 opens the checkpoint-21 segment, which runs through the boss at 23.
        if (arcadeStageId == 20 && InGameHandler.arcadeLatestCheckPoint < 21)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 20 && InGameHandler.arcadeLatestCheckPoint == 21)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            arcadeModeStageState = STAGE_ADD_LINE;
            this.UpdateStagesAnimState();
        }
        else if (arcadeStageId == 20)
            this.UpdateStagesAnimState();

        if (arcadeStageId == 21 && InGameHandler.arcadeLatestCheckPoint <= 21)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 21)
            this.UpdateStagesAnimState();

        if (arcadeStageId == 22 && InGameHandler.arcadeLatestCheckPoint <= 21)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 22)
            this.UpdateStagesAnimState();

        if (arcadeStageId == 23 && InGameHandler.arcadeLatestCheckPoint <= 21)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageBossRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 23)
            this.UpdateStagesAnimState();

        // Stage 24 opens the checkpoint-25 segment. That segment holds only stages 24 to 26,
        // because stage 27 opens checkpoint 28.
        if (arcadeStageId == 24 && InGameHandler.arcadeLatestCheckPoint < 25)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 24 && InGameHandler.arcadeLatestCheckPoint == 25)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            arcadeModeStageState = STAGE_ADD_LINE;
            this.UpdateStagesAnimState();
        }
        else if (arcadeStageId == 24)
            this.UpdateStagesAnimState();

        if (arcadeStageId == 25 && InGameHandler.arcadeLatestCheckPoint <= 25)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 25)
            this.UpdateStagesAnimState();

        if (arcadeStageId == 26 && InGameHandler.arcadeLatestCheckPoint <= 25)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 26)
            this.UpdateStagesAnimState();

        // Stage 27 is a boss that also opens the checkpoint-28 segment, like stage 13. Checkpoints
        // 28 and 29 are adjacent, so this segment holds only stage 27.
        if (arcadeStageId == 27 && InGameHandler.arcadeLatestCheckPoint < 28)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageBossRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 27 && InGameHandler.arcadeLatestCheckPoint == 28)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageBossRedSprite;
            arcadeModeStageState = STAGE_ADD_LINE;
            this.UpdateStagesAnimState();
        }
        else if (arcadeStageId == 27)
            this.UpdateStagesAnimState();

        // Stage 28 opens the checkpoint-29 segment, which runs through the boss at 33.
        if (arcadeStageId == 28 && InGameHandler.arcadeLatestCheckPoint < 29)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 28 && InGameHandler.arcadeLatestCheckPoint == 29)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            arcadeModeStageState = STAGE_ADD_LINE;
            this.UpdateStagesAnimState();
        }
        else if (arcadeStageId == 28)
            this.UpdateStagesAnimState();

        if (arcadeStageId == 29 && InGameHandler.arcadeLatestCheckPoint <= 29)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 29)
            this.UpdateStagesAnimState();

        if (arcadeStageId == 30 && InGameHandler.arcadeLatestCheckPoint <= 29)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 30)
            this.UpdateStagesAnimState();

        if (arcadeStageId == 31 && InGameHandler.arcadeLatestCheckPoint <= 29)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 31)
            this.UpdateStagesAnimState();

        if (arcadeStageId == 32 && InGameHandler.arcadeLatestCheckPoint <= 29)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 32)
            this.UpdateStagesAnimState();

        if (arcadeStageId == 33 && InGameHandler.arcadeLatestCheckPoint <= 29)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageBossRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 33)
            this.UpdateStagesAnimState();

        // Stage 34 opens the checkpoint-35 segment, which ends at the boss at 37.
        if (arcadeStageId == 34 && InGameHandler.arcadeLatestCheckPoint < 35)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 34 && InGameHandler.arcadeLatestCheckPoint == 35)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            arcadeModeStageState = STAGE_ADD_LINE;
            this.UpdateStagesAnimState();
        }
        else if (arcadeStageId == 34)
            this.UpdateStagesAnimState();

        if (arcadeStageId == 35 && InGameHandler.arcadeLatestCheckPoint <= 35)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 35)
            this.UpdateStagesAnimState();

        if (arcadeStageId == 36 && InGameHandler.arcadeLatestCheckPoint <= 35)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 36)
            this.UpdateStagesAnimState();

        if (arcadeStageId == 37 && InGameHandler.arcadeLatestCheckPoint <= 35)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageBossRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 37)
            this.UpdateStagesAnimState();

        // Stage 38 opens the checkpoint-39 segment, which holds stages 38 to 40.
        if (arcadeStageId == 38 && InGameHandler.arcadeLatestCheckPoint < 39)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 38 && InGameHandler.arcadeLatestCheckPoint == 39)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            arcadeModeStageState = STAGE_ADD_LINE;
            this.UpdateStagesAnimState();
        }
        else if (arcadeStageId == 38)
            this.UpdateStagesAnimState();

        if (arcadeStageId == 39 && InGameHandler.arcadeLatestCheckPoint <= 39)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 39)
            this.UpdateStagesAnimState();

        if (arcadeStageId == 40 && InGameHandler.arcadeLatestCheckPoint <= 39)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 40)
            this.UpdateStagesAnimState();

        // Boss stage 41 opens checkpoint 42. Checkpoints 42 and 43 are adjacent, so this segment
        // is just this stage.
        if (arcadeStageId == 41 && InGameHandler.arcadeLatestCheckPoint < 42)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageBossRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 41 && InGameHandler.arcadeLatestCheckPoint == 42)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageBossRedSprite;
            arcadeModeStageState = STAGE_ADD_LINE;
            this.UpdateStagesAnimState();
        }
        else if (arcadeStageId == 41)
            this.UpdateStagesAnimState();

        // Stage 42 opens the checkpoint-43 segment, which runs through the boss at 47.
        if (arcadeStageId == 42 && InGameHandler.arcadeLatestCheckPoint < 43)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 42 && InGameHandler.arcadeLatestCheckPoint == 43)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            arcadeModeStageState = STAGE_ADD_LINE;
            this.UpdateStagesAnimState();
        }
        else if (arcadeStageId == 42)
            this.UpdateStagesAnimState();

        if (arcadeStageId == 43 && InGameHandler.arcadeLatestCheckPoint <= 43)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 43)
            this.UpdateStagesAnimState();

        if (arcadeStageId == 44 && InGameHandler.arcadeLatestCheckPoint <= 43)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 44)
            this.UpdateStagesAnimState();

        if (arcadeStageId == 45 && InGameHandler.arcadeLatestCheckPoint <= 43)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 45)
            this.UpdateStagesAnimState();

        if (arcadeStageId == 46 && InGameHandler.arcadeLatestCheckPoint <= 43)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 46)
            this.UpdateStagesAnimState();

        if (arcadeStageId == 47 && InGameHandler.arcadeLatestCheckPoint <= 43)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageBossRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 47)
            this.UpdateStagesAnimState();

        // Stage 48 opens the checkpoint-49 segment, which ends at the boss at 51.
        if (arcadeStageId == 48 && InGameHandler.arcadeLatestCheckPoint < 49)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 48 && InGameHandler.arcadeLatestCheckPoint == 49)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            arcadeModeStageState = STAGE_ADD_LINE;
            this.UpdateStagesAnimState();
        }
        else if (arcadeStageId == 48)
            this.UpdateStagesAnimState();

        if (arcadeStageId == 49 && InGameHandler.arcadeLatestCheckPoint <= 49)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 49)
            this.UpdateStagesAnimState();

        if (arcadeStageId == 50 && InGameHandler.arcadeLatestCheckPoint <= 49)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 50)
            this.UpdateStagesAnimState();

        if (arcadeStageId == 51 && InGameHandler.arcadeLatestCheckPoint <= 49)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageBossRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 51)
            this.UpdateStagesAnimState();

        // Stage 52 opens the checkpoint-53 segment, which holds stages 52 to 54.
        if (arcadeStageId == 52 && InGameHandler.arcadeLatestCheckPoint < 53)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 52 && InGameHandler.arcadeLatestCheckPoint == 53)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            arcadeModeStageState = STAGE_ADD_LINE;
            this.UpdateStagesAnimState();
        }
        else if (arcadeStageId == 52)
            this.UpdateStagesAnimState();

        if (arcadeStageId == 53 && InGameHandler.arcadeLatestCheckPoint <= 53)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 53)
            this.UpdateStagesAnimState();

        if (arcadeStageId == 54 && InGameHandler.arcadeLatestCheckPoint <= 53)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 54)
            this.UpdateStagesAnimState();

        // Stage 55 is the highest index handled, so the sprite and line arrays must hold at least
        // 56 entries whenever this index arrives. It is a boss that opens checkpoint 56.
        if (arcadeStageId == 55 && InGameHandler.arcadeLatestCheckPoint < 56)
        {
            eStagesRenderer[arcadeStageId].sprite = eStageBossRedSprite;
            eStagesLinesRenderer[arcadeStageId].gameObject.SetActive(false);
            arcadeStageId = -1;
        }
        else if (arcadeStageId == 55 && InGameHandler.arcadeLatestCheckPoint == 56 && (!eStagesLinesRenderer[arcadeStageId].gameObject.activeSelf || !(eStagesLinesRenderer[arcadeStageId].transform.localScale.x >= 1.25f)))
        {
            // The extra condition lets this branch run only while the line object is inactive or
            // its x scale is below 1.25. Once the line is active at 1.25 or wider, the final else
            // hands the stage to UpdateStagesAnimState, so STAGE_ADD_LINE is no longer set again
            // on every call.
            eStagesRenderer[arcadeStageId].sprite = eStageBossRedSprite;
            arcadeModeStageState = STAGE_ADD_LINE;
            this.UpdateStagesAnimState();
        }
        else if (arcadeStageId == 55)
            this.UpdateStagesAnimState();

        // The rebuild happens only after a stage block has reset its stage and set -1 in this
        // call, or when the call began with -1. If arcadeStageId is any other value, the array
        // keeps its previous contents.
        if (arcadeStageId == -1)
        {
            int i = 0;
            // Every entry is overwritten, so nothing from an earlier rebuild survives. An empty
            // array leaves the loop without doing anything.
            for (; i < stagesUnlockedState.Length; i++)
            {
                // An entry is 1 when its index lies before the latest checkpoint's stage. With
                // checkpoint 7, for example, indices 0 to 5 get 1 and index 6 onward gets 0. With
                // checkpoint 1 every entry is 0. When arcadeComplete is 1, every entry is 1
                // whatever the checkpoint.
                if (i < InGameHandler.arcadeLatestCheckPoint - 1 || InGameHandler.arcadeComplete == 1)
                    stagesUnlockedState[i] = 1;
                else
                    stagesUnlockedState[i] = 0;
            }
        }
    }

    /// <summary>
    /// Writes "score " followed by one best score into textArcadeScore. The slot is chosen by the
    /// start level and, when prev is true, moved back one slot. Start levels use the same sixteen
    /// checkpoint values as the stage map, in order, so slot n holds the best score for the nth
    /// checkpoint. The array therefore needs at least 16 entries.
    /// </summary>
    private void UpdateArcadeModeScore(bool prev, bool update)
    {
        // Init runs before the text is set, so the label is written after that reset. It runs even
        // when the start level matches no value below.
        if (update)
            textArcadeScoreScript.Init();
        // The offset is added to every slot except start level 1's. Start level 1 always reads
        // slot 0, so no index of -1 is ever formed.
        int slotOffset = 0;
        // With prev, each start level reads the slot of the checkpoint before it. For example,
        // start level 14 normally reads slot 3, but with prev it reads slot 2, which is start
        // level 11's own slot. Start level 7 with prev reads slot 0, the same as start level 1.
        if (prev)
            slotOffset = -1;
        // Each start level maps to one fixed slot: 1 gives slot 0, 7 gives 1, 11 gives 2, and so
        // on up to 56, which gives 15. The score is appended to "score " through the Boo runtime's
        // addition helper. A start level outside these sixteen values matches no branch, so the
        // label keeps whatever text it already had.
        if (InGameHandler.arcadeStartLevel == 1)
            textArcadeScore.text = RuntimeServices.op_Addition("score ", InGameHandler.arcadeBestScores[0]);
        else if (InGameHandler.arcadeStartLevel == 7)
            textArcadeScore.text = RuntimeServices.op_Addition("score ", InGameHandler.arcadeBestScores[1 + slotOffset]);
        else if (InGameHandler.arcadeStartLevel == 11)
            textArcadeScore.text = RuntimeServices.op_Addition("score ", InGameHandler.arcadeBestScores[2 + slotOffset]);
        else if (InGameHandler.arcadeStartLevel == 14)
            textArcadeScore.text = RuntimeServices.op_Addition("score ", InGameHandler.arcadeBestScores[3 + slotOffset]);
        else if (InGameHandler.arcadeStartLevel == 15)
            textArcadeScore.text = RuntimeServices.op_Addition("score ", InGameHandler.arcadeBestScores[4 + slotOffset]);
        else if (InGameHandler.arcadeStartLevel == 21)
            textArcadeScore.text = RuntimeServices.op_Addition("score ", InGameHandler.arcadeBestScores[5 + slotOffset]);
        else if (InGameHandler.arcadeStartLevel == 25)
            textArcadeScore.text = RuntimeServices.op_Addition("score ", InGameHandler.arcadeBestScores[6 + slotOffset]);
        else if (InGameHandler.arcadeStartLevel == 28)
            textArcadeScore.text = RuntimeServices.op_Addition("score ", InGameHandler.arcadeBestScores[7 + slotOffset]);
        else if (InGameHandler.arcadeStartLevel == 29)
            textArcadeScore.text = RuntimeServices.op_Addition("score ", InGameHandler.arcadeBestScores[8 + slotOffset]);
        else if (InGameHandler.arcadeStartLevel == 35)
            textArcadeScore.text = RuntimeServices.op_Addition("score ", InGameHandler.arcadeBestScores[9 + slotOffset]);
        else if (InGameHandler.arcadeStartLevel == 39)
            textArcadeScore.text = RuntimeServices.op_Addition("score ", InGameHandler.arcadeBestScores[10 + slotOffset]);
        else if (InGameHandler.arcadeStartLevel == 42)
            textArcadeScore.text = RuntimeServices.op_Addition("score ", InGameHandler.arcadeBestScores[11 + slotOffset]);
        else if (InGameHandler.arcadeStartLevel == 43)
            textArcadeScore.text = RuntimeServices.op_Addition("score ", InGameHandler.arcadeBestScores[12 + slotOffset]);
        else if (InGameHandler.arcadeStartLevel == 49)
            textArcadeScore.text = RuntimeServices.op_Addition("score ", InGameHandler.arcadeBestScores[13 + slotOffset]);
        else if (InGameHandler.arcadeStartLevel == 53)
            textArcadeScore.text = RuntimeServices.op_Addition("score ", InGameHandler.arcadeBestScores[14 + slotOffset]);
        else if (InGameHandler.arcadeStartLevel == 56)
            textArcadeScore.text = RuntimeServices.op_Addition("score ", InGameHandler.arcadeBestScores[15 + slotOffset]);
    }
}
