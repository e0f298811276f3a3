/*
 * Runs one snake made of a head (EnemySnake) and follower segments with body effects. Init sets up
 * all parts for a type code and places the snake just outside a random side of the field, turned
 * to face inward. Update clears the snake once the head and every follower are ZOMBIE, or once
 * they are all out of the field. ClearSnake gives score and boss damage only when the head did not
 * leave the field. The manager destroys itself after the head and all followers are destroyed.
 */
using UnityEngine;

[System.Serializable()]
public class EnemySnakeManager : MonoBehaviour{
	
	/// <summary>
	/// Distance beyond the player limits at spawn, and also the margin for the random coordinate
	/// along that side.
	/// </summary>
	public static float OFFSET = 6;
	
	public static int ZOMBIE = 1;
	public static int LIVE = 0;
	private int state;
	
	public EnemySnake eSNKScript;
	public FollowPrevious[] fpScripts;
	public BodyEffects[] beScripts;
	
	private Transform snakeTransform;
	
	/// <summary>
	/// Followers receive the type code. SNK_1 gets no body effects.
	/// </summary>
	public void Init(Transform plt, int et){
		
		state = LIVE;
		
		eSNKScript.InitEnemy(plt, et);
		
		foreach (FollowPrevious fpS in fpScripts) fpS.Init(et);
		
		if (et == EnemySnake.SNK_2)
			foreach (BodyEffects bS in beScripts) bS.Init(BodyEffects.EFFECT_SCALE);
			
		else if (et == EnemySnake.SNK_3)
			foreach (BodyEffects bS in beScripts) bS.Init(BodyEffects.EFFECT_ROTATION);
		
		snakeTransform = (Transform)GetComponent(typeof(Transform));
		
		// set la pos et rot du serpent sur un des 4 cotes du terrain
		int side = Random.Range(0,4);
		int mid = side;
		
		Vector3 pos = snakeTransform.position;
		
		if (mid == 0){
			pos.x = Random.Range(-PlayerHandler.PLAYER_X_LIMIT + OFFSET, PlayerHandler.PLAYER_X_LIMIT - OFFSET);
			pos.y = -PlayerHandler.PLAYER_Y_LIMIT - OFFSET;
			snakeTransform.position = pos;
			
		} else if (mid == 1){
			pos.x = Random.Range(-PlayerHandler.PLAYER_X_LIMIT + OFFSET, PlayerHandler.PLAYER_X_LIMIT - OFFSET);
			pos.y = PlayerHandler.PLAYER_Y_LIMIT + OFFSET;
			snakeTransform.position = pos;
			snakeTransform.Rotate(0.0f, 0.0f, 180);
			
		} else if (mid == 2){
			pos.x = PlayerHandler.PLAYER_X_LIMIT + OFFSET;
			pos.y = Random.Range(-PlayerHandler.PLAYER_Y_LIMIT + OFFSET, PlayerHandler.PLAYER_Y_LIMIT - OFFSET);
			snakeTransform.position = pos;
			snakeTransform.Rotate(0.0f, 0.0f, 90);
			
		} else if (mid == 3){
			pos.x = -PlayerHandler.PLAYER_X_LIMIT - OFFSET;
			pos.y = Random.Range(-PlayerHandler.PLAYER_Y_LIMIT + OFFSET, PlayerHandler.PLAYER_Y_LIMIT - OFFSET);
			snakeTransform.position = pos;
			snakeTransform.Rotate(0.0f, 0.0f, -90);
		}
		
		
	}
	
	
	/*************/
	/* U P D A T E */
	/*************/
	
	public void Update () {
		
		if (LoopHandler.gameInPause) return;
		
		if (state == LIVE){
			
			// check pour les bornes du terrain
			bool dead = true;
			bool out2 = true;
			
			// The snake counts as dead only if the head and every follower are ZOMBIE; one live
			// part keeps it.
			if (eSNKScript.state != EnemySnake.ZOMBIE) dead = false;
			else foreach(FollowPrevious fpS in fpScripts) if (fpS.state != FollowPrevious.ZOMBIE){ dead = false; break;}
			
			if (!eSNKScript.isOut) out2 = false;
			else foreach(FollowPrevious fpS in fpScripts) if (!fpS.isOut){ out2 = false; break;}
			
			// ClearSnake sets ZOMBIE, so it runs only once.
			if (dead || out2) ClearSnake();
			
		} else if (state == ZOMBIE){
			
			bool destroy = true;
			
			// Destroyed Unity objects compare equal to null, so this waits for the head and all
			// followers to finish their fades.
			if (eSNKScript != null) destroy = false;
			else foreach(FollowPrevious fpS in fpScripts) if (fpS != null) { destroy = false; break;}
			
			if (destroy) Destroy(this.gameObject);
		}
		
    }
	
	public void ClearSnake(){
		
		state = ZOMBIE;
		
		if (eSNKScript != null) eSNKScript.ClearEnemy();
		
		foreach(FollowPrevious fpS in fpScripts) if (fpS != null) fpS.Clear();
		
		bool giveScore = false;
		
		// A snake that left the field gives neither score nor boss damage.
		if (eSNKScript.isOut) giveScore = true;
		
		if (!giveScore){
		
			// give score
			ScoreHandler.ComputeScore(eSNKScript.score, false, true);
			
			// boss score
			if (EnemyGenerator.isBossLevel){
				
				// Each killed snake takes 8 boss HP, so a boss with 20 HP falls after three kills.
				EnemyGenerator.bossHP -= 8;
				if (EnemyGenerator.bossHP <= 0){
					
					EnemyGenerator.isBossLevel = false;
					EnemyGenerator.bossHP = 0;
					EnemyGenerator.bossPhase = BossCommon.DEAD;
					
					LoopHandler.needTextBossAttack = true;
					
					// boss roar
					if (InGameHandler.state != InGameHandler.NEED_CLEAR && LoopHandler.gameSoundsFXOn != 0)  AudioManager.PlaySoundFX(AudioManager.BOSS_ROAR);
					
				}
				
				if (LoopHandler.loopMainState == LoopHandler.INGAME_STATE && InGameHandler.state != InGameHandler.NEED_CLEAR && PlayerHandler.state != PlayerHandler.DEAD && LoopHandler.gameSoundsFXOn != 0)
					AudioManager.PlaySoundFX(AudioManager.ENEMY_TMP_PERFECT);
					
			}
			
		}
		
	}
	
}
