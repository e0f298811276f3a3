/*
 * Plays a ring that grows from zero to scale 3 and shrinks back while spinning and following the
 * player, then hides its renderer and disables this component. LoadInGameAssets assigns the
 * texture, and InitStarRingFX resets state, scale and rotation. Both look the renderer up lazily.
 */
using UnityEngine;

[System.Serializable]
public class StarRingFX : MonoBehaviour {
	
	[System.NonSerialized]
	public static int GROW = 0;
	[System.NonSerialized]
	public static int DECREASE = 1;

	[System.NonSerialized]
	public static float ROTATION_SPEED = 120.0f;
	[System.NonSerialized]
	public static float SCALE_SPEED = 8.0f;
	[System.NonSerialized]
	public static float MAX_SCALE = 3.0f;
	[System.NonSerialized]
	public static float START_SIZE = 0.0f;

	private Renderer starRingRenderer;
	private Transform starRingTransform;
	private Transform playerTransform;
	
	/// <summary>
	/// Holds a boxed GROW or DECREASE value. Update compares it with Object.Equals, which matches
	/// boxed ints by value.
	/// </summary>
	private System.Object state;
	private Vector3 tmpVec;

	public virtual void LoadInGameAssets ()
	{
		if (starRingRenderer == null)
			starRingRenderer = (Renderer)GetComponent(typeof(Renderer));
		starRingRenderer.material.mainTexture = (Texture)Resources.Load("Textures/FX/starRingFX_256");
	}
	
	public virtual void UnloadInGameAssets ()
	{
		starRingRenderer.material.mainTexture = null;
	}	
		
	public virtual void InitStarRingFX(bool full, Transform pt) {
		state = GROW;
		starRingTransform = (Transform)GetComponent(typeof(Transform));
		if (starRingRenderer == null)
			starRingRenderer = (Renderer)GetComponent(typeof(Renderer));
		playerTransform = pt;
		starRingRenderer.enabled = true;
		
		if (full)
			starRingTransform.position = new Vector3(0, 0, 40.0f);
		starRingTransform.localScale = new Vector3 (START_SIZE, START_SIZE, START_SIZE);
		starRingTransform.localRotation = Quaternion.identity;
		
		tmpVec = Vector3.zero;
	}
	
	public virtual void Update ()
	{
		if (LoopHandler.gameInPause)
			return;

		float timer = Time.deltaTime;

		starRingTransform.Rotate(0, 0, timer * -ROTATION_SPEED);
		
		// At 8 per second each phase takes about 0.375 seconds: 0 to 3, then 3 back to 0.
		float scale = timer * SCALE_SPEED;
		
		if (System.Object.Equals(state, GROW)) {
			tmpVec.x = tmpVec.y = tmpVec.z = scale;
			starRingTransform.localScale = starRingTransform.localScale + tmpVec;
			// The scale is snapped to exactly 3 before the switch, so DECREASE always starts from
			// 3.
			if (starRingTransform.localScale.x >= MAX_SCALE) {
				starRingTransform.localScale = new Vector3(MAX_SCALE, MAX_SCALE, MAX_SCALE);
				state = DECREASE;
			}
		} else if (System.Object.Equals(state, DECREASE)) {
			tmpVec.x = tmpVec.y = tmpVec.z = scale;
			starRingTransform.localScale = starRingTransform.localScale - tmpVec;
			if (starRingTransform.localScale.x <= 0) {
				starRingRenderer.enabled = false;
				this.enabled = false;
			}
		}
		
		// This runs every unpaused frame, so the (0, 0, 40) position set in InitStarRingFX is
		// replaced on the first Update with a point 0.4 units against the player's up direction.
		starRingTransform.position = playerTransform.position - (playerTransform.up * 0.4f);
	}

	public virtual void ClearStarRingFX ()
	{
	}
		
	public virtual void Main ()
	{
	}
}
