/*
 * Fires paired projectiles for the Galaxy Devourer while its state equals
 * GalaxyDevourerHandler.SHOOT_STATE. InitSH must run first: it stores the player transform,
 * interval and speed, and sets the state to NONE, so firing begins only once another object sets
 * SHOOT_STATE. Every attackTimerTTL seconds, Shoot spawns one EnemyStandard from each attack
 * point. Each shot aims at the player or at a point further along the player's up vector and is
 * parented two levels above this object.
 */
using UnityEngine;

[System.Serializable]
public class GDShootHandler : MonoBehaviour {
	
	public int state;
	public float attackTimerTTL;
	public float shootSpeed;
	
	//Transform for the shoot reference point
	public Transform attackPoint1Transform;
	public Transform attackPoint2Transform;
	
	//Transform for player
	private Transform playerTransform;
	
	//Current gameobject transform
	private Transform shTransform;
	
	//Parent gameobject transform
	private Transform shParentTo;
	
	//Timers
	private float attackTimer;
	
	//boss immortal direction
	private Vector3 dirVector;
	private Vector3 upVec;
	
	public Transform enemySTPrefab;
	
	
	
	public void InitSH(Transform plt, float attackTime, float ss) {
		state = BossCommon.NONE;
		attackTimer = 0f;
		attackTimerTTL = attackTime;
		shootSpeed = ss;
		playerTransform = plt;
		
		dirVector = Vector3.zero;
		upVec = Vector3.up;
		
		shTransform = GetComponent<Transform>();
		// Shots are attached to the grandparent, not to this object or its parent.
		shParentTo = shTransform.parent.parent;
	}
	
	public void Update () {
		
		if (LoopHandler.gameInPause || state != GalaxyDevourerHandler.SHOOT_STATE) {
			return;
		}
		
		if (attackTimer >= attackTimerTTL) {
			// The interval is subtracted rather than the timer reset, so the overshoot carries
			// over. For example, with a TTL of 1 a timer at 1.02 fires and keeps 0.02. The firing
			// frame adds no deltaTime.
			attackTimer = attackTimer-attackTimerTTL;
			
			Shoot ();
			
		} else {
			attackTimer += Time.deltaTime;
		}		
	}
	
	private void Shoot() {
		
		float angle;
		Transform instBoss;
		Vector3 posVector;
		EnemyStandard seScript;
		
		int ranNumAttack = 0;
		Vector3 attackPosVec = Vector3.zero;
		
		// Integer Random.Range excludes the upper bound, so ranNumAttack is 0, 1 or 2.
		ranNumAttack = Random.Range(0, 3);
		
		//0 -> ShipPos
		//1 -> ShipPos+8
		//2 -> ShipPos+12
		
		if (ranNumAttack == 0) {
			//0 -> ShipPos
			attackPosVec = playerTransform.position;
			
		} else if (ranNumAttack > 0) {
			if (ranNumAttack == 1) {
				//1 -> ShipPos+8
				attackPosVec = playerTransform.position+(playerTransform.up*8);
				
			} else if (ranNumAttack == 2) {
				//2 -> ShipPos+12
				attackPosVec = playerTransform.position+(playerTransform.up*12);
			}
		}
		
		dirVector = (attackPosVec - attackPoint1Transform.position).normalized;
		// The negated oriented angle between the aim direction and world up becomes the shot's Z
		// rotation, together with a 180 degree Y flip.
		angle = -GameUtility.ComputeOrientedAngleSlow2(dirVector, upVec);
		
		// The prefab's own z is kept, so the shot stays at the prefab's depth whatever the attack
		// point's z.
		posVector = new Vector3(attackPoint1Transform.position.x, attackPoint1Transform.position.y, enemySTPrefab.position.z);
		instBoss = (Transform)Instantiate(enemySTPrefab, posVector, Quaternion.Euler(0f, 180f, angle));
		instBoss.localScale = new Vector3(1.5f, 1.5f, 1.5f);
		instBoss.parent = shParentTo;
		
		seScript = instBoss.GetComponent<EnemyStandard>();
		seScript.InitEnemy(playerTransform, EnemyStandard.ST_6, EnemyStandard.MOVE_OUTER, false);
		seScript.state = EnemyStandard.LIVE;	
		
		// Speed and liveRadius are assigned after InitEnemy, so they replace anything InitEnemy
		// set.
		seScript.speed = shootSpeed;
		seScript.liveRadius = 0.35f;
		
		ranNumAttack = Random.Range(0, 3);
		
		//0 -> ShipPos
		//1 -> ShipPos+8
		//2 -> ShipPos+15
		
		if (ranNumAttack == 0) {
			//0 -> ShipPos
			attackPosVec = playerTransform.position;
			
		} else if (ranNumAttack > 0) {
			if (ranNumAttack == 1) {
				//1 -> ShipPos+8
				attackPosVec = playerTransform.position+(playerTransform.up*8);
				
			} else if (ranNumAttack == 2) {
				//2 -> ShipPos+15
				attackPosVec = playerTransform.position+(playerTransform.up*15);
			}
		}
		
		dirVector = (attackPosVec - attackPoint2Transform.position).normalized;
		angle = -GameUtility.ComputeOrientedAngleSlow2(dirVector, upVec);
		
		posVector = new Vector3(attackPoint2Transform.position.x, attackPoint2Transform.position.y, enemySTPrefab.position.z);
		instBoss = (Transform)Instantiate(enemySTPrefab, posVector, Quaternion.Euler(0f, 180f, angle));
		instBoss.localScale = new Vector3(1.5f, 1.5f, 1.5f);
		instBoss.parent = shParentTo;
		
		seScript = instBoss.GetComponent<EnemyStandard>();
		seScript.InitEnemy(playerTransform, EnemyStandard.ST_6, EnemyStandard.MOVE_OUTER, false);
		seScript.state = EnemyStandard.LIVE;	
		
		// The second shot's aim point can be 15 units ahead rather than 12, and the shot moves 1.5
		// times faster.
		seScript.speed = shootSpeed*1.5f;
		seScript.liveRadius = 0.35f;
		
		if (LoopHandler.gameSoundsFXOn != 0) {
			AudioManager.PlaySoundFX(AudioManager.BOSS_SHOOT);
		}
	}
}
