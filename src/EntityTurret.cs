/*
 * Runs a turret bonus that grows in, waits to be activated by contact, then for 15 seconds aims
 * its cannon child at whatever the seeker finds and fires while the cannon handler reports a
 * target. InitEntityTurret caches the cannon transform and renderer and sizes the seeker; Zoom
 * grows the turret and hands the seeker its TARGET_SEARCH state. While searching, the seeker keeps
 * enlarging and the cannon spins faster; when the seeker's target disappears, the search restarts
 * from its initial size. ClearEntityTurret starts the shrink that ends in destroying the object.
 */
using UnityEngine;

[System.Serializable]
public class EntityTurret : MonoBehaviour {

	[System.NonSerialized]
	private static float MAX_ROTATE_SPEED = 500.0f;
	[System.NonSerialized]
	private static float SCALE_SPEED = 5.0f;
	[System.NonSerialized]
	private static float FADE_SPEED = 2.0f;
	
	[System.NonSerialized]
	public static int BORN = 0;
	[System.NonSerialized]
	public static int LIVE = 1;
	[System.NonSerialized]
	public static int DEAD = 2;
	
	/// <summary>
	/// BORN while growing, LIVE once full size, DEAD while shrinking toward destruction.
	/// </summary>
	private int state = BORN;
    private float scaleToReach;
    private Color objectColor;
	private float durationTimer;
    private float delayTimer;
	private float rotateSpeed;
	private bool activate;
	private int i;
    private Vector3 tmpVec = Vector3.zero;
    private float shootTimer;
    /// <summary>
    /// Seconds between shots.
    /// </summary>
    private float shootTimerTTL = 0.15f;
	
	private Transform objectTransform;
    private Renderer objectRenderer;

	private Vector3 deltaPos = Vector3.zero;
	
   	private Transform seekerTransform;
    
    public SeekerHandler seekerScript;
    public EntityCannonHandler entityCannonHandler;
    private Transform entityCannonTransform;
    private SpriteRenderer entityCannonRenderer;

	public CircleCollider2D circleCollider;
	public Transform flareFXPrefab;
	public Transform activationFXPrefab;
	public Transform mgFXPrefab;

	// turret initialization
  	public void InitEntityTurret () {
        // Must run before Update: Zoom, the fade-in and the aiming all read the references cached
        // here.
        objectTransform = transform;
  		objectRenderer = GetComponent<Renderer>();
  		
  		seekerTransform = seekerScript.gameObject.transform;
  		// The seeker starts at scale 3, the same size it returns to whenever its target is lost.
  		seekerTransform.localScale = new Vector3(3.0f, 3.0f, 3.0f);
  		
	    // The authored scale is the size Zoom grows to; the turret then starts at zero scale.
	    scaleToReach = objectTransform.localScale.x;
        objectTransform.localScale = Vector3.zero;
        
        entityCannonTransform = entityCannonHandler.transform;
        entityCannonRenderer = (SpriteRenderer)entityCannonTransform.GetComponent<Renderer>();
        
        // The cannon's turn rate starts at zero and builds up after activation.
        rotateSpeed = 0;
        durationTimer = delayTimer = 0.0f;
        activate = false;
    }
  
