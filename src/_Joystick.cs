using System;
using UnityEngine;

[Serializable]
public class Joystick : MonoBehaviour
{
    public static int TYPE_MOVE = 0;
    public static int TYPE_SHOOT = 1;
    public static Joystick[] joysticks;					// A static collection of all joysticks
    public static bool enumeratedJoysticks = false;
    public static float tapTimeDelta = 0.3f;			// Time allowed between taps

    public Vector3 position;
    public int tapCount;

    private int lastFingerId = -1;						// Finger last used for this joystick
    private float tapTimeWindow;						// How much time there is left for a tap to occur
    private Vector2 fingerDownPos;
    private float fingerDownTime;
    private float firstDeltaTime = 0.5f;

    private Transform objectTransform;
    private Transform parentTransform;
    private CircleCollider2D objectCollider;
    private Camera cameraUITop;
	
	private bool hideForPause;
	public bool isActive = false;					// For Shoot type of joystick - when the joystick is being used
	public int type;								// Move, to Shoot - 2 types of joysticks
	 
	private Vector2 tmpVec;
	private Vector3 tmpVec2;
	private Vector3 clickPoint;
	private Vector2 mousePos;
	private Vector3 touchPoint;
	private Vector2 touchPos;
	private float colliderRadius;
	
	private bool toShow = true;
	
	public CircleCollider2D buttonACollider;
    private Renderer spriteRenderer;

    public virtual void Awake()
    {
		if (cameraUITop == null)
            cameraUITop = (Camera)GameObject.Find("Camera-UI-Top").GetComponent(typeof(Camera));

        objectTransform = (Transform)GetComponent(typeof(Transform));
        parentTransform = objectTransform.parent;
        objectCollider = (CircleCollider2D)objectTransform.GetComponent(typeof(CircleCollider2D));
        // Uses only the x scale and assumes uniform scaling. It is read once here, so later scale
        // changes are not seen.
        colliderRadius = objectCollider.radius * objectTransform.lossyScale.x;

        spriteRenderer = (Renderer)objectTransform.GetComponent(typeof(Renderer));

        // Forces Update to rebuild the static joystick list, so joysticks created or re-awakened
        // later are included.
        enumeratedJoysticks = false;

        ResetJoystick();
    }

    public virtual void Start()
    {
    }
	
	public virtual void LoadInGameAssets()
	{
		
	}
	
	public virtual void UnloadInGameAssets()
	{
		
	}
	
	// Disable joystick when game is paused. Hide it.
	public virtual void Disable()
	{
		// Awake is called here in case Disable, Enable or ResetJoystick runs before Unity has
		// called Awake. The cached transforms must exist first.
		if (objectTransform == null)
			Awake ();
		this.enabled = false;
		this.hideForPause = true;
		enumeratedJoysticks = false;
		ResetJoystick();
	}
	
	// Enable joystick when game resumes, show it.
	public virtual void Enable()
	{
		if (objectTransform == null)
			Awake ();
		this.enabled = true;
		this.hideForPause = false;
		toShow = true;
	}
	

    public virtual void ResetJoystick()
    {
		if (objectTransform == null)
			Awake ();
		
        // Release the finger control and set the joystick back to the default position
        lastFingerId = -1;
        position = Vector3.zero;
        objectTransform.position = parentTransform.position;
        fingerDownPos = new Vector2(0.0f, 0.0f);
		isActive = false;
		
		// toShow is cleared during use, so after the first touch a reset hides the sprite until
		// Enable sets it again.
		if (toShow)
			spriteRenderer.enabled = true;
		else
			spriteRenderer.enabled = false;
    }

    public virtual bool IsFingerDown()
    {
        return (lastFingerId != -1);
    }

    public virtual bool isLatched(int fingerId)
    {
        foreach (Joystick joy in joysticks)
        {
            if (joy != this && joy.lastFingerId == fingerId)
                return true;
        }
        return false;
    }

    public virtual void LatchedFinger(int fingerId)
    {
        // If another joystick has latched this finger, then we must release it
        if (lastFingerId == fingerId)
            ResetJoystick();
    }

