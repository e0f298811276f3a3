/*
 * Moves a single machine-gun bullet and retires it with a fade. InitMachineGunFXHandler caches the
 * renderer, transform and collider, plays the firing sound when sound effects are on, and sets
 * LIVE; until it is called the default BORN state matches no branch, so Update does nothing. LIVE
 * flies along the local up axis until the play-area bounds from PlayerHandler are crossed, DEAD
 * keeps flying while fading out, and DESTROYED, set by DestroyBullet, stops in place and fades
 * faster.
 */
using UnityEngine;

[System.Serializable]
public class MachineGunFXHandler : MonoBehaviour {

	// ------------------------------------------------------------
	// Constants
	// ------------------------------------------------------------
	[System.NonSerialized]
	public static float MAX_SPEED = 35f;
	[System.NonSerialized]
	public static float ALPHA_SPEED = 4f;
	/// <summary>
	/// Fade rate for DESTROYED: from alpha 1 the bullet vanishes in about 1/6 s, against 0.25 s at
	/// ALPHA_SPEED.
	/// </summary>
	[System.NonSerialized]
	public static float ALPHA_SPEED2 = 6f;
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
	[System.NonSerialized]
	public static int DESTROYED = 3;

	// ------------------------------------------------------------
	// Variables
	// ------------------------------------------------------------
	public int state = BORN; // instace var

	Renderer mgFXRenderer; // instance var
	Transform mgFXTransform; // instance var
	CircleCollider2D mgCollider; // instance var

	// ------------------------------------------------------------
	// Main() method for initializations
	// ------------------------------------------------------------
	public virtual void InitMachineGunFXHandler() {
		state = LIVE;
			
		mgFXRenderer = (Renderer)gameObject.GetComponent(typeof(Renderer));
		mgFXTransform = (Transform)gameObject.GetComponent(typeof(Transform));
		mgCollider = (CircleCollider2D)gameObject.GetComponent(typeof(CircleCollider2D));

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

		float alpha;
		Color tmpColor;

		if(state == LIVE){
			mgFXTransform.position = mgFXTransform.position + (Time.deltaTime * mgFXTransform.up * MAX_SPEED);

			// The bounds are symmetric around the origin on both axes.
			if(
				mgFXTransform.position.x >= PlayerHandler.PLAYER_X_LIMIT ||
				mgFXTransform.position.x <= -PlayerHandler.PLAYER_X_LIMIT ||
				mgFXTransform.position.y >= PlayerHandler.PLAYER_Y_LIMIT ||
				mgFXTransform.position.y <= -PlayerHandler.PLAYER_Y_LIMIT
			){
				state = DEAD;
			}
		}else if(state == DEAD){
			// Removing the collider means a fading bullet no longer takes part in 2D collisions.
			if(mgCollider != null) Destroy(mgCollider);

			mgFXTransform.position = mgFXTransform.position + (Time.deltaTime * mgFXTransform.up * MAX_SPEED);

			// Se non ho ancora raggiunto il limite di trasparenza
			if(mgFXRenderer.material.color.a > 0){
				// The color is read, changed in a copy and written back because Color is a struct;
				// the object is destroyed on the first frame that alpha is already at or below
				// zero.
				alpha = mgFXRenderer.material.color.a - (Time.deltaTime * ALPHA_SPEED);
				tmpColor = mgFXRenderer.material.color;
				tmpColor.a = alpha;
				mgFXRenderer.material.color = tmpColor;
			}else Destroy(gameObject);
		}else if(state == DESTROYED){
			if(mgCollider != null) Destroy(mgCollider);

			if(mgFXRenderer.material.color.a > 0){
				alpha = mgFXRenderer.material.color.a - (Time.deltaTime * ALPHA_SPEED2);
				tmpColor = mgFXRenderer.material.color;
				tmpColor.a = alpha;
				mgFXRenderer.material.color = tmpColor;
			}else Destroy(gameObject);
		}
	}
	
	public virtual void ClearMachineGunFXHandler() {
		// DESTROYED takes priority, so a hit bullet keeps its faster in-place fade instead of
		// drifting on as DEAD.
		if(state != DESTROYED) state = DEAD;
	}
	
	public virtual void DestroyBullet() {
		state = DESTROYED;
	}
	
	/* it isn't possibile to have subclasses in UnityScript syntax */
	public virtual void Main() {

	}
}
