/*
 * Handles a weapon pickup that grows in, pulses between two sizes for six seconds, then shrinks
 * and is destroyed. InitEntityWeapon must run first to cache the transform, parent and player, and
 * to start the pickup at zero scale. When the player touches it in HYPER_LIGHT, PANIC_MEGA or LIVE
 * state, OnTriggerStay2D scores once and switches to DEAD. It then spawns the effect matching
 * weaponType under the pickup's parent, at the pickup or at the player, followed by a flare.
 * Update drives the BORN/LIVE/DEAD states through Zoom and Bounce.
 */
using UnityEngine;

[System.Serializable]
public class EntityWeapon : MonoBehaviour {
  
	[System.NonSerialized]
	public static int ENTITY_BOMB = 1;
	[System.NonSerialized]
	public static int ENTITY_LASER = 2;
	[System.NonSerialized]
	public static int ENTITY_GLOBE = 3;
	[System.NonSerialized]
	public static int ENTITY_CRYSTAL = 4;
	[System.NonSerialized]
	public static int ENTITY_MGUN = 5;
	[System.NonSerialized]
	public static int ENTITY_MISSLE = 6;
	[System.NonSerialized]
	public static int ENTITY_VIRUS = 7;

	// entity score
	[System.NonSerialized]
	public static int SCORE = 1; // in 10's
	
	// constants
	[System.NonSerialized]
	public static float WPN_TTL = 6.0f;
	[System.NonSerialized]
	public static float MAX_SCALE = 1.3f;
	[System.NonSerialized]
	public static float MIN_SCALE = 0.9f;
	[System.NonSerialized]
	public static float SPEED = 2.0f;
	
	// state constants
	[System.NonSerialized]
	public static int BORN = 0;
	[System.NonSerialized]
	public static int LIVE = 1;
	[System.NonSerialized]
	public static int DEAD = 2;

	// attributes
	public int state;
	/// <summary>
	/// One of the ENTITY_* values; selects the effect spawned on pickup.
	/// </summary>
	public int weaponType;

	// temporal variables
	private float timer_ttl;
	/// <summary>
	/// Direction of the pulse: true while growing toward MAX_SCALE, false while shrinking toward
	/// MIN_SCALE.
	/// </summary>
	private bool zoom;
	/// <summary>
	/// Set on the first qualifying contact, so repeated stay callbacks cannot score or spawn
	/// effects twice.
	/// </summary>
	private bool obtained;
	private float t;
	private bool adjustScale;
	
	// caches
	private Vector3 tmpVec;
	private Transform entityWPNTransform;
	private Transform entityWPNParent;
	private Transform playerTransform;
	
	public Transform flareFXPrefab;
	public Transform weaponFXPrefab;

	// weapon initialization
  	public void InitEntityWeapon (int wpnType, Transform plt, PlayerHandler ph) {	
  		// Resets state so the pickup starts growing from zero scale on its next Update.
  		state = BORN;
  		weaponType = wpnType;
  		playerTransform = plt;
  		
        timer_ttl = 0.0f;
        zoom = true;
        obtained = false;
        
        entityWPNTransform = (Transform)GetComponent(typeof(Transform));
        // Effects are parented here rather than to the pickup, so they outlive it when it is
        // destroyed.
        entityWPNParent = entityWPNTransform.parent;
        entityWPNTransform.localScale = Vector3.zero;
        adjustScale = true;
        
		tmpVec = Vector3.zero;
    }   

	// weapon behavior
  	public void Update () {
  	
		// Paused frames change nothing.
		if (LoopHandler.gameInPause) return;
	
	    // entity activation state machine
        if (state == BORN)
        	Zoom(true);
        else if (state == LIVE) {
            // Pulses for WPN_TTL (6 s) of raw frame time, then shrinks away unpicked.
            if (timer_ttl < WPN_TTL) {
            	Bounce();
            	timer_ttl += Time.deltaTime;
        	}
            else
            	state = DEAD;
        }
        else if (state == DEAD) {
        	// Destroys the object once Zoom reports that the shrink has finished.
        	if (Zoom(false)) 
        		GameObject.Destroy(gameObject);
        }
    }
      
    /// <summary>
    /// Only switches state; Update's DEAD branch shrinks and destroys.
    /// </summary>
    public void ClearEntityWeapon () {
        state = DEAD;
    }
 