  	public void Update () {

		// Paused frames change nothing.
		if (LoopHandler.gameInPause) return;
		
   		// cap dt since when game initially load it takes a large delta
        float dt = Time.deltaTime;
        if (dt > 0.0625f) dt = 0.0625f;
	
      	// entity activation state machine
        if (state == BORN) 
        	Zoom(true);
        else if (state == LIVE) {
        
            if (activate) {
            
            	// fade-in the turret
			    if (entityCannonRenderer.color.a < 1.0f) {
		            // Cannon alpha rises by 1 per second, e.g. from 0 to fully opaque in one
		            // second, and is pinned at 1 once reached.
		            float alpha = entityCannonRenderer.color.a + dt;
		            Color color = entityCannonRenderer.color;
		            color.a = alpha;
		            entityCannonRenderer.color = color;
		            if (entityCannonRenderer.color.a >= 1.0f) {
		                alpha = 1.0f;
		                color = entityCannonRenderer.color;
		                color.a = alpha;
		                entityCannonRenderer.color = color;
		            }
		        }
            
            	// Counts from activation, because OnTriggerStay2D resets it.
            	durationTimer += dt;
            	
            	// time the turret is allowed to live
		        if (durationTimer < 15.0f) {
		        	
		        	// search for player
		        	if (seekerScript.state == SeekerHandler.TARGET_SEARCH)  {
		        		// While searching, the seeker grows by SeekerHandler.SCALE_SPEED per
		        		// second. The cannon spins at a rate rising 200 deg/s each second up to
		        		// 500, reached after 2.5 s.
		        		seekerTransform.localScale += Vector3.one * SeekerHandler.SCALE_SPEED * dt;
		        		
		        		// modulate the rotate speed
				        rotateSpeed = Mathf.Clamp(rotateSpeed + dt * 200.0f, 0.0f, MAX_ROTATE_SPEED);
				        
		        		// rotate around
						entityCannonTransform.Rotate(0, 0, rotateSpeed * dt);
		        	}
		        	else if (seekerScript.state == SeekerHandler.TARGET_FOUND)  {      
	                	Vector3 delta = Vector3.zero;
	                	float angle = 0.0f;
		                
		                // target is dead/unavailable
		                if (seekerScript.targetTransform == null)  {
		                	// A lost target sends the seeker back to searching with the turn rate
		                	// and seeker size reset.
		                	seekerScript.state = SeekerHandler.TARGET_SEARCH;
		                	rotateSpeed = 0;
		                	seekerTransform.localScale = new Vector3(3.0f, 3.0f, 3.0f);
		                }
		                else {
			                // orientation matrix
		            		delta = seekerScript.targetTransform.position - entityCannonTransform.position;
		            		delta = delta.normalized;
							// The negated angle is used as the z rotation in degrees still needed
							// to bring the cannon's -up axis onto the target direction.
							angle = -GameUtility.ComputeOrientedAngleSlow2(delta, -entityCannonTransform.up);
							
							// directional modulation speed
							rotateSpeed = Mathf.Clamp(rotateSpeed + dt * 200.0f, 0.0f, MAX_ROTATE_SPEED);
			                
			                // adjust orientation
			                float movementDistance = rotateSpeed * dt;
			                
			                // Turns by at most rotateSpeed*dt, or by the whole remaining angle
			                // when it is smaller, so the cannon settles on the target without
			                // overshooting.
			                if (Mathf.Abs(angle) >= movementDistance)
			                	entityCannonTransform.Rotate(0, 0, Mathf.Sign(angle) * movementDistance);
			                else
			                	entityCannonTransform.Rotate(0, 0, angle); 
		                }
		            }
        			
        			// Firing follows the cannon handler's own state, not the seeker's.
        			if (entityCannonHandler.state == EntityCannonHandler.TARGET_FOUND) {
    	    			// machine gun shoots
	    				shootTimer += dt;
				    	if (shootTimer >= shootTimerTTL) {
				    		// Shots start 1.5 units along the cannon's -up axis, the direction it
				    		// is aimed, and are parented beside the turret.
				    		Transform mgbfx = (Transform)Instantiate(
				    			mgFXPrefab, entityCannonTransform.position - entityCannonTransform.up * 1.5f, entityCannonTransform.rotation);
							mgbfx.Rotate(0, 0, 180);	
							mgbfx.parent = objectTransform.parent;
							MachineGunFXHandler mgfxh = (MachineGunFXHandler)mgbfx.GetComponent(typeof(MachineGunFXHandler));							
							mgfxh.InitMachineGunFXHandler();
							
						    // Keeping the remainder holds the rate near one shot per 0.15 s. With
						    // no target the timer drops to 0, so the first shot comes a full
						    // interval after a target appears.
						    shootTimer -= shootTimerTTL; 
						    
						    if (LoopHandler.gameSoundsFXOn != 0)
						    	AudioManager.PlaySoundFX(AudioManager.WPN_MGUN);
				    	}
        			}
        			else
        				shootTimer = 0;
        		}
        		else
                	ClearEntityTurret();
            }
            else {
               	// Before activation the turret spins slowly and expires after
               	// EntityBonus.BONUS_TTL seconds.
               	objectTransform.Rotate(0, 0, dt * 100);
               	durationTimer += dt;
               	
               	// expired bonus
		        if (durationTimer >= EntityBonus.BONUS_TTL)                
                	ClearEntityTurret();
		    }
        }
        // destroy
        else if (state == DEAD)  {
			// Shrinks each frame and destroys the object once the x scale reaches zero; the
			// collider is removed on the first DEAD frame.
			if (Zoom(false)) 
				GameObject.Destroy(gameObject);
				
        	if (circleCollider != null) GameObject.Destroy(circleCollider);
		}
    }
      
