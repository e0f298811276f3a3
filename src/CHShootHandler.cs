/*
 * Fires a four-shot volley at the player from four attack points on a fixed timer while state
 * equals CosmicHunterHandler.SHOOT_STATE. InitSH must run first: it caches the player and parent
 * transforms, sets timing and speed, and starts state at NONE, so nothing fires until state is set
 * from outside. Update accumulates time and calls Shoot once attackTimer reaches attackTimerTTL.
 * Shoot spawns one projectile per attack point, each aimed at the player or at a point ahead along
 * the player's up axis, parents it to the handler's grandparent and plays a sound.
 */
using UnityEngine;

[System.Serializable]
public class CHShootHandler : MonoBehaviour
{
	public int state;
	
	public float attackTimerTTL;
	public float shootSpeed;
	/// <summary>
	/// Time since the last volley; the overshoot past attackTimerTTL is carried over.
	/// </summary>
	private float attackTimer;
	
	private Vector3 dirVector;
	/// <summary>
	/// Reference direction that each shot's aim angle is measured from.
	/// </summary>
	private Vector3 upVec;
	
	public Transform attackPoint1Transform;
	public Transform attackPoint2Transform;
	public Transform attackPoint3Transform;
	public Transform attackPoint4Transform;
	
	private Transform playerTransform;
	
	private Transform shTransform;
	public Transform enemySTPrefab;
	
	private Transform shParentTo;

	
	public void InitSH(Transform plt, float attackTime, float ss)
	{
		state = BossCommon.NONE;
		attackTimer = 0;
		attackTimerTTL = attackTime;
		shootSpeed = ss;
		
		playerTransform = plt;
		dirVector = Vector3.zero;
		upVec = Vector3.up;
		
		shTransform = (Transform)GetComponent(typeof(Transform));
		
		// Requires a parent transform. If there is no grandparent, spawned shots end up at the
		// scene root.
		shParentTo = shTransform.parent.parent;
	}
	
	public void Update()
	{
		if(LoopHandler.gameInPause)
    		return;

		// Outside the shoot state the timer is frozen, not reset, so it resumes where it stopped.
		if(state != CosmicHunterHandler.SHOOT_STATE) 
			return;
		
		// standard case
		if(attackTimer < attackTimerTTL)
		{
			attackTimer += Time.deltaTime;	
		}
		
		else
		{	
			// The else branch means a volley fires on the frame after the timer reaches the TTL,
			// at most once per frame. Subtracting keeps the remainder: with TTL 2 and timer 2.01,
			// it fires and the timer becomes 0.01.
			attackTimer -= attackTimerTTL;
			Shoot();
		}
			

	}
	