    public virtual void Update()
    {
		// While paused, this sets only the hide flag. Input is not read and the knob stays where
		// it was.
		if(LoopHandler.gameInPause)
		{
			if (!hideForPause)
				hideForPause = true;
		}
		else
		{
			if (hideForPause)
				hideForPause = false;
			
	        if (!enumeratedJoysticks)
	        {
	            // Collect all joysticks in the game, so we can relay finger latching messages
	            joysticks = (Joystick[])FindObjectsOfType(typeof(Joystick));
	            enumeratedJoysticks = true;
	        }
			
			Ray ray = new Ray();
			float distanceToPlane = 0;												// In 3D scene - the distance of the 3 plane from the main camera.
			
			if (LoopHandler.devicePlatform == LoopHandler.PLATFORM_IOS || LoopHandler.devicePlatform == LoopHandler.PLATFORM_ANDROID || LoopHandler.devicePlatform == LoopHandler.PLATFORM_WINDOWS)
			{
		        int fingerCount = Input.touchCount;
		
		        // The tap window counts down each frame. Once it runs out, tapCount drops to 0
		        // even while a finger is held.
		        if (tapTimeWindow > 0)
		            tapTimeWindow -= Time.deltaTime;
		        else
		            tapCount = 0;
		
		        // With no touches, the finger is released and the knob is recentred every frame.
		        if (fingerCount == 0)
		            ResetJoystick();
		        else
				{
		            foreach (Touch touch in Input.touches)
		            {
						touchPos = touch.position;
						if (type == TYPE_MOVE)
						{
							// The half-screen test applies only while no finger is latched. Once
							// latched, the finger may cross the middle and still steer this stick.
							if (lastFingerId == -1 && touchPos.x >= LoopHandler.xWidth*0.5f)						// Controlling movement joystick - must be on left screen side
								continue;
						}
						else if (type == TYPE_SHOOT)
						{
							if (lastFingerId == -1 && touchPos.x <= LoopHandler.xWidth*0.5f)						// Controlling shooting joystick - must be on right screen side
								continue;
						}
						
						ray = cameraUITop.ScreenPointToRay(touchPos);
						
						// If the ray misses the plane, distanceToPlane comes back as 0 and
						// GetPoint returns the ray origin.
						LoopHandler.plane.Raycast(ray, out distanceToPlane);					// Binds the ray to a plane - xy plane moves and rotates with the camera
						
						touchPoint = ray.GetPoint(distanceToPlane);	
						
						// Touches on button A's collider never grab or move this stick, even a
						// finger that is already latched.
						if (!buttonACollider.OverlapPoint(touchPoint))
						{
			                // isLatched stops two joysticks from claiming the same finger. It
			                // reads the static list, so joysticks must be enumerated before this
			                // runs.
			                if (lastFingerId == -1 && !isLatched(touch.fingerId))
			                {
			                    lastFingerId = touch.fingerId;
				
			                    // Accumulate taps if it is within the time window
			                    if (tapTimeWindow > 0)
			                        tapCount++;
			                    else
			                    {
			                        tapCount = 1;
			                        tapTimeWindow = tapTimeDelta;
			                    }
			
			                }
			                
			                  // This check is separate from the latch block above, so a newly
			                  // latched finger also moves the knob in the same frame.
			                  if (lastFingerId == touch.fingerId)
			                {
			                    // Override the tap count with what the iPhone SDK reports if it is greater.
			                    // This is a workaround, since the iPhone SDK does not currently track taps
			                    // for multiple touches.
			                    
								isActive = true;
			                    if (touch.tapCount > tapCount)
			                        tapCount = touch.tapCount;
			
								if (!spriteRenderer.enabled)
								{
									spriteRenderer.enabled = true;
								}

								touchPoint = ray.GetPoint(distanceToPlane);
								tmpVec = (Vector2)(touchPoint - parentTransform.position);				// Where on the joystick did you touch
					
							    // Knob travel is the ring radius minus the knob's own radius, so
							    // the knob's edge stays inside the ring. Example: ring 1.0 and
							    // knob 0.3 allow 0.7 of travel.
							    if (tmpVec.magnitude > (JoystickBase.colliderRadius - colliderRadius))	// clamps the position of the joystick top inside its button
							    {
									position = (Vector3)tmpVec.normalized * (JoystickBase.colliderRadius - colliderRadius);
							        objectTransform.position = parentTransform.position + position;
							    }
								else
								{
									position = tmpVec;
									objectTransform.position = touchPoint;
								}
								
								if (type == TYPE_SHOOT)															// Shooting joystick - only active when beyond a non-dead zone from its origin.
								{
									// The shoot dead zone is in world units and is not normalized,
									// so position keeps its raw length when the stick is active.
									if (position.magnitude <= 0.2f)
									{
										position = Vector3.zero;
										isActive = false;
									}
								}
								else if (type == TYPE_MOVE)
								{
									if (position.magnitude > 0.1f)
									{
										// Scales the move output to about 0..1 of full travel.
										// With 0.7 of travel, a 0.35 offset gives 0.5. The 0.1
										// dead zone is measured in world units before this
										// division.
										position /= JoystickBase.colliderRadius - colliderRadius;
									}
									else
									{
										position = Vector3.zero;
									}
								}
								
								// The touch is processed on its last frame too and then released,
								// so position returns to zero after the update.
								if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			                        ResetJoystick();
								
								toShow = false;
							}
						}
						// A latched finger that lifts on button A still lets go of the stick.
						else if (lastFingerId == touch.fingerId && (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled))
							ResetJoystick();
		            }
		        }
			}
			else if (LoopHandler.devicePlatform == LoopHandler.PLATFORM_EDITOR)	// Editor - screen mouse
			{
							
				// In the editor, the mouse drives every joystick at once, with no half-screen
				// split and no tap counting.
				if (Input.GetMouseButton(0) == false)
				{
					ResetJoystick();
				}
				else
				{
					toShow = false;
					ray = cameraUITop.ScreenPointToRay(Input.mousePosition);
					isActive = true;
					LoopHandler.plane.Raycast(ray, out distanceToPlane);
					clickPoint = ray.GetPoint(distanceToPlane);
						
					if (!spriteRenderer.enabled)
					{
						spriteRenderer.enabled = true;
					}
			
					tmpVec = (Vector2)(clickPoint - parentTransform.position);
					if (tmpVec.magnitude > (JoystickBase.colliderRadius - colliderRadius))	// clamps the point inside the button
					{
						position = (Vector3)tmpVec.normalized * (JoystickBase.colliderRadius - colliderRadius);
						objectTransform.position = parentTransform.position + position;
					}
					else
					{
						position = tmpVec;
						objectTransform.position = clickPoint;
					}
					
					if (type == TYPE_SHOOT)															// Shooting joystick - only active when beyond a non-dead zone from its origin.
					{
						if (position.magnitude <= 0.2f)
						{
							position = Vector3.zero;
							isActive = false;
						}
					}
					else if (type == TYPE_MOVE)
					{
						if (position.magnitude > 0.1f)
						{
							position /= JoystickBase.colliderRadius - colliderRadius;
						}
						else
						{
							position = Vector3.zero;
						}
					}
				}
			}
		}
    }

    public virtual void Main()
    {
    }

}
