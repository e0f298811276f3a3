/*
 * Runs a boss's shooting pattern. InitSH stores the player, the timing values and the spawn
 * parent. After that, Update runs only while the game is unpaused and state equals
 * QueenMedusaHandler.SHOOT_STATE. A repeating 4.5-second cycle waits 3 seconds, then fires volleys
 * for 1.5 seconds. Each volley spawns two EnemyStandard bullets from the two attack points, aimed
 * in opposite directions.
 */
using UnityEngine;

[System.Serializable]
public class QMShootHandler : MonoBehaviour
{
	public int state;
	public float attackTimerTTL;
	public float shootSpeed;
	  
	/// <summary>
	/// Reduced by attackTimerTTL instead of reset, so leftover time carries into the next volley
	/// and the next cycle.
	/// </summary>
	float attackTimer;
	float waitTimer;
	Vector3 dirVector;
	Vector3 upVec;
	
	public Transform attackPoint1Transform;
	public Transform attackPoint2Transform;

	Transform playerTransform;
	Transform shTransform;
	Transform shParentTo;
	public Transform enemySTPrefab;
	
	public virtual void  InitSH ( Transform plt ,   float attackTime ,   float ss  )
	{
		state = BossCommon.NONE;
		attackTimer = 0;
		attackTimerTTL = attackTime;
		waitTimer = 0;
		
		shootSpeed = ss;
		
		playerTransform = plt;
		dirVector = Vector3.zero;
		upVec = Vector3.up;

		shTransform = GetComponent(typeof(Transform)) as Transform;
		// Bullets are parented to this object's grandparent, so this transform needs two levels of
		// parent.
		shParentTo = shTransform.parent.parent;
	}
	
	public virtual void  Update (){
		if(LoopHandler.gameInPause) {
			return;
		}
		
		if(state != QueenMedusaHandler.SHOOT_STATE) {
			return;
		}

		waitTimer += Time.deltaTime;
		// Example with attackTimerTTL 0.5: across the 1.5-second window, each time attackTimer
		// reaches 0.5 it drops by 0.5 and a volley fires, giving about three volleys per cycle.
		if (waitTimer >= 3 && waitTimer < 4.5f ) {
		
			if ( attackTimer >= attackTimerTTL ) 
			{
				attackTimer -= attackTimerTTL;
				Shoot();
			}
			else 
				attackTimer += Time.deltaTime;
		} else if ( waitTimer >= 4.5f )
			waitTimer = 0;
	}
	
	void Shoot () {
		float rotation = 0;
		Transform bullet = null;
		Vector3 shPos = Vector3.zero;
		EnemyStandard enemyST = null;
		
		dirVector = attackPoint1Transform.up;
		// The negated angle between the shot direction and world up becomes the bullet's Z
		// rotation.
		rotation = -GameUtility.ComputeOrientedAngleSlow2( dirVector , upVec ); 
		// Z comes from the prefab, so bullets keep the prefab's depth.
		shPos = new Vector3( attackPoint1Transform.position.x , attackPoint1Transform.position.y , enemySTPrefab.position.z );
   		bullet = Instantiate( enemySTPrefab , shPos , Quaternion.Euler(0,180,rotation) ) as Transform;
   		bullet.localScale = new Vector3( 1.5f , 1.5f , 1.5f );
   		bullet.parent = shParentTo;
   		enemyST = bullet.GetComponent(typeof(EnemyStandard)) as EnemyStandard;
   		enemyST.InitEnemy( playerTransform , EnemyStandard.ST_6 , EnemyStandard.MOVE_OUTER , false ); 
   		enemyST.state = EnemyStandard.LIVE;
		enemyST.speed = shootSpeed; 
		enemyST.liveRadius = 0.35f;  

		// The second shot reverses attackPoint1's up direction and gets 1.5 times the speed.
		dirVector = -attackPoint1Transform.up;
		rotation = -GameUtility.ComputeOrientedAngleSlow2( dirVector , upVec ); 
		shPos = new Vector3( attackPoint2Transform.position.x , attackPoint2Transform.position.y , enemySTPrefab.position.z );
   		bullet = Instantiate( enemySTPrefab , shPos , Quaternion.Euler(0,180,rotation) ) as Transform;
   		bullet.localScale = new Vector3( 1.5f , 1.5f , 1.5f );
   		bullet.parent = shParentTo;
   		enemyST = bullet.GetComponent(typeof(EnemyStandard)) as EnemyStandard;
   		enemyST.InitEnemy( playerTransform , EnemyStandard.ST_6 , EnemyStandard.MOVE_OUTER , false ); 
   		enemyST.state = EnemyStandard.LIVE;
		enemyST.speed = shootSpeed * 1.5f; 
		enemyST.liveRadius = 0.35f;  
   			
   		if( LoopHandler.gameSoundsFXOn != 0 ) 
   			AudioManager.PlaySoundFX( AudioManager.BOSS_SHOOT );
	}
	
}
