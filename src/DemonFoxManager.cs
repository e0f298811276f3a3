/*
 * Runs three DemonFoxHandler bosses as one fight. InitBoss starts each fox and seeds the shared
 * EnemyGenerator phase and HP. Update then recomputes both values on every unpaused frame from the
 * foxes' states and HP. Once all three references are null, it marks the boss dead, awards score
 * unless ClearBoss ran first, and destroys its own object.
 */
using UnityEngine;

[System.Serializable]
public class DemonFoxManager : MonoBehaviour {
	
	public DemonFoxHandler demonFox1Script;
	public DemonFoxHandler demonFox2Script;
	public DemonFoxHandler demonFox3Script;
	
	[System.NonSerialized]
	public static float HP_FACTOR = 0.66f;
	[System.NonSerialized]
	public static float totalHP;
	
	private bool isGameOver;
	
	
	public void InitBoss(Transform plt) {
		demonFox1Script.InitBoss(plt);
		demonFox2Script.InitBoss(plt);
		demonFox3Script.InitBoss(plt);
		EnemyGenerator.bossPhase = BossCommon.BORN;
		// Combined HP is scaled by HP_FACTOR and 1 is added. With 30 HP per fox the shown value is
		// 90*0.66+1 = 60.4, cast to 60.
		totalHP = (demonFox1Script.bossHP+demonFox2Script.bossHP+demonFox3Script.bossHP)*HP_FACTOR + 1f;
		EnemyGenerator.bossHP = (int)totalHP;
		isGameOver = false;
	}
	
	public void Update () {

		if (LoopHandler.gameInPause) {
			return;
		}
		
		int val1;
		int val2;
		int val3;
		// Under Unity's overloaded equality a destroyed fox compares equal to null, so it reads as
		// -1 here.
		if (demonFox1Script != null) {
			val1 = demonFox1Script.state;
		} else {
			val1 = -1;
		}
		
		if (demonFox2Script != null) {
			val2 = demonFox2Script.state;
		} else {
			val2 = -1;
		}
		
		if (demonFox3Script != null) {
			val3 = demonFox3Script.state;
		} else {
			val3 = -1;
		}
		
		// Phase 1 is tested first, so the reported phase is the earliest one any fox is still in.
		// A value of -1 matches no phase, and if no fox is in a live phase the shared phase keeps
		// its last value.
		if (val1 == BossCommon.LIVE_PHASE_1 || val2 == BossCommon.LIVE_PHASE_1 || val3 == BossCommon.LIVE_PHASE_1) {
			EnemyGenerator.bossPhase = BossCommon.LIVE_PHASE_1;
				
		} else if (val1 == BossCommon.LIVE_PHASE_2 || val2 == BossCommon.LIVE_PHASE_2 || val3 == BossCommon.LIVE_PHASE_2) {
			
			EnemyGenerator.bossPhase = BossCommon.LIVE_PHASE_2;
			
		} else if (val1 == BossCommon.LIVE_PHASE_3 || val2 == BossCommon.LIVE_PHASE_3 || val3 == BossCommon.LIVE_PHASE_3) {
			
			EnemyGenerator.bossPhase = BossCommon.LIVE_PHASE_3;
		}

		totalHP = (demonFox1Script.bossHP+demonFox2Script.bossHP+demonFox3Script.bossHP)*HP_FACTOR + 1f;
		// An all-zero HP sum gives exactly 1 and shows 0. Any positive sum lands above 1, so the
		// cast shows at least 1 HP.
		if (totalHP <= 1f) {
			EnemyGenerator.bossHP = 0;
		} else {
			EnemyGenerator.bossHP = (int)totalHP;
		}
		
		if (demonFox1Script == null && demonFox2Script == null && demonFox3Script == null) {
			EnemyGenerator.bossPhase = BossCommon.DEAD;
			
			// isGameOver is set only by ClearBoss, so a cleared boss awards no score. Otherwise
			// the three calls award BOSS_SCORE three times.
			if (!isGameOver) {
				EnemyGenerator.isBossLevel = false;
				ScoreHandler.ComputeScore(DemonFoxHandler.BOSS_SCORE, false, true);
				ScoreHandler.ComputeScore(DemonFoxHandler.BOSS_SCORE, false, true);
				ScoreHandler.ComputeScore(DemonFoxHandler.BOSS_SCORE, false, true);
			}
			
			Destroy(gameObject);
		}
	}
	
	public void ClearBoss () {
		if (demonFox1Script != null) {
			demonFox1Script.ClearBoss ();
		}
		if (demonFox2Script != null) {
			demonFox2Script.ClearBoss ();
		}
		if (demonFox3Script != null) {
			demonFox3Script.ClearBoss ();
		}
		isGameOver = true;
	}
}
