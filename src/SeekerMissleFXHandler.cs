using UnityEngine;

[System.Serializable]
public class SeekerMissleFXHandler : MonoBehaviour {
	
	// ------------------------------------------------------------
	// Constants
	// ------------------------------------------------------------
	static float TRANSLATION_SPEED = 5f;
	static float MAX_TRANSLATION_SPEED = 20f;
	
	static float ROTATE_SPEED = 200f;
	static float MAX_ROTATE_SPEED = 500f;
	
	static float SCALE_SPEED = 400f;
	static float FADE_SPEED = 2;
	
	static float BORN_TIMER_TTL = 0.1f;
	
	// ------------------------------------------------------------
	// States
	// ------------------------------------------------------------
	[System.NonSerialized]
	public static int BORN;
	[System.NonSerialized]
	public static int LIVE = 1;
	[System.NonSerialized]
	public static int DEAD = 2;
	[System.NonSerialized]
	public static int DESTROYED = 3;
	

	// ------------------------------------------------------------
	// Variables
	// ------------------------------------------------------------
	int state = BORN;

	float scaleToReach;
	Color objectColor;
	
	float speed;
	float bornTimer;
	float durationTimer;
	float rotateSpeed;

	
	Transform objectTransform;
	Renderer objectRenderer;
	
	Transform seekerTransform;
	
	public SeekerHandler seekerScript;
	
	public TrailRenderer tr;
	public CircleCollider2D circleCollider;
	
	
	// ------------------------------------------------------------
	// Main() method for initializations
	// ------------------------------------------------------------
	public virtual void InitSeekerMissleFXHandler() {
		objectTransform = (Transform)gameObject.GetComponent(typeof(Transform));
		objectRenderer = (Renderer)gameObject.GetComponent(typeof(Renderer));
		
		seekerTransform = (Transform)seekerScript.gameObject.GetComponent(typeof(Transform));
		// The seeker trigger starts at scale 3 and grows at SeekerHandler.SCALE_SPEED per second
		// while searching.
		seekerTransform.localScale = new Vector3(3f, 3f, 3f);
		
		// The prefab's x scale is the target size; x starts at 0 and grows back to it in LIVE.
		scaleToReach = objectTransform.localScale.x;
		
		float newScale = 0;
		Vector3 startScale = objectTransform.localScale;
		startScale.x = newScale;
		objectTransform.localScale = startScale;
		objectColor = objectRenderer.material.color;
		
		speed = TRANSLATION_SPEED;
		rotateSpeed = ROTATE_SPEED;
		bornTimer = 0;
		
		if(LoopHandler.gameSoundsFXOn != 0){
			AudioManager.PlaySoundFX(AudioManager.WPN_MGUN);
		}
		
	}
	
