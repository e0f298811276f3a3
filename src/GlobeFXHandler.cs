/*
 * Drives a one-shot orbiting effect through three integer states. BORN grows the object from zero
 * scale, LIVE spins it along a widening spiral around the point where it started, and DEAD drops
 * its physics, shortens its trail, keeps spiralling and shrinks it until it destroys its own
 * GameObject. InitGlobeFXHandler must run before the first unpaused Update, since it caches the
 * components and the centre that Update uses. ClearGlobeFXHandler jumps straight to DEAD from any
 * state.
 */
using UnityEngine;

[System.Serializable]
public class GlobeFXHandler : MonoBehaviour {

	// ------------------------------------------------------------
	// Constants
	// ------------------------------------------------------------
	[System.NonSerialized]
	public static float SPEED = 25f;
	[System.NonSerialized]
	public static float ROTATION_SPEED = 170f;
	
	[System.NonSerialized]
	public static float SCALE_SPEED = 1.5f;
	/// <summary>
	/// Growth rate of the orbit radius per second while it is below RAY_FIRST_SIZE;
	/// RAY_SIZE_FACTOR_END applies above it and throughout DEAD.
	/// </summary>
	[System.NonSerialized]
	public static float RAY_SIZE_FACTOR_START = 5f;
	[System.NonSerialized]
	public static float RAY_SIZE_FACTOR_END = 2.5f;

	[System.NonSerialized]
	public static float RAY_FIRST_SIZE = 3f;
	[System.NonSerialized]
	public static float MAX_SCALE = 1.5f;
	[System.NonSerialized]
	public static float MAX_DURATION = 3f;
	
	// ------------------------------------------------------------
	// States
	// ------------------------------------------------------------
	[System.NonSerialized]
	public static int BORN;
	[System.NonSerialized]
	public static int LIVE = 1;
	[System.NonSerialized]
	public static int DEAD = 2;

	// ------------------------------------------------------------
	// Variables
	// ------------------------------------------------------------
	public int state = BORN; // instance var
	
	float speed; // instance var
	
	float ray; // instance var
	
	Renderer globeFXRenderer; // instance var
	Transform globeFXTransform; // instance var
	
	Rigidbody2D globeRigidBody; // instance var
	CircleCollider2D globeCollider; // instance var
	
	TrailRenderer trailRenderer; // instance var
	
	Vector3 scaleVector; // instance var
	Vector3 tmpVec; // instance var
	Vector3 startPos; // instance var
	
	/// <summary>
	/// Orbit angle in radians; positions use its negation, so a growing angleRot turns the object
	/// clockwise.
	/// </summary>
	float angleRot; // instance var
	
	float timerGlobe; // instance var
	
	float timerGlobeTTL; // instance var

	// ------------------------------------------------------------
	// Main() method for initializations
	// ------------------------------------------------------------
	public virtual void InitGlobeFXHandler() {
		state = BORN;
		ray = 1f;
		speed = SPEED;
		tmpVec = Vector3.zero;
		startPos = Vector3.zero;
		angleRot = Mathf.PI / 2;
		scaleVector = Vector3.zero;
		timerGlobe = 0;
		timerGlobeTTL = MAX_DURATION;

		globeFXRenderer = (Renderer)gameObject.GetComponent(typeof(Renderer));
		globeFXTransform = (Transform)gameObject.GetComponent(typeof(Transform));
		globeCollider = (CircleCollider2D)gameObject.GetComponent(typeof(CircleCollider2D));
		globeRigidBody = (Rigidbody2D)gameObject.GetComponent(typeof(Rigidbody2D));
		trailRenderer = (TrailRenderer)gameObject.GetComponent(typeof(TrailRenderer));

		// Scale starts at zero, so BORN takes MAX_SCALE / SCALE_SPEED = 1.5 / 1.5 = 1 second to
		// grow in.
		globeFXTransform.localScale = scaleVector;

		// With angleRot = PI/2 and ray = 1, the object moves to startPos + (0, -1, 0), one unit
		// below the centre.
		float angle = -angleRot;
		startPos.x = globeFXTransform.position.x;
		startPos.y = globeFXTransform.position.y;
		startPos.z = globeFXTransform.position.z;
		tmpVec.x = startPos.x + (Mathf.Cos(angle) * ray);
		tmpVec.y = startPos.y + (Mathf.Sin(angle) * ray);
		tmpVec.z = startPos.z;
		
		globeFXTransform.position = tmpVec;
	}
	
