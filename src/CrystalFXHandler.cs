/*
 * Moves a crystal sprite in a circle of radius 3.5 around the player through three states. BORN
 * grows it from zero to scale 1 while it orbits, LIVE keeps it orbiting for 4 seconds, and DEAD
 * removes its physics components, shortens its trail and shrinks it until the GameObject is
 * destroyed. InitCrystalFXHandler needs the player transform and places the crystal before the
 * first Update. Each state then advances angleRot and recomputes the position from it.
 * ClearCrystalFXHandler forces the DEAD phase early.
 */
using UnityEngine;

[System.Serializable]
public class CrystalFXHandler : MonoBehaviour {

	[System.NonSerialized]
	public static int BORN = 0;
	[System.NonSerialized]
	public static int LIVE = 1;
	[System.NonSerialized]
	public static int DEAD = 2;
	
	[System.NonSerialized]
	public static float RAY_SIZE = 3.5f;
	[System.NonSerialized]
	public static float SPEED = 7;
	[System.NonSerialized]
	public static float ROTATION_SPEED = 300;
	[System.NonSerialized]
	public static float SCALE_SPEED = 1.5f;	
	[System.NonSerialized]
	public static float MAX_SCALE = 1.0f;
	[System.NonSerialized]
	public static float MAX_DURATION = 4.0f;
	
	public int state;
	
	private float speed;
	private float ray;
	private Transform crystalFXTransform;
	private Rigidbody2D crystalRigidBody;
	private CircleCollider2D crystalCollider;
	private TrailRenderer trailRenderer;
	private Transform playerTransform;
	
	private Vector3 scaleVector;
	private Vector3 tmpVec;
	private Vector3 startPos;
	private float angleRot;
	
	private float timerCrystal;
	private float timerCrystalTTL;
	
	public virtual void InitCrystalFXHandler (Transform plt) {
		state = BORN;
		speed = SPEED;
		ray = RAY_SIZE;
		scaleVector = Vector3.zero;
		
		tmpVec = Vector3.zero;
		startPos = Vector3.zero;
		
		angleRot = (Mathf.PI / 2);
		
		timerCrystal = 0;
		timerCrystalTTL = MAX_DURATION;
		
		playerTransform = plt;
		
		crystalFXTransform = (Transform)GetComponent(typeof(Transform));
		crystalCollider = (CircleCollider2D)GetComponent(typeof(CircleCollider2D));
		crystalRigidBody = (Rigidbody2D)GetComponent(typeof(Rigidbody2D));
		trailRenderer = (TrailRenderer)GetComponentInChildren(typeof(TrailRenderer));
		crystalFXTransform.localScale = scaleVector;

		startPos.x = playerTransform.position.x;
		startPos.y = playerTransform.position.y;
		startPos.z = crystalFXTransform.position.z;
		// A starting angle of -π/2 gives cos 0 and sin -1, so the crystal starts 3.5 units
		// directly below the player.
		float tmp = -angleRot;
		tmpVec.x = startPos.x + Mathf.Cos(tmp) * ray;
		tmpVec.y = startPos.y + Mathf.Sin(tmp) * ray;
		tmpVec.z = startPos.z;
		crystalFXTransform.position = tmpVec;
	}
	
	public virtual void Update () {
		if (LoopHandler.gameInPause)
			return;

		float scale;
		float tmp;
		
		if (state == BORN) {
			
			// Scale rises by 1.5 per second from zero, reaching 1 after about 0.67 seconds.
			scale = Time.deltaTime * SCALE_SPEED;
			scaleVector.x = scaleVector.y = scaleVector.z = scale;
			crystalFXTransform.localScale = crystalFXTransform.localScale + scaleVector;
			
			angleRot += (Time.deltaTime * speed);
			crystalFXTransform.Rotate(0, 0, ROTATION_SPEED * Time.deltaTime);
			
			tmp = -angleRot;
			/*
				set start position to player position to new crystal that was
				created after player destroyed
			*/
			if (PlayerHandler.state != PlayerHandler.DEAD) {
				startPos.x = playerTransform.position.x;
				startPos.y = playerTransform.position.y;
				startPos.z = crystalFXTransform.position.z;
			}
			// During BORN the angle is tripled, so the crystal orbits three times as fast as in
			// the later states; angleRot itself grows by 7 radians per second.
			tmpVec.x = startPos.x + Mathf.Cos(tmp * 3) * ray;
			tmpVec.y = startPos.y + Mathf.Sin(tmp * 3) * ray;
			tmpVec.z = startPos.z;
			crystalFXTransform.position = tmpVec;
			
			if (crystalFXTransform.localScale.x >= MAX_SCALE) {
				// tmpVec is reused here for the clamped scale, after the position has already been
				// applied.
				tmpVec.x = tmpVec.y = tmpVec.z = MAX_SCALE;
				crystalFXTransform.localScale = tmpVec;
				state = LIVE;
			}
		} else if (state == LIVE) {
			
			// DEAD is set on the first LIVE frame after the accumulated time has passed 4 seconds.
			if (timerCrystal >= timerCrystalTTL)
				state = DEAD;
			else
				timerCrystal += Time.deltaTime;
			
			angleRot += (Time.deltaTime * speed);
			crystalFXTransform.Rotate(0, 0, ROTATION_SPEED * Time.deltaTime);
			
			tmp = -angleRot;
			if (PlayerHandler.state != PlayerHandler.DEAD) {
				startPos.x = playerTransform.position.x;
				startPos.y = playerTransform.position.y;
				startPos.z = crystalFXTransform.position.z;
			}
			tmpVec.x = startPos.x + Mathf.Cos(tmp) * ray;
			tmpVec.y = startPos.y + Mathf.Sin(tmp) * ray;
			tmpVec.z = startPos.z;
			crystalFXTransform.position = tmpVec;
	
		} else if (state == DEAD) {
			// Unity's overloaded null comparison reports destroyed components as null on later
			// frames, so the collider and rigidbody are removed only once.
			if (crystalCollider != null) {
				Destroy(crystalCollider);
				Destroy(crystalRigidBody);
			}
				
			// The trail lifetime shrinks by one second per second until it is no longer positive.
			if (trailRenderer.time > 0)
				trailRenderer.time = trailRenderer.time - Time.deltaTime;

			angleRot += (Time.deltaTime * speed);
			crystalFXTransform.Rotate(0, 0, ROTATION_SPEED * Time.deltaTime);
			
			tmp = -angleRot;
			if (PlayerHandler.state != PlayerHandler.DEAD) {
				startPos.x = playerTransform.position.x;
				startPos.y = playerTransform.position.y;
				startPos.z = crystalFXTransform.position.z;
			}
			tmpVec.x = startPos.x + Mathf.Cos(tmp) * ray;
			tmpVec.y = startPos.y + Mathf.Sin(tmp) * ray;
			tmpVec.z = startPos.z;
			crystalFXTransform.position = tmpVec;
			
			// From scale 1, shrinking at 1.5 per second destroys the crystal after about 0.67
			// seconds.
			scale = Time.deltaTime * SCALE_SPEED;
			scaleVector.x = scaleVector.y = scaleVector.z = scale;
			crystalFXTransform.localScale = crystalFXTransform.localScale - scaleVector;
			if (crystalFXTransform.localScale.x <= 0)
				Destroy(gameObject);
		}
	}
	
	public virtual void ClearCrystalFXHandler ()
	{
		state = DEAD;
	}
		
	public virtual void Main ()
	{
	}	
}
