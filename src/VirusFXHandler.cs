/*
 * Runs a virus weapon blob made of a root that grows in and a first child that wobbles and spins.
 * InitVirusFXHandler caches both objects, zeroes the root scale, whitens both materials and keeps
 * their _TintColor values, which DEAD later fades. LIVE lasts two seconds and then turns into
 * DEAD. DestroyVirus turns a LIVE virus into DESTROYED, which shrinks it away, and spawns a fresh
 * virus at the hit enemy. Whenever the player is dead, every instance is forced into DEAD each
 * frame.
 */
using UnityEngine;

[System.Serializable]
public class VirusFXHandler : MonoBehaviour {
	
	// ------------------------------------------------------------
	// Constants
	// ------------------------------------------------------------
	
	static float ROTATE_SPEED = 200f;
	
	static float SCALE_SPEED = 15f;
	static float FADE_SPEED = 2f;
	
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
	Color childColor;
	
	float durationTimer;
	float rotateSpeed;
	
	float scaleCounter;
	
	Transform objectTransform;
	Renderer objectRenderer;
	
	Transform childTransform;
	Renderer childRenderer;
	
	public Transform weaponFXPrefab;
	public CircleCollider2D circleCollider;
	
	
	// ------------------------------------------------------------
	// Main() method for initializations
	// ------------------------------------------------------------
	public virtual void InitVirusFXHandler() {
		objectTransform = (Transform)gameObject.GetComponent(typeof(Transform));
		objectRenderer = (Renderer)gameObject.GetComponent(typeof(Renderer));
		
		childTransform = objectTransform.GetChild(0);
		childRenderer = (Renderer)childTransform.GetComponent(typeof(Renderer));
		
		scaleToReach = 10f;
		objectTransform.localScale = Vector3.zero;
		childTransform.localScale = Vector3.one;
		
		objectRenderer.material.color = Color.white;
		childRenderer.material.color = Color.white;
		
		objectColor = objectRenderer.material.GetColor("_TintColor");
		childColor = childRenderer.material.GetColor("_TintColor");
		
		rotateSpeed = ROTATE_SPEED;
		
		if(LoopHandler.gameSoundsFXOn != 0){
			AudioManager.PlaySoundFX(AudioManager.WPN_VIRUS);
		}
	}
	
	// ------------------------------------------------------------
	// Update() is called once per frame
	// ------------------------------------------------------------
	public virtual void Update() {
		// If game in pause we exit immediately
		if(LoopHandler.gameInPause == true) return;
		
		float deltaTime = Time.deltaTime;
		// Capping the step at 1/16 s keeps a long frame from making a large jump in scale, fade or
		// timer.
		if(deltaTime > 0.0625f) deltaTime = 0.0625f;
		
		//
		// se il player è morto disattivo le routine del virus
		//
		if(PlayerHandler.state == PlayerHandler.DEAD){
			
			if(circleCollider != null) Destroy(circleCollider);
			state = DEAD;
		}

		if(state == BORN){
			
			state = LIVE;
			
		}else if(state == LIVE){
			
			// durata del virus
			durationTimer += deltaTime;
			
			// This check comes before the growth below, so the frame that reaches two seconds
			// still grows and wobbles once.
			if(durationTimer >= 2.0f){
				state = DEAD;
			}

			float scale = objectTransform.localScale.x;
			// At 15 per second the root reaches 10 in about 0.67 s; the last step is clamped to
			// exactly scaleToReach.
			if(scale < scaleToReach){
				scale += SCALE_SPEED * deltaTime; 
				if(scale < scaleToReach){
					objectTransform.localScale = new Vector3(scale, scale, scale);
				}else{
					objectTransform.localScale = new Vector3(scaleToReach, scaleToReach, scaleToReach);
				}
			}
			
			Vector3 tmpScale = childTransform.localScale;
			// The x and y offsets have opposite signs, so the child stretches on one axis while
			// squeezing on the other; each frame adds up to 0.05 to the running scale.
			tmpScale.x += (Mathf.Sin(scaleCounter * 20) * 0.05f);
			tmpScale.y += (Mathf.Sin(scaleCounter * -20) * 0.05f);
			childTransform.localScale = tmpScale;
			childTransform.Rotate(0, 0, 100 * deltaTime);
			scaleCounter += deltaTime;

			
		//
		// Gestione voluta quando il virus termina la vita normalmente
		//			
		}else if(state == DEAD){
			
			if(circleCollider != null) Destroy(circleCollider);

			// effetto di diminuzione della trasparenza
			if(childColor.a > 0){
				childColor.a = childColor.a - (deltaTime * FADE_SPEED);
				childRenderer.material.SetColor("_TintColor", childColor);
			}else{
				objectColor.a = objectColor.a - (deltaTime * FADE_SPEED);
				objectRenderer.material.SetColor("_TintColor", objectColor);
			}
			
			if(objectColor.a <= 0 && childColor.a <= 0){
				Destroy(gameObject);
			}

		//
		// Gestione del virus distrutto durante il volo
		//			
		}else if(state == DESTROYED){
			
			if(circleCollider != null) Destroy(circleCollider);
			
			// effetto di diminuzione della trasparenza e delle dimensioni
			float scale = objectTransform.localScale.x;
			// Shrinking from the full scale of 10 at 15 per second takes about 0.67 s before the
			// object is destroyed.
			scale -= SCALE_SPEED * deltaTime;
			if(scale <= 0)
				Destroy(gameObject);
			else
				objectTransform.localScale = new Vector3(scale, scale, scale);
		}
	}
	
	public virtual void ClearVirusFXHandler() {
		if(state != DESTROYED) state = DEAD;
	}
	
	public virtual void DestroyVirus(Vector3 enemyPosition) {
		// Only a LIVE virus reacts, so hits during BORN, DEAD or DESTROYED spawn nothing.
		if(state == LIVE){
			state = DESTROYED;
			
			// The spawned copy shares this object's parent and is initialised at once, so it
			// starts at zero scale and grows at the enemy position; the prefab must carry a
			// VirusFXHandler.
			Transform weaponFX = (Transform)Object.Instantiate(weaponFXPrefab, enemyPosition, weaponFXPrefab.rotation);
			weaponFX.parent = objectTransform.parent;

			VirusFXHandler weaponFXScript = (VirusFXHandler)weaponFX.GetComponent(typeof(VirusFXHandler));
			weaponFXScript.InitVirusFXHandler();
		}
	}
	
	/* it isn't possibile to have subclasses in UnityScript syntax */
	public virtual void Main() {

	}
}
