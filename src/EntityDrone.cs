/*
 * Drives a helper drone that grows in from zero scale and waits to be activated by contact. Once
 * activated, for 15 seconds it repeatedly flies at a point offset from the player, and shoots
 * while the attached cannon handler reports a target. InitEntityDrone must run first: it caches
 * transforms, stores the full scale and claims one of the slots in the shared
 * PlayerHandler.dronePositions array. Update runs a BORN/LIVE/DEAD state machine with
 * REACH_PLAYER/PLAYER_REACHED substates, and Zoom does the scale animation. ClearEntityDrone
 * releases the slot and starts the shrink that ends in destroying the object.
 */
using UnityEngine;

[System.Serializable]
public class EntityDrone : MonoBehaviour {

	[System.NonSerialized]
	private static float TRANSLATION_SPEED = 3.5f;
	[System.NonSerialized]
	private static float MAX_TRANSLATION_SPEED = 15.0f;
	[System.NonSerialized]
	private static float ROTATE_SPEED = 200.0f;
	[System.NonSerialized]
	private static float MAX_ROTATE_SPEED = 1000.0f;
	[System.NonSerialized]
	private static float SCALE_SPEED = 5.0f;
	[System.NonSerialized]
	private static float FADE_SPEED = 2.0f;
	
	// state constants
	[System.NonSerialized]
	public static int BORN = 0;
	[System.NonSerialized]
	public static int LIVE = 1;
	[System.NonSerialized]
	public static int DEAD = 2;
	[System.NonSerialized]
	public static int REACH_PLAYER = 3;
	[System.NonSerialized]
	public static int PLAYER_REACHED = 4;
	
	/// <summary>
	/// Main lifecycle: BORN while growing, LIVE once full size, DEAD while shrinking before the
	/// object is destroyed.
	/// </summary>
	private int state = BORN;
	/// <summary>
	/// Only read while LIVE and activated; alternates between flying at the target point and
	/// coasting past it.
	/// </summary>
	private int subState = REACH_PLAYER;
    private float scaleToReach;
    private Color objectColor;
    private float speed;   
	private float durationTimer;
    private float delayTimer;
	private float rotateSpeed;
    private bool activate;
	/// <summary>
	/// Index of the claimed slot in PlayerHandler.dronePositions; ClearEntityDrone frees the slot
	/// at this index, so it must keep that value after InitEntityDrone.
	/// </summary>
	private int i;
    private Vector3 tmpVec = Vector3.zero;
    /// <summary>
    /// Offset from the player to this drone's slot, three units along the player's right, left, up
    /// or down axis; stays zero when no slot is free.
    /// </summary>
    private Vector3 deltaPos = Vector3.zero;
    private Vector3 targetPos;
    /// <summary>
    /// Extra arrival radius that grows while the drone hovers close to the target, so a drone
    /// circling just outside its step distance still counts as arrived.
    /// </summary>
    private float targetCounter;
    private float shootTimer;
    /// <summary>
    /// Seconds between machine-gun shots.
    /// </summary>
    private float shootTimerTTL = 0.15f;
	
	private Transform objectTransform;
    private Renderer objectRenderer;
    private Transform playerTransform;
    
    public EntityCannonHandler entityCannonHandler;
	public CircleCollider2D circleCollider;
	public Transform flareFXPrefab;
	public Transform activationFXPrefab;
	public Transform mgFXPrefab;