    /// <summary>
    /// Only switches state; Update's DEAD branch does the shrinking and destruction.
    /// </summary>
    public void ClearEntityTurret () {
        state = DEAD;
    }    
		
	/// <summary>
	/// Scales all axes by 5 per second of raw Time.deltaTime. Growing snaps to scaleToReach, enters
	/// LIVE and starts the seeker's search; shrinking returns true once x is at or below zero.
	/// </summary>
	private bool Zoom(bool start) {
	    float speed = SCALE_SPEED * Time.deltaTime;
	    tmpVec.x = tmpVec.y = tmpVec.z = speed;
	    
	    if (start) {
	    	// zoom-in the turret
	        objectTransform.localScale = objectTransform.localScale + tmpVec;
	        
	        // does object achieve full scale
		    if (objectTransform.localScale.x > scaleToReach)  {
				tmpVec.x = tmpVec.y = tmpVec.z = scaleToReach;
				objectTransform.localScale = tmpVec;
			
	            // new state 
	            state = LIVE;
	            
	            // let seeker search for the target
	            seekerScript.state = SeekerHandler.TARGET_SEARCH;
	        } 
	    } 
	    else {
	    	// zoom-out the turret   
	        objectTransform.localScale = objectTransform.localScale - tmpVec;

	        if (objectTransform.localScale.x <= 0)
	        	return true;
		}
		
		return false;
	}

	// in-game logic
	public void OnTriggerStay2D (Collider2D other) {
		
		// player crashed
	    if (PlayerHandler.state == PlayerHandler.HYPER_LIGHT || 
	    	InGameHandler.gameMode == InGameHandler.PANIC_MODE)  
        {
			// notify player
			if (state == LIVE && !activate)  {
				// add score and activate
				ScoreHandler.ComputeScore(EntityBonus.SCORE, false, false);
				// Activates once, only while LIVE and while the player is in HYPER_LIGHT or the
				// game is in PANIC_MODE; the timer reset starts the 15 s active lifetime.
				activate = true;
				durationTimer = 0.0f;
				
				if (LoopHandler.gameSoundsFXOn != 0)
					AudioManager.PlaySoundFX(AudioManager.BRR_ACTIVATION);
				
				// execute the activation VFX
				Transform flare = (Transform)Instantiate(flareFXPrefab, objectTransform.position, flareFXPrefab.rotation);
				Transform fx = (Transform)Instantiate(activationFXPrefab, objectTransform.position, activationFXPrefab.rotation);
				flare.parent = objectTransform;
				fx.parent = objectTransform;
				FlareFXHandler flareFXHandler = (FlareFXHandler)flare.GetComponent(typeof(FlareFXHandler));
				flareFXHandler.InitFlareFXHandler(true);
				// Set after parenting, so the scale of 4 is relative to the turret's own scale.
				flare.localScale = new Vector3(4.0f, 4.0f, 4.0f);
			}
		}
	}
}
