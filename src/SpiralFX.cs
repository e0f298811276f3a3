/*
 * Shows an expanding, spinning tinted ring that fades out and destroys itself. InitSpiralFX must
 * set up the cached components, the starting scale and the colour before Update runs.
 */
using UnityEngine;

[System.Serializable]
public class SpiralFX : MonoBehaviour {

	static public float ROTATION_SPEED = 200.0f;
	static public float SCALE_SPEED = 40.0f;
	static public float ALPHA_SPEED = 1.50f;

	private Color color;
	private Transform spiralFXTransform;
	private Renderer spiralFXRenderer;
	private Vector3 tmpVec;

	public virtual void InitSpiralFX(bool hyperColor)
	{
		spiralFXTransform = (Transform)GetComponent(typeof(Transform));
		spiralFXRenderer = (Renderer)GetComponent(typeof(Renderer));

		tmpVec = Vector3.zero;
		spiralFXTransform.localScale = tmpVec;

		// hyperColor picks a pale blue tint, otherwise magenta; both start at alpha 1.
		if (hyperColor)
			color = new Color(0.5f, 0.5f, 1.0f, 1.0f);
		else
			color = Color.magenta;
		spiralFXRenderer.material.SetColor("_TintColor", color);
		
		if (LoopHandler.gameSoundsFXOn != 0)
			AudioManager.PlaySoundFX(AudioManager.PLAYER_HYPERLIGHT);
	}
	
	public virtual void Update () {
		if (LoopHandler.gameInPause)
			return;
		
		float timer = Time.deltaTime;
		
		spiralFXTransform.Rotate(0, 0, timer * ROTATION_SPEED);
		
		float scale = timer * SCALE_SPEED;
		tmpVec.x = tmpVec.y = tmpVec.z = scale;
		spiralFXTransform.localScale = spiralFXTransform.localScale + tmpVec;
		
		// With alpha falling by 1.5 per second from 1, the spiral lasts about 0.67 seconds and
		// grows to roughly 27 units of scale at 40 per second.
		color.a -= timer * ALPHA_SPEED;
		spiralFXRenderer.material.SetColor("_TintColor", color);
		if (color.a <= 0)
			Destroy(gameObject);
	}

	public virtual void ClearSpiralFX ()
	{
	}
		
	public virtual void Main ()
	{
	}
}
