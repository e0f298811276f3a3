using UnityEngine;

[System.Serializable]
public class LaserFXHandler : MonoBehaviour {

	// ------------------------------------------------------------
	// Constants
	// ------------------------------------------------------------
	[System.NonSerialized]
	public static float MAX_SPEED = 35f;
	[System.NonSerialized]
	public static float ALPHA_SPEED = 3f;
	[System.NonSerialized]
	public static float MAX_TTL = 0.15f;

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
	public int state = BORN; // instace var

	public Color color; // instance var

	Renderer laserFXRenderer; // instance var
	Transform laserFXTransform; // instance var

	// ------------------------------------------------------------
	// Main() method for initializations
	// ------------------------------------------------------------
	public virtual void InitLaserFXHandler() {
		state = BORN;

		laserFXRenderer = (Renderer)gameObject.GetComponent(typeof(Renderer));
		laserFXTransform = (Transform)gameObject.GetComponent(typeof(Transform));

		// uso un colore trasparente
		Color tmpColor = laserFXRenderer.material.color;
		tmpColor.a = 0;
		laserFXRenderer.material.color = tmpColor;
	}

	// ------------------------------------------------------------
	// Update() is called once per frame
	// ------------------------------------------------------------
	public virtual void Update() {
		// If game in pause we exit immediately
		if(LoopHandler.gameInPause == true) return;
		
		float alpha;
		Color tmpColor;

		if(state == BORN){
			// Disolvenza fino all'opaco
			if(laserFXRenderer.material.color.a < 1){
				alpha = laserFXRenderer.material.color.a + (Time.deltaTime * ALPHA_SPEED);
				tmpColor = laserFXRenderer.material.color;
				tmpColor.a = alpha;
				laserFXRenderer.material.color = tmpColor;
			}else{
				// se ho raggiunto il limite di trasparenza
				if(laserFXRenderer.material.color.a > 1){ 
					
					alpha = 1f; // lo reimposto a opaco
					tmpColor = laserFXRenderer.material.color;
					tmpColor.a = alpha;
					laserFXRenderer.material.color = tmpColor;
					
					state = LIVE; // e passo allo stato live
				}else state = LIVE;
			}
		}else if(state == LIVE){
			laserFXTransform.position = laserFXTransform.position + (Time.deltaTime * laserFXTransform.up * MAX_SPEED);
			
			// Uses the player's movement limits as the play-area bounds.
			if(
				laserFXTransform.position.x >= PlayerHandler.PLAYER_X_LIMIT ||
				laserFXTransform.position.x <= -PlayerHandler.PLAYER_X_LIMIT ||
				laserFXTransform.position.y >= PlayerHandler.PLAYER_Y_LIMIT ||
				laserFXTransform.position.y <= -PlayerHandler.PLAYER_Y_LIMIT
			){
				state = DEAD;
			}
		}else if(state == DEAD){
			laserFXTransform.position = laserFXTransform.position + (Time.deltaTime * laserFXTransform.up * MAX_SPEED);
			
			// Se non ho ancora raggiunto il limite di trasparenza
			if(laserFXRenderer.material.color.a > 0){
				alpha = laserFXRenderer.material.color.a - (Time.deltaTime * ALPHA_SPEED);
				tmpColor = laserFXRenderer.material.color;
				tmpColor.a = alpha;
				laserFXRenderer.material.color = tmpColor;
			}else Destroy(gameObject);
		}
	}

	public virtual void ClearLaserFXHandler() {
		state = DEAD;
	}

	/* it isn't possibile to have subclasses in UnityScript syntax */
	public virtual void Main() {

	}
}