	// in-game logic
	public void OnTriggerStay2D (Collider2D other) {  
  	
  		// player crashed
	    if (
	    		PlayerHandler.state == PlayerHandler.HYPER_LIGHT || 
	    		PlayerHandler.state == PlayerHandler.PANIC_MEGA || 
	    		PlayerHandler.state == PlayerHandler.LIVE
	    ) {
  	
			// notify player
			if (state != BORN && !obtained)  {
				
				// commit score to the container
				obtained = true;
				// The score is added once per pickup, before the state change.
				ScoreHandler.ComputeScore(SCORE, false, false);
			
				// DEAD makes Update shrink and destroy the pickup, while the spawned effects carry
				// on under the parent.
				state = DEAD; // destroy just at collision
				
				Destroy(GetComponent<Collider>());
				
				Vector3 vec = new Vector3();
				Transform b;
				BombFXHandler bfx;
				float angle;
				Transform lx;
				Component[] a;
				LaserFXHandler lfx;
				Transform gx;
				GlobeFXHandler gfx;
				Transform cx;
				CrystalFXHandler cfx;
				int j;
				Transform msx;
				SeekerMissleFXHandler mfx;
				Transform vx;
				VirusFXHandler vfx;
				Transform flare;
				FlareFXHandler flareFXHandler;
				
				// Bomb, laser and globe effects spawn at the pickup's x and y; crystal, missile
				// and virus effects spawn at the player's. Each keeps the prefab's own z.
				if (weaponType == ENTITY_BOMB) {
					vec = new Vector3(entityWPNTransform.position.x, entityWPNTransform.position.y, weaponFXPrefab.position.z);
    				b = (Transform)Instantiate(weaponFXPrefab, vec, weaponFXPrefab.rotation);
    				b.parent = entityWPNParent;
    				bfx = (BombFXHandler)b.GetComponent(typeof(BombFXHandler));
    				bfx.InitBombFXHandler();
    				
    				if (LoopHandler.gameSoundsFXOn != 0)
    					AudioManager.PlaySoundFX(AudioManager.WPN_BOMB);
    			}
    			else if (weaponType == ENTITY_LASER) {
	    			vec = new Vector3(
    					entityWPNTransform.position.x, entityWPNTransform.position.y, weaponFXPrefab.position.z);
	    			
	    			// rotation matrix
	    			angle = -GameUtility.ComputeOrientedAngleSlow2(playerTransform.up, Vector3.up);
					// The laser is rotated about z by the negated angle GameUtility computes
					// between the player's up axis and world up, so its rotation follows the
					// player's facing.
					lx = (Transform)Instantiate(weaponFXPrefab, vec, Quaternion.Euler(0, 0, angle));
    				lx.parent = entityWPNParent;
    				// Every LaserFXHandler in the spawned hierarchy is initialised, not just the
    				// first.
    				a = lx.gameObject.GetComponentsInChildren(typeof(LaserFXHandler));					
    				lfx = null;
			    	foreach (Component element in a) {
						lfx = (LaserFXHandler)element; // cast
						lfx.InitLaserFXHandler();
					}
					
					if (LoopHandler.gameSoundsFXOn != 0)
    					AudioManager.PlaySoundFX(AudioManager.WPN_LASER);
    			}
    			else if (weaponType == ENTITY_GLOBE) {
    				vec = new Vector3(
    					entityWPNTransform.position.x, entityWPNTransform.position.y, weaponFXPrefab.position.z);
    				gx = (Transform)Instantiate(weaponFXPrefab, vec, weaponFXPrefab.rotation);
    				gx.parent = entityWPNParent;
    				gfx = (GlobeFXHandler)gx.GetComponent(typeof(GlobeFXHandler));
    				gfx.InitGlobeFXHandler();
    				
    				if (LoopHandler.gameSoundsFXOn != 0)
    					AudioManager.PlaySoundFX(AudioManager.WPN_GLOBE);
    			}
    			else if (weaponType == ENTITY_CRYSTAL) {
    				vec = new Vector3(playerTransform.position.x, playerTransform.position.y, weaponFXPrefab.position.z);
    				cx = (Transform)Instantiate(weaponFXPrefab, vec, weaponFXPrefab.rotation);
    				cx.parent = entityWPNParent;
    				cfx = (CrystalFXHandler)cx.GetComponent(typeof(CrystalFXHandler));
    				// The crystal handler receives the player's parent transform.
    				cfx.InitCrystalFXHandler(playerTransform.parent);
    				
    				if (LoopHandler.gameSoundsFXOn != 0)
    					AudioManager.PlaySoundFX(AudioManager.WPN_CRYSTAL);
    			}
    			else if (weaponType == ENTITY_MGUN) 
    				MachineGunFXManager.numBullets += 20; // plus 20 bullets
    			else if (weaponType == ENTITY_MISSLE) {
    				vec = new Vector3(playerTransform.position.x, playerTransform.position.y, weaponFXPrefab.position.z);
    				
    				// Four missiles fan out diagonally at 135, 45, -45 and -135 degrees from the
    				// prefab rotation, one per loop pass.
    				for (j = 0; j < 4; j ++) {
    					msx = (Transform)Instantiate(weaponFXPrefab, vec, weaponFXPrefab.rotation);
    					if (j == 0) msx.Rotate(0, 0, 135);
    					else if (j == 1) msx.Rotate(0, 0, 45);
    					else if (j == 2) msx.Rotate(0, 0, -45);
    					else if (j == 3) msx.Rotate(0, 0, -135);
	    				msx.parent = entityWPNParent;
	    				mfx = (SeekerMissleFXHandler)msx.GetComponent(typeof(SeekerMissleFXHandler));
	    				mfx.InitSeekerMissleFXHandler();
	    			}
	    			
	    			if (LoopHandler.gameSoundsFXOn != 0)
    					AudioManager.PlaySoundFX(AudioManager.WPN_MISSLE);
    			}
    			else if (weaponType == ENTITY_VIRUS) {
    				vec = new Vector3(playerTransform.position.x, playerTransform.position.y, weaponFXPrefab.position.z);
    				vx = (Transform)Instantiate(weaponFXPrefab, vec, weaponFXPrefab.rotation);
    				vx.parent = entityWPNParent;
    				vfx = (VirusFXHandler)vx.GetComponent(typeof(VirusFXHandler));
    				vfx.InitVirusFXHandler();
    				
    				if (LoopHandler.gameSoundsFXOn != 0)
    					AudioManager.PlaySoundFX(AudioManager.WPN_VIRUS);
    			}
    			
    			// The flare spawns for every weapon type, including the machine-gun bonus, which
    			// spawns no other effect or sound.
    			flare = (Transform)Instantiate(flareFXPrefab, entityWPNTransform.position, flareFXPrefab.rotation);   
				flare.parent = entityWPNParent;	
				flareFXHandler = (FlareFXHandler)flare.GetComponent(typeof(FlareFXHandler));
				flareFXHandler.InitFlareFXHandler(false);						
			}  
		}
	}
	
