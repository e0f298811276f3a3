/*
 * Turns a turret toward the player and fires EnemyStandard shots on a fixed period. InitCannon
 * must run first to cache transforms and timing. Update stays idle until another script sets state
 * to BossCommon.MID_BOSS_LIVE.
 */
using UnityEngine;

[System.Serializable]
public class CannonHandler : MonoBehaviour
{
	[System.NonSerialized]
	public static float ROTATION_SPEED = 200f;

	public int state;
	public float attackTimer;
	public float attackTimerTTL;

	private float shootSpeed;

	private Vector3 dirVector;
	private Vector3 upVec;

	private Transform playerTransform;
	private Transform cannonTransform;
	private Transform shParentTo;

	public Transform enemySTPrefab;

	public virtual void InitCannon(Transform plt, float attackTime, float ss)
	{
		state = BossCommon.BORN;
		attackTimer = 0f;
		attackTimerTTL = attackTime;
		shootSpeed = ss;
		playerTransform = plt;
		dirVector = Vector3.zero;
		upVec = Vector3.up;
		cannonTransform = (Transform)GetComponent(typeof(Transform));
		shParentTo = cannonTransform.parent.parent;
	}

	public virtual void  Update()
	{
		if (LoopHandler.gameInPause || state != BossCommon.MID_BOSS_LIVE)
		{
			return;
		}
		// Subtracting keeps leftover time, so the firing period stays near attackTimerTTL; on the
		// firing frame the cannon does not turn.
		if (attackTimer >= attackTimerTTL)
		{
			attackTimer -= attackTimerTTL;
			Shoot();
		}
		else
		{
			attackTimer += Time.deltaTime;
			dirVector = (playerTransform.position - cannonTransform.position).normalized;
			// The barrel points along -up, so the angle to the player is measured against that
			// axis.
			float angularDistance = (-GameUtility.ComputeOrientedAngleSlow2(dirVector, -cannonTransform.up));
			float angleStep = ROTATION_SPEED * Time.deltaTime;
			// The turn is capped at ROTATION_SPEED degrees per second, about 3.3 degrees at 60
			// fps; a smaller gap is closed exactly so the barrel does not overshoot.
			if (Mathf.Abs(angularDistance) >= angleStep)
			{
				cannonTransform.Rotate(0f, 0f, Mathf.Sign(angularDistance) * angleStep);
			}
			else
			{
				cannonTransform.Rotate(0f, 0f, angularDistance);
			}
		}
	}

	private void  Shoot()
	{
		float angle = (-GameUtility.ComputeOrientedAngleSlow2(-cannonTransform.up, upVec));
		// The shot spawns 1.5 units out along the barrel.
		Vector3 shootPos = cannonTransform.position - cannonTransform.up * 1.5f;
		
		Transform tr = (Transform)Instantiate(enemySTPrefab, shootPos, Quaternion.Euler(0f, 180f, angle));
		// The shot is parented to the cannon's grandparent, so it is never a child of the cannon.
		tr.parent = (Transform)shParentTo;
		EnemyStandard es = (EnemyStandard)tr.GetComponent(typeof(EnemyStandard));
		es.InitEnemy(playerTransform, EnemyStandard.ST_6, EnemyStandard.MOVE_OUTER, false);
		es.state = EnemyStandard.LIVE;
		es.speed = shootSpeed;
		if (LoopHandler.gameSoundsFXOn == 1)
		{
			AudioManager.PlaySoundFX(AudioManager.BOSS_SHOOT);
		}
	}

	public virtual void Main(){}
	
}
