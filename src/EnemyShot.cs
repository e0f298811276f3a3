/*
 * Drives one enemy bullet through a state machine: it stays hidden for a delay, is then aimed once
 * and flown straight along its local up axis, and is finally faded out and removed.
 * InitEnemyShotHandler must run before Update, since it caches the renderer, transform, collider
 * and player transform. Leaving the player's limits, or the player's death, turns a flying shot
 * DEAD, which keeps moving while it fades. Hits set it DESTROYED, which stops it and fades it
 * faster. Trigger contacts decide whether the shot is blocked, absorbed or kills the player.
 */
using UnityEngine;

public class EnemyShot : MonoBehaviour{
	/// <summary>
	/// Default 0, the starting state.
	/// </summary>
	public static int BORN;
	public static float MAX_SPEED = 30.0f;
	
	public static float ALPHA_SPEED = 4.0f;
	public static float ALPHA_SPEED2 = 6.0f;
	
	public static int LIVE = 1;
	public static int DEAD = 2;
	public static int DESTROYED = 3;

	public int state;
	
	private float timerDelay;
	private float delayTTL;
	
	private Renderer shotRenderer;
	private Transform shotTransform;
	private CircleCollider2D shotCollider;
	private Transform playerTransform;

	public virtual void  InitEnemyShotHandler (float delay, Transform ply){
		state = BORN;
		delayTTL = delay;
		shotRenderer = (Renderer) GetComponent(typeof(Renderer));
		shotTransform = (Transform) GetComponent(typeof(Transform));
		shotCollider = (CircleCollider2D) GetComponent(typeof(CircleCollider2D));
		playerTransform = ply;
		
		shotRenderer.enabled = false;
	}

	public virtual void  Update (){
		if (LoopHandler.gameInPause)
			return;
		if (state == BORN) {
			timerDelay += Time.deltaTime;
			if (timerDelay >= delayTTL) {
				state = LIVE;
				shotRenderer.enabled = true;
				
				Vector3 vectorToTarget = (playerTransform.position - shotTransform.position).normalized;
				// The aim is taken only here and the angle is negated before use as the Z
				// rotation, so the shot never steers after launch.
				float angleOrientation = - GameUtility.ComputeOrientedAngleSlow2(vectorToTarget, Vector3.up);
				float z=angleOrientation;
				Vector3 eulerAngles = shotTransform.localEulerAngles;
				float newZ = z;
				eulerAngles.z = newZ;
				shotTransform.localEulerAngles = eulerAngles;
				
				if (LoopHandler.gameSoundsFXOn!= 0)
					AudioManager.PlaySoundFX(AudioManager.WPN_MGUN);
			}
		} 
		else if (state == LIVE){

			   shotTransform.position  = shotTransform.position + Time.deltaTime * shotTransform.up * MAX_SPEED;
			   
			   if ((shotTransform.position.x >= PlayerHandler.PLAYER_X_LIMIT)||
			   		(shotTransform.position.x <= -PlayerHandler.PLAYER_X_LIMIT) ||
			   		(shotTransform.position.y >= PlayerHandler.PLAYER_Y_LIMIT) ||
			   		(shotTransform.position.y <= -PlayerHandler.PLAYER_Y_LIMIT) ||
			   		(PlayerHandler.state == PlayerHandler.DEAD)){
			   		
			   	state = DEAD;
			}
		}
		else if (state == DEAD) {
   			// Destroying the collider stops further trigger contacts. A destroyed collider
   			// compares as null in Unity, so this runs once.
   			if (shotCollider != null)
   				Destroy(shotCollider);

			   shotTransform.position  = shotTransform.position + Time.deltaTime * shotTransform.up * MAX_SPEED;

			float newAlpha;
   			if (shotRenderer.material.color.a > 0) {
   				// At ALPHA_SPEED 4 and 0.05 s per frame, alpha drops 0.2, so from 1 it reaches
   				// zero in about five frames. The object is removed on the frame after alpha stops
   				// being positive.
   				newAlpha = shotRenderer.material.color.a - Time.deltaTime * ALPHA_SPEED;
   				Color shotColor = shotRenderer.material.color;
				float alpha = newAlpha;
				shotColor.a = alpha;
				shotRenderer.material.color = shotColor;
   			} else {
   				Destroy(gameObject);
   			}
			
		} 
		else if (state == DESTROYED) {
   			if (shotCollider != null)
   				Destroy(shotCollider);
   				
			float newAlpha;
   			if (shotRenderer.material.color.a > 0) {
   				newAlpha = shotRenderer.material.color.a - Time.deltaTime * ALPHA_SPEED2;
   				Color shotColor = shotRenderer.material.color;
				float alpha = newAlpha;
				shotColor.a = alpha;
				shotRenderer.material.color = shotColor;
   			} else {
   				Destroy(gameObject);
   			}
		}
	}

	public virtual void  OnTriggerStay2D (Collider2D other){

		LaserBarrier laserb = (LaserBarrier) other.GetComponent(typeof(LaserBarrier));
		if ((laserb !=null && state == LIVE)) {
			if (laserb.state == LaserBarrier.LIVE) {
				DestroyBullet();
				if (LoopHandler.gameSoundsFXOn!= 0)
					AudioManager.PlaySoundFX(AudioManager.ENEMY_LASER_EXPLODE);
			}
		} else {
		   // && binds tighter than ||, so this reads (HYPER_LIGHT and MEGA) or PANIC_MEGA.
		   if ((PlayerHandler.state == PlayerHandler.HYPER_LIGHT) &&
		   	(PlayerHandler.subState == PlayerHandler.MEGA) ||
		   	(PlayerHandler.state == PlayerHandler.PANIC_MEGA)) {
		   	if (state == LIVE) {
		   		DestroyBullet();
		   		if (LoopHandler.gameSoundsFXOn!= 0)
					AudioManager.PlaySoundFX(AudioManager.ENEMY_EXPLODE);
		   		return;
		   	}
		   } 

		   if (PlayerHandler.state != PlayerHandler.BORN) {
		   	if (ShieldFXHandler.state == ShieldFXHandler.BORN ||
					ShieldFXHandler.state == ShieldFXHandler.LIVE) {
					// A live shield absorbs the shot. For a ghost player the shield is not set to
					// explode.
					if (state == LIVE) {
						if (!PlayerHandler.isGhost)
			   				ShieldFXHandler.subState = ShieldFXHandler.TO_EXPLODE;
		   				DestroyBullet();
						
						if (LoopHandler.gameSoundsFXOn!= 0)
							AudioManager.PlaySoundFX(AudioManager.ENEMY_EXPLODE);
		   				return;
					}
				}
			}	
			// Reached only when neither a mega state nor the shield has consumed a live shot.
			if (PlayerHandler.state != PlayerHandler.BORN) {
				if (state == LIVE && !PlayerHandler.isGhost) 
		   				PlayerHandler.state = PlayerHandler.DEAD;
		   	}	
		}
	}
   
	public virtual void  ClearEnemyShotHandler (){
		// A DESTROYED shot keeps its faster, stationary fade.
		if (state != DESTROYED)
			state = DEAD;
	}

	public virtual void  DestroyBullet (){
		state = DESTROYED;
	}
}
