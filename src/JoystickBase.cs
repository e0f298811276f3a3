/*
 * Runs an on-screen joystick that follows a touch or the mouse: each frame it casts a ray from the
 * UI camera through the pointer onto LoopHandler.plane, places its sprite there, and drags it so
 * the pointer stays on the edge of its collider. Each instance claims one finger, and all
 * instances share a static list so that a finger held by one is not also taken by another. Awake
 * caches components and the start position; Disable, Enable and ResetJoystick run Awake first if
 * it has not run yet.
 */
using UnityEngine;

[System.Serializable]
public class JoystickBase : Joystick {
	/// <summary>
	/// Filled lazily in Update; clearing enumeratedJoysticks in Awake or Disable forces a fresh
	/// scan on the next unpaused frame.
	/// </summary>
	public static JoystickBase[] joystickBases;
	public static bool enumeratedJoysticks = false;
	
	/// <summary>
	/// A value of -1 means no finger is claimed; IsFingerDown and isLatched both read this.
	/// </summary>
	private int lastFingerId = -1;
	/// <summary>
	/// Counts down by deltaTime; while it is positive, a new claim adds to tapCount, and once it
	/// runs out tapCount drops to 0.
	/// </summary>
	private float tapTimeWindow;
	private Vector2 fingerDownPos;
	private float fingerDownTime;
	
	private float firstDeltaTime = 0.5f;
	
	private Vector3 tmpVec;
	private Vector3 tmpVec2;
	
	private bool hideForPause = false;
	
	private Vector2 clickPoint;
	private Vector2 mousePos;
	private Vector2 touchPoint;
	private Vector2 touchPos;
	public static float colliderRadius;
	
	/// <summary>
	/// While true, or while the sprite is hidden, a ray hit snaps the sprite to the pointer; after
	/// the first handled frame it is false, so ResetJoystick hides the sprite until Enable sets it
	/// again.
	/// </summary>
	private bool toShow = true;
	
	private Vector3 defaultPos;
	
	private Renderer spriteRenderer;
	private Transform objectTransform;
	private Transform parentTransform;
	private CircleCollider2D objectCollider;
	private Camera cameraUITop;
	
	public override void Awake(){
		if(cameraUITop == null) cameraUITop = (Camera)GameObject.Find("Camera-UI-Top").GetComponent(typeof(Camera));
		
		objectTransform = (Transform)GetComponent(typeof(Transform));
		parentTransform = objectTransform.parent;
		objectCollider = (CircleCollider2D)objectTransform.GetComponent(typeof(CircleCollider2D));
		if(LoopHandler.isTablet) objectCollider.radius = 2F;
		// Radius in world units, kept static, so it holds the value from whichever instance ran
		// Awake last.
		colliderRadius = objectCollider.radius * objectTransform.lossyScale.x;
		spriteRenderer = objectTransform.GetComponent(typeof(Renderer)) as Renderer;
		enumeratedJoysticks = false;
		
		defaultPos = objectTransform.position;
		
		ResetJoystick();
	}
	
	public override void Start () {}
	
	public override void LoadInGameAssets(){
	}
	
	public override void UnloadInGameAssets(){
	}
	
	public override void Disable(){
		if(objectTransform == null) Awake();
		enabled = false;
		hideForPause = true;
		enumeratedJoysticks = false;
		ResetJoystick();
	}
	public override void Enable(){
		if(objectTransform == null) Awake();
		enabled = true;
		hideForPause = false;
		toShow = true;
	}
	
	public override void ResetJoystick(){
		if(objectTransform == null) Awake();
		lastFingerId = -1;
		objectTransform.position = defaultPos; //reset to default loc
		fingerDownPos = Vector2.zero;
		isActive = false;
		if(toShow) spriteRenderer.enabled = true;
		else spriteRenderer.enabled = false;
	}

	public override bool IsFingerDown() {
		return (lastFingerId != -1);
	}
	