	// ------------------------------------------------------------
	// Update() is called once per frame
	// ------------------------------------------------------------
	public virtual void Update() {
		// If game in pause we exit immediately
		if(LoopHandler.gameInPause == true) return;
		
		float scaleVectorCommon;
		float angle;

		if(state == BORN){
			scaleVectorCommon = Time.deltaTime * SCALE_SPEED;
			scaleVector.x = scaleVector.y = scaleVector.z = scaleVectorCommon;
			globeFXTransform.localScale += scaleVector;
			
			// Only x is tested since all axes grow together; any overshoot past MAX_SCALE in the
			// last frame is kept.
			if(globeFXTransform.localScale.x >= MAX_SCALE) state = LIVE;
		}
		else if(state == LIVE){
			if(timerGlobe >= timerGlobeTTL){
				state = DEAD;
			}else{
				timerGlobe += Time.deltaTime;
			}
			
			globeFXTransform.Rotate(0, 0, Time.deltaTime * ROTATION_SPEED);
			
			// The radius goes from 1 to 3 in 0.4 s at 5 per second, then widens at 2.5 per second;
			// after a full 3 s of LIVE it is about 9.5.
			if(ray < RAY_FIRST_SIZE){
				// primo tratto raggio di rotazione
				ray += (Time.deltaTime * RAY_SIZE_FACTOR_START);
			}else{
				// secondo tratto raggio
				ray += (Time.deltaTime * RAY_SIZE_FACTOR_END);
			}
			// Dividing by ray keeps the speed along the circle near speed units per second: at ray
			// 1 the angle gains 25 rad/s, at ray 5 only 5 rad/s.
			angleRot += Time.deltaTime * speed / ray;
			
			angle = -angleRot;
			tmpVec.x = startPos.x + (Mathf.Cos(angle) * ray);
			tmpVec.y = startPos.y + (Mathf.Sin(angle) * ray);
			tmpVec.z = startPos.z;
			
			globeFXTransform.position = tmpVec;
		}else if(state == DEAD){
			// Unity reports a destroyed component as null, so after the first DEAD frame this
			// check skips the Destroy calls.
			if(globeCollider != null){
				Destroy(globeCollider);
				Destroy(globeRigidBody);
			}
			
			if(trailRenderer.time > 0){
				trailRenderer.time -= Time.deltaTime;
			}
			
			globeFXTransform.Rotate(0, 0, Time.deltaTime * ROTATION_SPEED);
			
			ray += (Time.deltaTime * RAY_SIZE_FACTOR_END);
			
			angleRot += Time.deltaTime * speed / ray;
			
			angle = -angleRot;
			tmpVec.x = startPos.x + (Mathf.Cos(angle) * ray);
			tmpVec.y = startPos.y + (Mathf.Sin(angle) * ray);
			tmpVec.z = startPos.z;
			
			globeFXTransform.position = tmpVec;
			
			scaleVectorCommon = Time.deltaTime * SCALE_SPEED;
			scaleVector.x = scaleVector.y = scaleVector.z = scaleVectorCommon;
			globeFXTransform.localScale -= scaleVector;
			
			// From MAX_SCALE the shrink takes about one second, after which the whole GameObject
			// is removed.
			if(globeFXTransform.localScale.x <= 0) Destroy(gameObject);
		}
	}
	
	public virtual void ClearGlobeFXHandler() {
		state = DEAD;
	}
	
	/* it isn't possibile to have subclasses in UnityScript syntax */
	public virtual void Main() {

	}
}