	private void Shoot()
	{
		float tempAngle;
		Transform tempShootSTObj;
		EnemyStandard tempShootSTObjScript;
		
		Vector3 tempShootSTPos = new Vector3();
		
		// The integer Range excludes 3, so 0, 1 and 2 are equally likely. Point 1 aims at the
		// player, 8 units along the player's up, or 12 units along it.
		int RandInt = UnityEngine.Random.Range(0,3); 
		if(RandInt == 0)	
		{
			tempShootSTPos = playerTransform.position;
		}	
		else if(RandInt > 0)	
		{
			if(RandInt == 1)	
				tempShootSTPos = playerTransform.position + (playerTransform.up * 8);
			else if(RandInt == 2)	
				tempShootSTPos = playerTransform.position + (playerTransform.up * 12);
		}
		//Point 1
		dirVector = (tempShootSTPos - attackPoint1Transform.position).normalized;	
		// The shot is turned about Z by the negated oriented angle from world up to the aim
		// direction, with a fixed 180 degree Y turn. Its z position comes from the prefab.
		tempAngle = -GameUtility.ComputeOrientedAngleSlow2(dirVector, upVec);

		tempShootSTObj = (Transform)Instantiate(enemySTPrefab, 
		                                        new Vector3(attackPoint1Transform.position.x,
		                                                    attackPoint1Transform.position.y,
		                                                    enemySTPrefab.position.z), 
		                                        Quaternion.Euler(0, 180, tempAngle));
		
		tempShootSTObj.parent = shParentTo;
		tempShootSTObjScript = (EnemyStandard)tempShootSTObj.GetComponent(typeof(EnemyStandard));
		// State and speed are assigned after InitEnemy, so these values apply after
		// initialisation.
		tempShootSTObjScript.InitEnemy(playerTransform, EnemyStandard.ST_6, EnemyStandard.MOVE_OUTER, false);

		tempShootSTObjScript.state = EnemyStandard.LIVE;
		// Point 1 shoots at the base speed; points 2 to 4 use 1.5 times it, so a shootSpeed of 4
		// gives 6.
		tempShootSTObjScript.speed = shootSpeed;
		
		//Point 2
		RandInt = UnityEngine.Random.Range(0,3); 
		if(RandInt == 0)	
		{
			tempShootSTPos = playerTransform.position;
		}	
		else if(RandInt > 0)	
		{
			if(RandInt == 1)	
				tempShootSTPos = playerTransform.position + (playerTransform.up * 8);
			else if(RandInt == 2)	
				tempShootSTPos = playerTransform.position + (playerTransform.up * 15);
		}	
		
		dirVector = (tempShootSTPos - attackPoint2Transform.position).normalized;	
		tempAngle = -GameUtility.ComputeOrientedAngleSlow2(dirVector, upVec);

		tempShootSTObj = (Transform)Instantiate(enemySTPrefab, 
		                                        new Vector3(attackPoint2Transform.position.x,
		                                                    attackPoint2Transform.position.y,
		                                                    enemySTPrefab.position.z), 
		                                        Quaternion.Euler(0, 180, tempAngle));
		
		tempShootSTObj.parent = shParentTo;
		
		tempShootSTObjScript = (EnemyStandard)tempShootSTObj.GetComponent(typeof(EnemyStandard));
		tempShootSTObjScript.InitEnemy(playerTransform, EnemyStandard.ST_6, EnemyStandard.MOVE_OUTER, false);
		tempShootSTObjScript.state = EnemyStandard.LIVE;
		tempShootSTObjScript.speed = shootSpeed * 1.5f;
		
		//Point 3
		RandInt = UnityEngine.Random.Range(0,3); 
		if(RandInt == 0)	
		{
			tempShootSTPos = playerTransform.position;
		}	
		else if(RandInt > 0)	
		{
			if(RandInt == 1)	
				tempShootSTPos = playerTransform.position + (playerTransform.up * 8);
			else if(RandInt == 2)	
				tempShootSTPos = playerTransform.position + (playerTransform.up * 15);
		}	

		dirVector = (tempShootSTPos - attackPoint3Transform.position).normalized;	
		tempAngle = -GameUtility.ComputeOrientedAngleSlow2(dirVector, upVec);
		
		tempShootSTObj = (Transform)Instantiate(enemySTPrefab, 
				                                new Vector3(attackPoint3Transform.position.x,
				                                            attackPoint3Transform.position.y,
				                                            enemySTPrefab.position.z), 
				                                Quaternion.Euler(0, 180, tempAngle));
		
		tempShootSTObj.parent = shParentTo;
		
		tempShootSTObjScript = (EnemyStandard)tempShootSTObj.GetComponent(typeof(EnemyStandard));
		tempShootSTObjScript.InitEnemy(playerTransform, EnemyStandard.ST_6, EnemyStandard.MOVE_OUTER, false);
		tempShootSTObjScript.state = EnemyStandard.LIVE;
		tempShootSTObjScript.speed = shootSpeed * 1.5f;
		
		//Point 4
		RandInt = UnityEngine.Random.Range(0,3); 
		if(RandInt == 0)	
		{
			tempShootSTPos = playerTransform.position;
		}	
		else if(RandInt > 0)	
		{
			if(RandInt == 1)	
				tempShootSTPos = playerTransform.position + (playerTransform.up * 8);
			else if(RandInt == 2)	
				tempShootSTPos = playerTransform.position + (playerTransform.up * 15);
		}	
		
		dirVector = (tempShootSTPos - attackPoint4Transform.position).normalized;	
		tempAngle = -GameUtility.ComputeOrientedAngleSlow2(dirVector, upVec);
		
		tempShootSTObj = (Transform)Instantiate(enemySTPrefab, 
				                                new Vector3(attackPoint4Transform.position.x,
				                                            attackPoint4Transform.position.y,
				                                            enemySTPrefab.position.z), 
				                                Quaternion.Euler(0, 180, tempAngle));
		
		tempShootSTObj.parent = shParentTo;
		
		tempShootSTObjScript = (EnemyStandard)tempShootSTObj.GetComponent(typeof(EnemyStandard));
		tempShootSTObjScript.InitEnemy(playerTransform, EnemyStandard.ST_6, EnemyStandard.MOVE_OUTER, false);
		tempShootSTObjScript.state = EnemyStandard.LIVE;
		tempShootSTObjScript.speed = shootSpeed * 1.5f;


		// The sound plays once per volley, after all four shots, and is skipped when sound effects
		// are off.
		if(LoopHandler.gameSoundsFXOn == 0)
    		return;
			
		AudioManager.PlaySoundFX(AudioManager.BOSS_SHOOT);
	
	}
}