	/// <summary>
	/// Skips this instance, so it reports only fingers held by other joysticks.
	/// </summary>
	public override bool isLatched(int fingerId){
		JoystickBase jb;
		for(int i=0; i < joystickBases.Length; i++){
			jb = joystickBases[i];
			if(jb == this){
				continue;
			}
			if(jb.lastFingerId == fingerId){
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Releases this joystick when another one has just claimed the same finger.
	/// </summary>
	public override void LatchedFinger(int fingerId){
		if(lastFingerId == fingerId){
			ResetJoystick();
		}
	}

	public override void Update () {
		// While paused, no input is read and the joystick keeps its state.
		if(LoopHandler.gameInPause){
			if(!hideForPause) hideForPause = true;
		}else{
			if(hideForPause) hideForPause = false;
			
			if(!enumeratedJoysticks) {
				joystickBases = GameObject.FindObjectsOfType(typeof(JoystickBase)) as JoystickBase[];
				enumeratedJoysticks = true;
			}
			
			bool restart;
			Ray cameraRay;
			float rayHitDist = 0;
			Vector3 rayPoint = new Vector3();
			
			if(LoopHandler.devicePlatform == LoopHandler.PLATFORM_IOS || LoopHandler.devicePlatform == LoopHandler.PLATFORM_ANDROID || LoopHandler.devicePlatform == LoopHandler.PLATFORM_WINDOWS){
				int numTouches = Input.touchCount;
				
				if(tapTimeWindow > 0){
					tapTimeWindow -= Time.deltaTime;
				}else{
					tapCount = 0;
				}
				
				// With no touches the claimed finger is released and the sprite goes back to its
				// start position.
				if(numTouches<=0){
					ResetJoystick();
				}else{

					foreach(var touch in Input.touches){
						
						touchPos = touch.position;
						
						// An unclaimed move joystick only accepts touches on the left half of
						// xWidth and a shoot joystick only on the right half; once a finger is
						// claimed it is tracked anywhere.
						if(type == TYPE_MOVE){
							if(lastFingerId == -1 && !(touchPos.x < LoopHandler.xWidth*0.5F)){
								continue;
							}
						}else if(type == TYPE_SHOOT){
							if(lastFingerId == -1 && !(touchPos.x > LoopHandler.xWidth*0.5F)){
								continue;
							}
						}

						cameraRay = cameraUITop.ScreenPointToRay(touchPos);
						restart = LoopHandler.plane.Raycast(cameraRay, out rayHitDist);
						rayPoint = cameraRay.GetPoint(rayHitDist);

						//button is on other joys
						if (buttonACollider.OverlapPoint(rayPoint)){
							continue;
						}
						
						// Only the first free touch that no other joystick holds is claimed.
						if(lastFingerId == -1 && !isLatched(touch.fingerId)){
							lastFingerId = touch.fingerId;
							
							if(tapTimeWindow > 0){
								tapCount ++;
							}else{
								tapCount = 1;
								tapTimeWindow = tapTimeDelta;
							}
							
							// Tells every other joystick, so any that held this finger releases
							// it.
							foreach(var joy in joystickBases){
								if(joy != this) joy.LatchedFinger(touch.fingerId);
							}
						}
						
						
						if(lastFingerId == touch.fingerId){
							isActive = true;
							
							var validPoint = false;
							if (touch.tapCount > tapCount){
								tapCount = touch.tapCount;
							}
							
							if(restart){
								if(!spriteRenderer.enabled || toShow){
									spriteRenderer.enabled = true;
									objectTransform.position = rayPoint;
								}
							}
							
							if(objectCollider.OverlapPoint(rayPoint)) validPoint = true;
							
							if(!validPoint){
								tmpVec = rayPoint - objectTransform.position;
								// Moves the centre toward the pointer until the pointer sits
								// exactly on the collider edge, e.g. radius 1 and pointer 3 away
								// gives a 2-unit move.
								rayHitDist = tmpVec.magnitude - colliderRadius;
								// Zero stops the centre from moving away from a pointer that is
								// already inside the radius.
								if(rayHitDist <= 0) rayHitDist = 0;
								tmpVec = tmpVec.normalized * rayHitDist;
								objectTransform.position = objectTransform.position + tmpVec;
							}
							
							// A lifted or cancelled finger releases the claim in the same frame.
							if(touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended) ResetJoystick();
							
							toShow = false;
						}
					}
				}
			}else if(LoopHandler.devicePlatform == LoopHandler.PLATFORM_EDITOR){
			
				// The editor path uses the left mouse button with no finger id and no screen-half
				// filter.
				if(!Input.GetMouseButton(0)){
					ResetJoystick();
				}else{
					isActive = true;
					
					var validPoint = false;

					cameraRay = cameraUITop.ScreenPointToRay(Input.mousePosition);
				
					if(LoopHandler.plane.Raycast(cameraRay, out rayHitDist)){
						if(!spriteRenderer.enabled || toShow){
							spriteRenderer.enabled = true;
							objectTransform.position = cameraRay.GetPoint(rayHitDist);
						}
					}

					if(objectCollider.OverlapPoint(cameraRay.GetPoint(rayHitDist))) validPoint = true;
					
					if(!validPoint){
						tmpVec = cameraRay.GetPoint(rayHitDist) - objectTransform.position;
						rayHitDist = tmpVec.magnitude - colliderRadius;
						tmpVec = tmpVec.normalized * rayHitDist;
						objectTransform.position = objectTransform.position + tmpVec;
					}
					
					toShow = false;
				}
			}
		}
	}
	
	public override void Main () {}
}