	// drone initialization
  	public void InitEntityDrone(Transform pt)  {
  		// init stuff
  		objectTransform = transform;
  		// Must be called before the first Update, since Update and Zoom read the cached transforms
  		// and scale.
  		objectRenderer = GetComponent<Renderer>();
  		playerTransform = pt;
  		
        // The authored scale becomes the size Zoom grows to; the drone then starts invisible at
        // zero scale.
        scaleToReach = objectTransform.localScale.x;
        objectTransform.localScale = Vector3.zero;
        
        speed = TRANSLATION_SPEED;
        rotateSpeed = ROTATE_SPEED;
        durationTimer = delayTimer = targetCounter = 0.0f;
        shootTimer = shootTimerTTL;
        activate = false;
        targetPos = Vector3.zero;
        
        // get an empty position around player
        i = Random.Range(0,4);
        // Try a random slot first; if it is taken, deltaPos stays zero and the scan below picks
        // the lowest free slot.
        if (i == 0 && !PlayerHandler.dronePositions[i])  { 
        	PlayerHandler.dronePositions[i] = true;
        	deltaPos = playerTransform.right;
        }
        else if (i == 1 && !PlayerHandler.dronePositions[i])  { 
        	PlayerHandler.dronePositions[i] = true;
        	deltaPos = -playerTransform.right;
        }
        else if (i == 2 && !PlayerHandler.dronePositions[i])  { 
        	PlayerHandler.dronePositions[i] = true;
        	deltaPos = playerTransform.up;
        }
        else if (i == 3 && !PlayerHandler.dronePositions[i])  { 
        	PlayerHandler.dronePositions[i] = true;
        	deltaPos = -playerTransform.up;
        }
        
        // The player's axis vectors are unit length, so a zero deltaPos here means only that no
        // slot was claimed.
        if (deltaPos == Vector3.zero)  {
        	
        	// find another position
        	for (i = 0; i < PlayerHandler.dronePositions.Length; i++) {
		        if (i == 0 && !PlayerHandler.dronePositions[i])  { 
		        	deltaPos = playerTransform.right;
		        	PlayerHandler.dronePositions[i] = true;
		        	break;
		        }
		        else if (i == 1 && !PlayerHandler.dronePositions[i])  { 
		        	deltaPos = -playerTransform.right;
		        	PlayerHandler.dronePositions[i] = true;
		        	break;
		        }
		        else if (i == 2 && !PlayerHandler.dronePositions[i])  { 
		        	deltaPos = playerTransform.up;
		        	PlayerHandler.dronePositions[i] = true;
		        	break;
		        }
		        else if (i == 3 && !PlayerHandler.dronePositions[i])  { 
		        	deltaPos = -playerTransform.up;
		        	PlayerHandler.dronePositions[i] = true;
		        	break;
		        }
        	}
       	
        	// cannot find an empty position
        	if (deltaPos == Vector3.zero) 
        		state = DEAD;
        }
        
        // Scales the unit offset to three units, e.g. right (1,0,0) becomes (3,0,0) relative to
        // the player.
        deltaPos *= 3.0f;
    }
    
