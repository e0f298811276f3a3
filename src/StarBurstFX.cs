/*
 * Shows a rotating star burst that starts at scale 8 and shrinks on the player, fading as it goes.
 * LoadInGameAssets sets the material texture, and InitStarBurstFX resets scale, rotation, alpha
 * and visibility and plays a sound. Update then follows the player until the scale reaches 0. At
 * that point it hides the renderer and disables this component rather than destroying the object.
 */
using UnityEngine;

[System.Serializable]
public class StarBurstFX : MonoBehaviour {

	static public float ROTATION_SPEED = 100.0f;
	static public float SCALE_SPEED = 15.0f;
	static public float START_SIZE = 8.0f;
	static public float START_ALPHA = 1.0f;
	static public float ALPHA_SPEED = 0.50f;
 
	private Transform starBurstTransform;
	private Renderer starBurstRenderer;
	private Transform playerTransform;
	[System.NonSerialized]
	public static System.Object state;
	private Vector3 tmpVec;

	public virtual void LoadInGameAssets ()
	{
		// The renderer is looked up lazily, so this can run before InitStarBurstFX.
		if (starBurstRenderer == null)
			starBurstRenderer = (Renderer)GetComponent(typeof(Renderer));
		starBurstRenderer.material.mainTexture = (Texture)Resources.Load("Textures/FX/starBurstFX_256");
	}
	
	public virtual void UnloadInGameAssets ()
	{
		starBurstRenderer.material.mainTexture = null;
	}	
	
	public virtual void InitStarBurstFX(bool full, Transform pt) {
		if (starBurstRenderer == null)
			starBurstRenderer = (Renderer)GetComponent(typeof(Renderer));
		starBurstTransform = (Transform)GetComponent(typeof(Transform));
		playerTransform = pt;
		// This fixed position lasts only until the first Update, which moves the burst to the
		// player.
		if (full)
			starBurstTransform.position = new Vector3(0, 0, 40.0f);
		starBurstTransform.localScale = new Vector3 (START_SIZE, START_SIZE, START_SIZE);
		starBurstTransform.localRotation = Quaternion.identity;
		float alpha = START_ALPHA;
		Color newColor = starBurstRenderer.material.color;
		newColor.a = alpha;
		starBurstRenderer.material.color = newColor;
		starBurstRenderer.enabled = true;
		
		tmpVec = Vector3.zero;
		
		if (LoopHandler.gameSoundsFXOn != 0)
			AudioManager.PlaySoundFX(AudioManager.PLAYER_APPEARING);

	}
	
	public virtual void Update ()
	{
		if (LoopHandler.gameInPause)
			return;

		float timer = Time.deltaTime;

		starBurstTransform.Rotate(0, 0, timer * ROTATION_SPEED);
		
		// At 15 per second the scale goes from 8 to 0 in about 0.53 seconds, and alpha, falling
		// 0.5 per second, is still about 0.73 by then.
		float scale = timer * SCALE_SPEED;
		tmpVec.x = tmpVec.y = tmpVec.z = scale;
		starBurstTransform.localScale = starBurstTransform.localScale - tmpVec;
		
		if (starBurstRenderer.material.color.a > 0) {
			float tmpAlpha = starBurstRenderer.material.color.a - (timer * ALPHA_SPEED);			
			Color newColor = starBurstRenderer.material.color;
			newColor.a = tmpAlpha;
			starBurstRenderer.material.color = newColor;
		} else if (starBurstRenderer.material.color.a < 0) {
			float tmpAlpha = 0;			
			Color newColor = starBurstRenderer.material.color;
			newColor.a = tmpAlpha;
			starBurstRenderer.material.color = newColor;
		}
		
		if (starBurstTransform.localScale.x <= 0) {
			starBurstTransform.localScale = Vector3.zero;
			starBurstRenderer.enabled = false;
			this.enabled = false;
		}
		
		// Offset 0.4 units against the player's up direction.
		starBurstTransform.position = playerTransform.position - (playerTransform.up * 0.4f);
	}

	public virtual void ClearStarBurstFX ()
	{
	}
		
	public virtual void Main ()
	{
	}
}
