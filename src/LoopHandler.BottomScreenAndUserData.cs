/*
 * Fills the bottom-screen labels with the game mode, level or elapsed time, score to beat and live
 * stats, and loads, saves and wipes player data kept in PlayerPrefs. Stored values are copied into
 * static fields of InGameHandler and SocialGaming, which the other methods read back.
 * UpdateN3DSBottomScreenUI is called once with init true to set the labels and zero the last*
 * caches. Later calls with false only rewrite labels whose value changed. The arcade branch
 * indexes arcadeBestScores, which InitUserData allocates with 16 entries, and ClearUserData ends
 * by calling InitUserData to reload the defaults.
 */
using UnityEngine;


public partial class LoopHandler : MonoBehaviour {

	/// <summary>
	/// With init true it writes the mode name, level or time label and score to beat, then resets
	/// the stat labels and caches; with init false it recomputes the time for Infinity and Panic
	/// and updates only the stats that changed.
	/// </summary>
	private void UpdateN3DSBottomScreenUI (bool init)
	{
		string levelInfo = null;
		string bestScore = null;
		if (init) { //only update once in Start function
			// Each listed arcadeStartLevel maps to a world label and an index into
			// arcadeBestScores, e.g. start level 15 gives "World 2-1" and index 4; any other start
			// level leaves both strings null, and those are what get assigned below.
			if (InGameHandler.gameMode == InGameHandler.ARCADE_MODE) {
				if (InGameHandler.arcadeStartLevel == 1) {
					levelInfo = "World 1-1";
					bestScore = "" + InGameHandler.arcadeBestScores[0];
				} else if (InGameHandler.arcadeStartLevel == 7) {
					levelInfo = "World 1-2";
					bestScore = "" + InGameHandler.arcadeBestScores[1];
				} else if (InGameHandler.arcadeStartLevel == 11) {
					levelInfo = "World 1-3";
					bestScore = "" + InGameHandler.arcadeBestScores[2];
				} else if (InGameHandler.arcadeStartLevel == 14) {
					levelInfo = "World 1-4";
					bestScore = "" + InGameHandler.arcadeBestScores[3];
				} else if (InGameHandler.arcadeStartLevel == 15) {
					levelInfo = "World 2-1";
					bestScore = "" + InGameHandler.arcadeBestScores[4];
				} else if (InGameHandler.arcadeStartLevel == 21) {
					levelInfo = "World 2-2";
					bestScore = "" + InGameHandler.arcadeBestScores[5];
				} else if (InGameHandler.arcadeStartLevel == 25) {
					levelInfo = "World 2-3";
					bestScore = "" + InGameHandler.arcadeBestScores[6];
				} else if (InGameHandler.arcadeStartLevel == 28) {
					levelInfo = "World 2-4";
					bestScore = "" + InGameHandler.arcadeBestScores[7];
				} else if (InGameHandler.arcadeStartLevel == 29) {
					levelInfo = "World 3-1";
					bestScore = "" + InGameHandler.arcadeBestScores[8];
				} else if (InGameHandler.arcadeStartLevel == 35) {
					levelInfo = "World 3-2";
					bestScore = "" + InGameHandler.arcadeBestScores[9];
				} else if (InGameHandler.arcadeStartLevel == 39) {
					levelInfo = "World 3-3";
					bestScore = "" + InGameHandler.arcadeBestScores[10];
				} else if (InGameHandler.arcadeStartLevel == 42) {
					levelInfo = "World 3-4";
					bestScore = "" + InGameHandler.arcadeBestScores[11];
				} else if (InGameHandler.arcadeStartLevel == 43) {
					levelInfo = "World 4-1";
					bestScore = "" + InGameHandler.arcadeBestScores[12];
				} else if (InGameHandler.arcadeStartLevel == 49) {
					levelInfo = "World 4-2";
					bestScore = "" + InGameHandler.arcadeBestScores[13];
				} else if (InGameHandler.arcadeStartLevel == 53) {
					levelInfo = "World 4-3";
					bestScore = "" + InGameHandler.arcadeBestScores[14];
				} else if (InGameHandler.arcadeStartLevel == 56) {
					levelInfo = "World 4-4";
					bestScore = "" + InGameHandler.arcadeBestScores[15];
				}
				textGameMode.text = "Arcade Mode";
				textGameModeInfo.text = levelInfo;
				textScoreToBeat.text = bestScore;
			} else if (InGameHandler.gameMode == InGameHandler.INFINITY_MODE || InGameHandler.gameMode == InGameHandler.PANIC_MODE) {
				if (InGameHandler.gameMode == InGameHandler.INFINITY_MODE) {
					bestScore = "" + InGameHandler.infinityBestFinalScore;
				} else if (InGameHandler.gameMode == InGameHandler.PANIC_MODE) {
					bestScore = "" + InGameHandler.panicBestFinalScore;
				}
				if (InGameHandler.gameMode == InGameHandler.INFINITY_MODE) {
					textGameMode.text = "Infinity Mode";
				} else if (InGameHandler.gameMode == InGameHandler.PANIC_MODE) {
					textGameMode.text = "Panic Mode";
				}
				textGameModeInfo.text = "00:00:00";
				textScoreToBeat.text = bestScore;
			}
			textStatTotalCombos.text = "0";
			textStatBestHitCombo.text = "0";
			textStatEnemiesDestroyed.text = "0";
			// The caches match the "0" labels just written, so a counter that is still 0 causes no
			// rewrite later.
			lastPlayTime = 0;
			lastNumCombos = 0;
			lastMaxHits = 0;
			lastNumKills = 0;
		}
		else { //update each time the loop is executed
			if (InGameHandler.gameMode == InGameHandler.INFINITY_MODE || InGameHandler.gameMode == InGameHandler.PANIC_MODE) {
				int playHours, playMinutes, playSeconds;
				// Elapsed time is truncated to whole seconds, then split: 3725.6 s gives 1 hour,
				// 125 - 120 leaves 2 minutes and 5 seconds, shown as "01:02:05".
				playHours = (int) (((int) ScoreHandler.playTime) / 3600);
				playMinutes = (int) ((((int) ScoreHandler.playTime) - (playHours * 3600)) / 60);
				playSeconds = (int) (((int) ScoreHandler.playTime) - (playHours * 3600) - (playMinutes * 60));
				// The four branches pad minutes and seconds to two digits; the hour always gets a
				// single "0" prefix whatever its size.
				if (playMinutes < 10 && playSeconds < 10) {
					levelInfo = "0" + playHours + ":0" + playMinutes + ":0" + playSeconds;
				} else if (playMinutes < 10 && playSeconds >= 10) {
					levelInfo = "0" + playHours + ":0" + playMinutes + ":" + playSeconds;
				} else if (playMinutes >= 10 && playSeconds < 10) {
					levelInfo = "0" + playHours + ":" + playMinutes + ":0" + playSeconds;
				} else if (playMinutes >= 10 && playSeconds >= 10) {
					levelInfo = "0" + playHours + ":" + playMinutes + ":" + playSeconds;
				}
				// The label is written only when the time differs from the cached value, which is
				// then stored as whole seconds.
				if (lastPlayTime != ScoreHandler.playTime) {
					textGameModeInfo.text = levelInfo;
					lastPlayTime = (int) ScoreHandler.playTime;
				}
			}
			// Each stat label is rewritten only when its counter differs from the cached copy, so
			// unchanged values cost no text update per loop.
			if (lastNumCombos != ScoreHandler.numCombos) {
				textStatTotalCombos.text = "" + ScoreHandler.numCombos;
				lastNumCombos = ScoreHandler.numCombos;
			}
			if (lastMaxHits != ScoreHandler.maxHits) {
				textStatBestHitCombo.text = "" + ScoreHandler.maxHits;
				lastMaxHits = ScoreHandler.maxHits;
			}
			if (lastNumKills != ScoreHandler.numKills) {
				textStatEnemiesDestroyed.text = "" + ScoreHandler.numKills;
				lastNumKills = ScoreHandler.numKills;
			}
		}
	}