    // drone behavior
  	public void Update () {
  		
		// Paused frames change nothing, timers included.
		if (LoopHandler.gameInPause) return;
		
        float dt = Time.deltaTime;
        // Caps the step at 1/16 s, so a 0.2 s hitch advances timers and movement by only 0.0625 s.
        if (dt > 0.0625f) dt = 0.0625f;
        
        // player dead
        if (PlayerHandler.state == PlayerHandler.DEAD && activate)  {
        	// The collider goes first so no further trigger fires; then the drone frees its slot
        	// and shrinks away.
        	if (circleCollider != null) GameObject.Destroy(circleCollider);
            ClearEntityDrone();
        }
        
        // entity activation state machine
        if (state == BORN) {
        	Zoom(true);
        	// Keeps the target fresh while growing, so LIVE starts with a point near the current
        	// player position.
        	targetPos = playerTransform.position + deltaPos;
        }
        else if (state == LIVE) {
        
            if (activate) {
            	// Counts from activation, since OnTriggerStay2D resets it; before activation the
            	// same timer counts toward bonus expiry.
            	durationTimer += dt;
            	
            	// time the drone allowed to live
		        if (durationTimer < 15.0f)  {
        
            		if (subState == REACH_PLAYER)  {
            			// Accelerates by 5 per second from 3.5 to at most 15, reaching the cap
            			// after about 2.3 s.
            			speed = Mathf.Clamp(speed + dt * SCALE_SPEED, TRANSLATION_SPEED, MAX_TRANSLATION_SPEED);
                		
		                Vector3 delta = Vector3.zero;
		                float angle = 0.0f;
		                float movementDistance = 0.0f;
		                
		                // update the position tracking
		                delayTimer += dt;
					    // The target is re-sampled from the player's position only once per
					    // second, so the drone chases a slightly stale point.
					    if (delayTimer >= 1.0f) {
					    	delayTimer = 0.0f;
					        targetPos = playerTransform.position + deltaPos;
		            	}
		            	
		            	// orientation matrix
	            		delta = targetPos - objectTransform.position;
						
						// The negated result is used as the degrees about z still needed to turn
						// -up, the axis the drone flies along, toward the target.
						angle = -GameUtility.ComputeOrientedAngleSlow2(delta.normalized, -objectTransform.up);
						
						// directional modulation speed
						if (rotateSpeed < MAX_ROTATE_SPEED) {
							// Turning rate grows by 300 deg/s each second from 200 to 1000, so
							// turns tighten the longer the chase lasts.
							rotateSpeed += dt * 300;
							if (rotateSpeed > MAX_ROTATE_SPEED) 
								rotateSpeed = MAX_ROTATE_SPEED;
						}
		                
		                // adjust orientation
		                movementDistance = rotateSpeed * dt;
		                
		                // Turn by at most rotateSpeed*dt this frame, or by the whole angle when it
		                // is smaller, so the heading never overshoots; e.g. at 200 deg/s and dt
		                // 0.02 the cap is 4 degrees.
		                if (Mathf.Abs(angle) >= movementDistance)
		                	objectTransform.Rotate(0, 0, Mathf.Sign(angle) * movementDistance);
		                else
		                	objectTransform.Rotate(0, 0, angle);
		            	
		            	// move the drone
		                movementDistance = speed * dt;
		                // Moves along -up, the same axis the heading was just turned toward.
		                objectTransform.position -= objectTransform.up * movementDistance;
		                
		                // does object has arrived nearby player?
					    if (delta.magnitude <= movementDistance + targetCounter) 	            	
						{
							// Arrived: delta was measured before this frame's move, so the check
							// allows one step of travel plus the grown margin.
							delayTimer = targetCounter = 0.0f;
							subState = PLAYER_REACHED;
						}
						else {
						    // Example: at speed 15 and dt 0.02 a step is 0.3, so the margin grows
						    // 10 per second up to 1 inside 1.2 units. Farther out delayTimer is
						    // zeroed every frame, so the one-second re-target above fires only
						    // after the drone has stayed that close.
						    if (delta.magnitude <= movementDistance * 4) {
						    	targetCounter = Mathf.Clamp(targetCounter + dt * 10.0f, 0.0f, 1.0f);	                
						    }
						    else
					    		delayTimer = 0.0f;
						}
            		}
            		else if (subState == PLAYER_REACHED) {
            			
            			// shutdown rotation
						rotateSpeed = ROTATE_SPEED;
						
	                	// new state
		                speed = Mathf.Clamp(speed - dt * 2.0f, TRANSLATION_SPEED, MAX_TRANSLATION_SPEED);
		                // Coasts straight on, decelerating by 2 per second but never below 3.5, so
		                // the drone sweeps past the player.
		                objectTransform.position -= objectTransform.up * speed * dt;
		                
		                // determine whether if object (drone) is off limits
		                tmpVec = objectTransform.position;
		                delayTimer += dt;
		                // The pass ends after half a second, or once the drone is more than four
		                // units beyond the player's movement limits; a fresh target then starts
		                // the next approach.
		                if (
		                		delayTimer >= 0.5f ||
			                	tmpVec.x > +PlayerHandler.PLAYER_X_LIMIT + 4.0f || 
			                	tmpVec.x < -PlayerHandler.PLAYER_X_LIMIT - 4.0f ||
			                	tmpVec.y > +PlayerHandler.PLAYER_Y_LIMIT + 4.0f ||
			                	tmpVec.y < -PlayerHandler.PLAYER_Y_LIMIT - 4.0f) 
		                {
			                // reset state
	                    	delayTimer = 0.0f;	
			                subState = REACH_PLAYER;
							targetPos = playerTransform.position + deltaPos;
						}	
            		}
            		
        			// Fires in either substate, only while the cannon handler reports a target.
        			if (entityCannonHandler.state == EntityCannonHandler.TARGET_FOUND)  {
        				shootTimer += dt;
				    	// Subtracting the interval instead of zeroing keeps the leftover time, so
				    	// the rate stays near one shot per 0.15 s regardless of frame length.
				    	if (shootTimer >= shootTimerTTL) {
				    		Transform mgbfx = (Transform)Instantiate(
				    			mgFXPrefab, objectTransform.position, objectTransform.rotation);
							// The effect is turned 180 degrees from the drone's rotation and
							// parented beside the drone, so later drone movement does not carry
							// it.
							mgbfx.Rotate(0, 0, 180);	
							mgbfx.parent = objectTransform.parent;
							MachineGunFXHandler mgfxh = (MachineGunFXHandler)mgbfx.GetComponent(typeof(MachineGunFXHandler));							
							mgfxh.InitMachineGunFXHandler();
							
						    shootTimer -= shootTimerTTL; 
						    
						    if (LoopHandler.gameSoundsFXOn != 0)
						    	AudioManager.PlaySoundFX(AudioManager.WPN_MGUN);
				    	}
        			}
        			else
        				shootTimer = shootTimerTTL;
        		}
        		else
                	ClearEntityDrone();
            }
            else {
               	// An unactivated drone spins slowly and expires after EntityBonus.BONUS_TTL
               	// seconds if never touched.
               	objectTransform.Rotate(0, 0, dt * 100);
               	durationTimer += dt;
               	
               	// expired bonus
		        if (durationTimer >= EntityBonus.BONUS_TTL)                
                	ClearEntityDrone();
		    }
        }
        // destroy
        else if (state == DEAD) {
			// Shrinks each frame and destroys the object once the x scale reaches zero; the
			// collider is removed on the first DEAD frame.
			if (Zoom(false)) 
				GameObject.Destroy(gameObject);
				
        	if (circleCollider != null) GameObject.Destroy(circleCollider);
		}
    }
      