	// ------------------------------------------------------------
	// Update() is called once per frame
	// ------------------------------------------------------------
	public virtual void Update() {
		// If game in pause we exit immediately
		if(LoopHandler.gameInPause == true) return;

		float deltaTime = Time.deltaTime;
		// Clamping the frame time to 1/16 s stops a long frame from pushing the missile far past a
		// target or overshooting the turn.
		if(deltaTime > 0.0625f) deltaTime = 0.0625f;

		//
		// se il player è morto disattivo le routine del missile teleguidato
		//
		if(PlayerHandler.state == PlayerHandler.DEAD){
			
			if(circleCollider != null) Destroy(circleCollider);
			state = DEAD;
		}
		
		
		//
		// init
		//
		if(state == BORN){
			
			state = LIVE;
			// The seeker only starts taking targets after the missile's first update.
			seekerScript.state = SeekerHandler.TARGET_SEARCH;
			
		}
		
		//
		// The real seeker missle rotation routine
		//
		else if(state == LIVE){
			
			// durata del missile
			durationTimer += deltaTime;
			
			// Total flight time is 5 s of clamped time before the fade starts.
			if(durationTimer >= 5.0f){
				state = DEAD;
			}
						
			//
			// Accelerazione
			//
			if(speed < MAX_TRANSLATION_SPEED){
				
				// Accelerates at 8 units/s² from 5 to the cap of 20, taking about 1.9 s.
				speed = speed + (deltaTime * 8);
				if(speed >= MAX_TRANSLATION_SPEED)
					speed = MAX_TRANSLATION_SPEED;
			}
						
			//
			// set fino al valore desiderato
			//
			if(objectTransform.localScale.x < scaleToReach){
				
				float newScale = objectTransform.localScale.x + (deltaTime * SCALE_SPEED);
				Vector3 grownScale = objectTransform.localScale;
				grownScale.x = newScale;
				objectTransform.localScale = grownScale;
				
				if(objectTransform.localScale.x >= scaleToReach){
					
					float tmpScale = scaleToReach;
					Vector3 reachedScale = objectTransform.localScale;
					reachedScale.x = tmpScale;
					objectTransform.localScale = reachedScale;
				}
			}


			//
			// il missile ha perso il bersaglio, devo cercare
			//
			if(seekerScript.state == SeekerHandler.TARGET_SEARCH){
				
				seekerTransform.localScale = seekerTransform.localScale + (deltaTime * Vector3.one * SeekerHandler.SCALE_SPEED);
				// The missile travels along its negative local up axis, which is its nose
				// direction here.
				objectTransform.position = objectTransform.position - (speed * deltaTime * objectTransform.up);
				
				
			//
			// il seeker ha trovato il target, è il momento di seguirlo
			//
			}else if(seekerScript.state == SeekerHandler.TARGET_FOUND){
				
				// se il bersaglio è stato abbattuto devo disattivare l'effetto...
				if(seekerScript.targetTransform == null){
					
					seekerScript.state = SeekerHandler.TARGET_SEARCH;
					// Searching again starts from a larger trigger (10) so a nearby new target is
					// caught quickly.
					seekerTransform.localScale = new Vector3(10f, 10f, 10f);
					
					// reset iniziali
					rotateSpeed = ROTATE_SPEED;
					
				//
				// il missile segue il bersaglio
				// 
				}else{
					
					Vector3 direction = (seekerScript.targetTransform.position - objectTransform.position).normalized;
					// Signed turn between the nose (-up) and the target direction; sign gives the
					// turn direction.
					float angle = -GameUtility.ComputeOrientedAngleSlow2(direction, -objectTransform.up);
					
					if(rotateSpeed < MAX_ROTATE_SPEED){
						
						// Turn rate builds from 200 to 500 degrees per second at 100 per second,
						// so the longer it chases the tighter it turns.
						rotateSpeed += (deltaTime * 100f);
						if(rotateSpeed > MAX_ROTATE_SPEED) rotateSpeed = MAX_ROTATE_SPEED;
						
					}
					
					float rotateSpeedTmp = rotateSpeed * deltaTime;

					// Turns by at most the frame's step, or exactly the remaining angle when
					// smaller, so the nose never overshoots the target.
					if(Mathf.Abs(angle) >= rotateSpeedTmp)
						objectTransform.Rotate(0, 0, Mathf.Sign(angle) * rotateSpeedTmp);
					else
						objectTransform.Rotate(0, 0, angle);
					
					objectTransform.position = objectTransform.position - (speed * deltaTime * objectTransform.up);
				}
			}
		
		//
		// Gestione voluta quando il missile termina la vita normalmente
		// (ovvero per timeout, senza colpire un bersaglio)
		//			
		}else if(state == DEAD){
			
			if(circleCollider != null) Destroy(circleCollider);

			// effetto di diminuzione della trasparenza
			objectColor.a = objectColor.a - (deltaTime * FADE_SPEED);
			objectRenderer.material.color = objectColor;
			
			// se necessario anche la riduzione del trailRender
			tr.time = tr.time - (deltaTime * 8);
			
			if(objectColor.a <= 0 && tr.time <= 0)
				Destroy(gameObject);


		//
		// Gestione del missile colpito durante il volo
		//			
		}else if(state == DESTROYED){
			
			if(circleCollider != null) Destroy(circleCollider);
			
			// effetto di diminuzione della trasparenza e delle dimensioni
			objectColor.a = objectColor.a - (deltaTime * FADE_SPEED);
			objectRenderer.material.color = objectColor;
			
			// se necessario anche la riduzione del trailRender
			tr.time = tr.time - (deltaTime * 8);
			
			if(objectColor.a <= 0 && tr.time <= 0)
				Destroy(gameObject);
		}
	}
	
	public virtual void ClearSeekerMissleFXHandler() {
		// A hit missile stays DESTROYED rather than being reset to DEAD.
		if(state != DESTROYED) state = DEAD;
	}
	
	public virtual void DestroyBullet() {
		state = DESTROYED;
	}
	
	/* it isn't possibile to have subclasses in UnityScript syntax */
	public virtual void Main() {

	}
}