	/// <summary>
	/// Best data is stored through inGameScript first, then the score for the current mode is
	/// posted: arcade posts the stored best final score, while Infinity and Panic post this
	/// session's totalScore. Any other mode posts nothing.
	/// </summary>
	private void SaveGameSessionData ()
	{
		inGameScript.SaveBestPlayerData();
		if (InGameHandler.gameMode == InGameHandler.ARCADE_MODE) {
			SocialGaming.PostScore(InGameHandler.arcadeBestFinalScore, SocialGaming.GAME_MODE_ARCADE);
		} else if (InGameHandler.gameMode == InGameHandler.INFINITY_MODE) {
			SocialGaming.PostScore(ScoreHandler.totalScore, SocialGaming.GAME_MODE_INFINITY);
		} else if (InGameHandler.gameMode == InGameHandler.PANIC_MODE) {
			SocialGaming.PostScore(ScoreHandler.totalScore, SocialGaming.GAME_MODE_PANIC);
		}
	}

	private void InitUserData ()
	{
		// first_launch becomes 1 on the first run and stays so; ClearUserData carries its value
		// across DeleteAll.
		if (PlayerPrefs.GetInt("first_launch", 0) == 0) { //add to indicate the app is launched for the first time
			PlayerPrefs.SetInt("first_launch", 1); //factory defaults have to be different than 0
		}
		// Music, sound effects and the how-to-play setting default to SET_TO_ON when no value is
		// stored.
		gameMusicOn = PlayerPrefs.GetInt("musicEnable", SET_TO_ON);
		gameSoundsFXOn = PlayerPrefs.GetInt("soundsFXEnable", SET_TO_ON);
		gameHowToPlayOn = PlayerPrefs.GetInt("gameHowToPlayOn", SET_TO_ON);
		// A missing checkpoint defaults to 1, which unlocks no stage in the loop below unless
		// arcadeComplete is 1.
		InGameHandler.arcadeLatestCheckPoint = PlayerPrefs.GetInt("arcadeLatestCheckPoint", 1);
		InGameHandler.arcadeComplete = PlayerPrefs.GetInt("arcadeComplete", 0);
		// A fresh 16-entry array is made on each call; its order, world 1 block 1 through world 4
		// block 4, matches the indices used by UpdateN3DSBottomScreenUI.
		InGameHandler.arcadeBestScores = new int[16];
		InGameHandler.arcadeBestScores[0] = PlayerPrefs.GetInt("arcadeWorld01Block01Score", 0);
		InGameHandler.arcadeBestScores[1] = PlayerPrefs.GetInt("arcadeWorld01Block02Score", 0);
		InGameHandler.arcadeBestScores[2] = PlayerPrefs.GetInt("arcadeWorld01Block03Score", 0);
		InGameHandler.arcadeBestScores[3] = PlayerPrefs.GetInt("arcadeWorld01Block04Score", 0);
		InGameHandler.arcadeBestScores[4] = PlayerPrefs.GetInt("arcadeWorld02Block01Score", 0);
		InGameHandler.arcadeBestScores[5] = PlayerPrefs.GetInt("arcadeWorld02Block02Score", 0);
		InGameHandler.arcadeBestScores[6] = PlayerPrefs.GetInt("arcadeWorld02Block03Score", 0);
		InGameHandler.arcadeBestScores[7] = PlayerPrefs.GetInt("arcadeWorld02Block04Score", 0);
		InGameHandler.arcadeBestScores[8] = PlayerPrefs.GetInt("arcadeWorld03Block01Score", 0);
		InGameHandler.arcadeBestScores[9] = PlayerPrefs.GetInt("arcadeWorld03Block02Score", 0);
		InGameHandler.arcadeBestScores[10] = PlayerPrefs.GetInt("arcadeWorld03Block03Score", 0);
		InGameHandler.arcadeBestScores[11] = PlayerPrefs.GetInt("arcadeWorld03Block04Score", 0);
		InGameHandler.arcadeBestScores[12] = PlayerPrefs.GetInt("arcadeWorld04Block01Score", 0);
		InGameHandler.arcadeBestScores[13] = PlayerPrefs.GetInt("arcadeWorld04Block02Score", 0);
		InGameHandler.arcadeBestScores[14] = PlayerPrefs.GetInt("arcadeWorld04Block03Score", 0);
		InGameHandler.arcadeBestScores[15] = PlayerPrefs.GetInt("arcadeWorld04Block04Score", 0);
		//use the current system username if there isn't any stored
		InGameHandler.arcadeBestPlayer = PlayerPrefs.GetString("arcadeBestPlayer", SocialGaming.systemUserName);
		InGameHandler.infinityBestPlayer = PlayerPrefs.GetString("infinityBestPlayer", SocialGaming.systemUserName);
		InGameHandler.panicBestPlayer = PlayerPrefs.GetString("panicBestPlayer", SocialGaming.systemUserName);
		InGameHandler.arcadeBestFinalScore = PlayerPrefs.GetInt("arcadeBestFinalScore", 0);
		InGameHandler.infinityBestFinalScore = PlayerPrefs.GetInt("infinityBestFinalScore", 0);
		InGameHandler.panicBestFinalScore = PlayerPrefs.GetInt("panicBestFinalScore", 0);
		InGameHandler.infinityBestFinalTime = PlayerPrefs.GetInt("infinityBestFinalTime", 0);
		InGameHandler.panicBestFinalTime = PlayerPrefs.GetInt("panicBestFinalTime", 0);
		// The submission flags read -1 when nothing has been stored.
		SocialGaming.arcadeLocalScoreSubmitted = PlayerPrefs.GetInt("arcadeLocalScoreSubmitted", -1);
		SocialGaming.infinityLocalScoreSubmitted = PlayerPrefs.GetInt("infinityLocalScoreSubmitted", -1);
		SocialGaming.panicLocalScoreSubmitted = PlayerPrefs.GetInt("panicLocalScoreSubmitted", -1);
		// Stage i is unlocked when it lies before the latest checkpoint or the arcade is complete:
		// with checkpoint 4, stages 0 to 2 get 1 and the rest 0, while arcadeComplete 1 sets every
		// entry to 1.
		for (int i = 0; i < stagesUnlockedState.Length; i++) {
			if (i < InGameHandler.arcadeLatestCheckPoint - 1 || InGameHandler.arcadeComplete == 1) {
				stagesUnlockedState[i] = 1;
			} else {
				stagesUnlockedState[i] = 0;
			}
		}
		// Writes the store to disk, including the first_launch value set above.
		PlayerPrefs.Save();
	}