	/// <summary>
	/// Eases the scale toward a bound at 5 times the remaining distance per second, so it only
	/// approaches 1.3 or 0.9 asymptotically. The switch points 1.29 and 0.91 sit just inside the
	/// bounds so that the direction actually flips.
	/// </summary>
	private void Bounce () {
		float dt;
		if (zoom) {
	    	// Example: at scale 1.0 and dt 0.02 the step is 5*0.3*0.02 = 0.03, and it shrinks as
	    	// the scale nears 1.3.
	    	dt = 5 * (MAX_SCALE - entityWPNTransform.localScale.x) * Time.deltaTime;
		    tmpVec.x = tmpVec.y = tmpVec.z = dt;
	        entityWPNTransform.localScale = entityWPNTransform.localScale + tmpVec;
	        
	        if (entityWPNTransform.localScale.x >= 1.29f)
	            zoom = false;
		} 
		else {
	    	dt = 5 * (entityWPNTransform.localScale.x - MIN_SCALE) * Time.deltaTime;
		    tmpVec.x = tmpVec.y = tmpVec.z = dt;
	        entityWPNTransform.localScale = entityWPNTransform.localScale - tmpVec;
	        
	        if (entityWPNTransform.localScale.x <= 0.910f)
	            zoom = true;
		}
	}
    
	/// <summary>
	/// Grows all axes at SPEED, 2 per second, so from zero a pickup reaches scale 1 in about 0.5 s,
	/// then snaps to exactly 1 and enters LIVE.
	/// </summary>
	private bool Zoom (bool start) {
		float dt = 0.0f;
	    if (start) {
	    	dt = SPEED * Time.deltaTime;
		    tmpVec.x = tmpVec.y = tmpVec.z = dt;
	        entityWPNTransform.localScale = entityWPNTransform.localScale + tmpVec;
	        
	        if (entityWPNTransform.localScale.x > 1.0f) {
				tmpVec.x = tmpVec.y = tmpVec.z = 1.0f;
				entityWPNTransform.localScale = tmpVec;
	            state = LIVE;
	        } 
	    } 
	    else {
	    	dt = SPEED * Time.deltaTime;
	    	// Shrinking changes only the x component. The return value turns true once x is at or
	    	// below zero, about 0.65 s after starting from the pulse's 1.3 peak.
	    	float k = entityWPNTransform.localScale.x - dt;
	    	Vector3 l = entityWPNTransform.localScale;
	    	l.x = k;
	        entityWPNTransform.localScale = l;

	        if (entityWPNTransform.localScale.x <= 0.0f)
	        	return true;
		}
		
		return false;
	}
}