    /// <summary>
    /// Releasing the slot lets a later drone take that side of the player.
    /// </summary>
    public void ClearEntityDrone () {
        state = DEAD;
        PlayerHandler.dronePositions[i] = false;
    }    
		
	/// <summary>
	/// Grows or shrinks all axes by 5 units per second of raw Time.deltaTime, not the capped step;
	/// with scaleToReach 1, growth takes about 0.2 s. Growing snaps to scaleToReach and switches to
	/// LIVE; shrinking returns true once x is at or below zero.
	/// </summary>
	private bool Zoom(bool start) {
	    float speed = SCALE_SPEED * Time.deltaTime;
	    tmpVec.x = tmpVec.y = tmpVec.z = speed;
	    
	    if (start) {
	    	// zoom-in the drone
	        objectTransform.localScale = objectTransform.localScale + tmpVec;
	        
	        // does drone achieve full scale
		    if (objectTransform.localScale.x > scaleToReach) {
				tmpVec.x = tmpVec.y = tmpVec.z = scaleToReach;
				objectTransform.localScale = tmpVec;
			
	            // new state 
	            state = LIVE;
	        } 
	    } 
	    else {
	    	// zoom-out the drone   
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
				// score and activate
				ScoreHandler.ComputeScore(EntityBonus.SCORE, false, false);
				// Activation happens once, only while LIVE and only when the player is in
				// HYPER_LIGHT or the game is in PANIC_MODE. Setting activate blocks repeats from
				// later stay callbacks, and the timer reset starts the 15 s active lifetime.
				activate = true;
				durationTimer = 0.0f;
				
				if (LoopHandler.gameSoundsFXOn != 0)
					AudioManager.PlaySoundFX(AudioManager.BRR_ACTIVATION);
				
				// execute the activation VFX
				Transform flare = (Transform)Instantiate(flareFXPrefab, objectTransform.position, flareFXPrefab.rotation);
				Transform fx = (Transform)Instantiate(activationFXPrefab, objectTransform.position, activationFXPrefab.rotation);
				// Both effects are parented to the drone so they move with it.
				flare.parent = objectTransform; 
    			fx.parent = objectTransform;
				FlareFXHandler flareFXHandler = (FlareFXHandler)flare.GetComponent(typeof(FlareFXHandler));
				flareFXHandler.InitFlareFXHandler(true);
				flare.localScale = new Vector3(3.5f, 3.5f, 3.5f);
			}
		}
	}
}
