/*
 * Aims a fixed-position camera at a point that follows the player only part of the way, so the
 * view tilts a little as the player moves. InitCameraHandler picks scale factors for the device's
 * aspect ratio from LoopHandler.deviceScreenAR, places the camera and aims it at the player.
 * Update then re-aims it on every unpaused frame while the player is neither exiting nor dead, and
 * ClearCameraHandler aims it straight at the player again.
 */
using UnityEngine;

public class CameraHandler : MonoBehaviour
{
	// CAMERA INSTANCE
	
	[System.NonSerialized]
	public static float	MAX_X_DISTANCE_AR_3_2 = 0.225f;
	[System.NonSerialized]
	public static float	MAX_Y_DISTANCE_AR_3_2 = 0.3f;
	
	[System.NonSerialized]
	public static float	MAX_X_DISTANCE_AR_4_3 = 0.28f;	
	[System.NonSerialized]
	public static float	MAX_Y_DISTANCE_AR_4_3 = 0.3f;	
	
	[System.NonSerialized]
	public static float	MAX_X_DISTANCE_AR_16_10 = 0.185f;
	[System.NonSerialized]
	public static float	MAX_Y_DISTANCE_AR_16_10 = 0.3f;

	[System.NonSerialized]
	public static float	MAX_X_DISTANCE_AR_5_3 = 0.185f;
	[System.NonSerialized]
	public static float	MAX_Y_DISTANCE_AR_5_3 = 0.3f;


	[System.NonSerialized]
	public static float	MAX_X_DISTANCE_AR_5_3_B = 0.185f;
	[System.NonSerialized]
	public static float	MAX_Y_DISTANCE_AR_5_3_B = 0.3f;
	
	
	[System.NonSerialized]
	public static float	MAX_X_DISTANCE_AR_16_9 = 0.155f;
	[System.NonSerialized]
	public static float	MAX_Y_DISTANCE_AR_16_9 = 0.3f;
	
	[System.NonSerialized]
	public static float	MAX_X_DISTANCE_AR_9_5 = 0.155f;
	[System.NonSerialized]
	public static float	MAX_Y_DISTANCE_AR_9_5 = 0.3f;
	
	/// <summary>
	/// Scale factors applied to the camera-to-player offset in Update. If no aspect ratio below
	/// matches, both stay 0 and the camera aims at (0, 0, 40).
	/// </summary>
	private	float		maxXDist;
	private	float		maxYDist;
	
	[System.NonSerialized]
	public static Vector2 CAMERA_AREA = new Vector2((PlayerHandler.PLAYER_X_LIMIT - 7.5f), (PlayerHandler.PLAYER_Y_LIMIT - 5f));
	
	// CAMERA
	[System.NonSerialized]
	public static float	 CAMERA_BASE_SPEED 		= 55;
	[System.NonSerialized]
	public static float	 CAMERA_HYPER_SPEED 	= 75;
	[System.NonSerialized]
	public static Vector3	 CAMERA_DEFAULT_POSITION 	= new Vector3 ( 0, 0, 20);
	
	private Vector3		 direction;
	
	public Transform playerTransform;
	[HideInInspector]
	public Transform cameraTransform;

	// MEMBER METHODS:
	public virtual void InitCameraHandler () {	
		
		// Update reads cameraTransform and the two factors set here, so this must run before the
		// camera is expected to track.
		cameraTransform = (Transform)GetComponent(typeof(Transform));
	
		if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_3_2) {
			maxXDist = MAX_X_DISTANCE_AR_3_2;
			maxYDist = MAX_Y_DISTANCE_AR_3_2;
		}
		else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_4_3) {
			maxXDist = MAX_X_DISTANCE_AR_4_3;
			maxYDist = MAX_Y_DISTANCE_AR_4_3;			
		}
		else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_16_10) {
			maxXDist = MAX_X_DISTANCE_AR_16_10;
			maxYDist = MAX_Y_DISTANCE_AR_16_10;			
		}
		else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_5_3) {
			maxXDist = MAX_X_DISTANCE_AR_5_3;
			maxYDist = MAX_Y_DISTANCE_AR_5_3;			
		}		
		else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_5_3_B) {
			maxXDist = MAX_X_DISTANCE_AR_5_3_B;
			maxYDist = MAX_Y_DISTANCE_AR_5_3_B;			
		}		
		else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_16_9) {
			maxXDist = MAX_X_DISTANCE_AR_16_9;
			maxYDist = MAX_Y_DISTANCE_AR_16_9;						
		}
		else if(LoopHandler.deviceScreenAR == LoopHandler.SCREEN_AR_9_5) {
			maxXDist = MAX_X_DISTANCE_AR_9_5;
			maxYDist = MAX_Y_DISTANCE_AR_9_5;						
		}
		
		cameraTransform.position = CAMERA_DEFAULT_POSITION;
		cameraTransform.LookAt(playerTransform);
	}
	
	// MEMBER METHODS:
	public virtual void Update () {
		if(LoopHandler.gameInPause) return;
		
		if(PlayerHandler.state != PlayerHandler.EXIT_SCENE  && PlayerHandler.state != PlayerHandler.DEAD) {
			// The scaled offset is used as a world point to look at. With the 16:9 factor 0.155
			// and the player 4 units right of the camera, x becomes 0.62, so the camera turns only
			// slightly; z is pinned to 40 whatever the player's depth.
			direction 				= playerTransform.position - cameraTransform.position;
			direction.x				= direction.x * maxXDist;
			direction.y				= direction.y * maxYDist;
			direction.z				= 40;
			cameraTransform.LookAt(direction);
		}
		
	}	
	
	public virtual void ClearCameraHandler () {	
		// Skips the re-aim when either transform is missing.
		if(cameraTransform != null && playerTransform != null)
			cameraTransform.LookAt(playerTransform);
	}
}