	private void ClearUserData ()
	{
		// _this refers to this instance; InitUserData is called through it below.
		LoopHandler _this = this;
		//avoid resetting the first_launch @PlayerPrefs so as not to reset default values of game player names
		int firstLaunch = PlayerPrefs.GetInt("first_launch", 1);
		//Clear all data
		PlayerPrefs.DeleteAll();
		//reset the initial value of first_launch and avoid resetting the default values of game player names
		PlayerPrefs.SetInt("first_launch", firstLaunch);
		// Names, final scores, times and submission flags are written back from the static fields,
		// so after the reload only settings, checkpoint, completion flag and per-world arcade
		// scores return to defaults.
		PlayerPrefs.SetString("arcadeBestPlayer", InGameHandler.arcadeBestPlayer);
		PlayerPrefs.SetString("infinityBestPlayer", InGameHandler.infinityBestPlayer);
		PlayerPrefs.SetString("panicBestPlayer", InGameHandler.panicBestPlayer);
		PlayerPrefs.SetInt("arcadeBestFinalScore", InGameHandler.arcadeBestFinalScore);
		PlayerPrefs.SetInt("infinityBestFinalScore", InGameHandler.infinityBestFinalScore);
		PlayerPrefs.SetInt("panicBestFinalScore", InGameHandler.panicBestFinalScore);
		PlayerPrefs.SetInt("infinityBestFinalTime", InGameHandler.infinityBestFinalTime);
		PlayerPrefs.SetInt("panicBestFinalTime", InGameHandler.panicBestFinalTime);
		PlayerPrefs.SetInt("arcadeLocalScoreSubmitted", SocialGaming.arcadeLocalScoreSubmitted);
		PlayerPrefs.SetInt("infinityLocalScoreSubmitted", SocialGaming.infinityLocalScoreSubmitted);
		PlayerPrefs.SetInt("panicLocalScoreSubmitted", SocialGaming.panicLocalScoreSubmitted);
		// Reloading after the restore puts defaults in the deleted fields and reads the restored
		// keys back unchanged.
		_this.InitUserData();
		SocialGaming.ClearSocialGamingData();
		// Both settings come back as SET_TO_ON because their keys were deleted, so the label on
		// the first child of each button's transform is set to match them.
		if (gameMusicOn == SET_TO_ON) {
			((((TextMesh) (((Component) (((Transform) ((Component) buttonMusicEnableRenderer).GetComponent(typeof(Transform)))).GetChild(0))).GetComponent(typeof(TextMesh)))) as TextMesh).text = "ON";
		} else {
			((((TextMesh) (((Component) (((Transform) ((Component) buttonMusicEnableRenderer).GetComponent(typeof(Transform)))).GetChild(0))).GetComponent(typeof(TextMesh)))) as TextMesh).text = "OFF";
		}
		if (gameSoundsFXOn == SET_TO_ON) {
			((((TextMesh) (((Component) (((Transform) ((Component) buttonSoundFxEnableRenderer).GetComponent(typeof(Transform)))).GetChild(0))).GetComponent(typeof(TextMesh)))) as TextMesh).text = "ON";
		} else {
			((((TextMesh) (((Component) (((Transform) ((Component) buttonSoundFxEnableRenderer).GetComponent(typeof(Transform)))).GetChild(0))).GetComponent(typeof(TextMesh)))) as TextMesh).text = "OFF";
		}
		// Menu music is started or stopped to match the reloaded music setting.
		if (gameMusicOn == SET_TO_ON) {
			AudioManager.PlayMusic(AudioManager.MENU_MUSIC);
		} else {
			AudioManager.StopMusic();
		}
		// The UI start sound plays only when sound effects are on.
		if (gameSoundsFXOn == SET_TO_ON) {
			AudioManager.PlaySoundFX(AudioManager.UI_START);
		}
	}
}
