/*
 * Draws a comet trail behind the player, with a tint that follows PlayerHandler's static state.
 * Mega states ease it toward magenta, and hyper-light, center, spiral and exit states ease it
 * toward the init color. While the player is live, dead or aligning, it fades out and hides.
 * InitCometFX must run before Update, because it supplies the player transform that the trail is
 * placed from each frame.
 */
using UnityEngine;

[System.Serializable]
public class CometFXHandler : MonoBehaviour {
	
	public PlayerHandler ph;
	
	private Color color;
	private Color color2;
	private Color currentColor;
	private Renderer cometFXRenderer;
	private Transform cometFXTransform;
	private Transform playerTransform;
	
	void Awake() {
		cometFXTransform = (Transform) GetComponent(typeof(Transform));
	}
	
	public void LoadInGameAssets()
	{
		if (cometFXRenderer == null)
			cometFXRenderer = (Renderer) GetComponent(typeof(Renderer));
		cometFXRenderer.material.mainTexture = (Texture) Resources.Load("Textures/FX/cometFX_256");
	}
	
	public void UnloadInGameAssets() {
		cometFXRenderer.material.mainTexture = null;
	}

	public void InitCometFX(Transform pt) {
		if (cometFXRenderer == null)
			cometFXRenderer = (Renderer) GetComponent(typeof(Renderer));
		playerTransform = pt;
		color = new Color(0.25f,0.85f,1,1);
		color2 = Color.magenta;
		cometFXRenderer.enabled = false;
		cometFXRenderer.material.SetColor("_TintColor", color);
		currentColor = color;
		currentColor.a = 0;
	}
	
	void Update() {
		
		if(LoopHandler.gameInPause) return;
		
		if (PlayerHandler.subState == PlayerHandler.MEGA || PlayerHandler.state == PlayerHandler.PANIC_MEGA) {
			if (PlayerHandler.state != PlayerHandler.DEAD && !cometFXRenderer.enabled)
				cometFXRenderer.enabled = true;
			if (currentColor != color2)
				currentColor = Color.Lerp(currentColor, color2, Time.deltaTime*3);
		}
		else if (PlayerHandler.state == PlayerHandler.HYPER_LIGHT ||  
					   PlayerHandler.state == PlayerHandler.REACH_CENTER ||
					   PlayerHandler.state == PlayerHandler.START_SPIRAL ||
					   PlayerHandler.state == PlayerHandler.EXIT_SCENE) {
			if (!cometFXRenderer.enabled)
				cometFXRenderer.enabled = true;
			if (currentColor != color)
				currentColor = Color.Lerp(currentColor, color, Time.deltaTime*4);
		}
		
		if (PlayerHandler.state == PlayerHandler.LIVE ||
			PlayerHandler.state == PlayerHandler.DEAD ||
			PlayerHandler.state == PlayerHandler.ALIGN_PLAYER) {
			// Alpha falls by 5 per second. Once it drops below zero, the color resets to the base
			// tint at zero alpha and the renderer hides until the next activation.
			currentColor.a -= 5*Time.deltaTime;
			if (currentColor.a < 0) {
				currentColor = color;
				currentColor.a = 0;
				cometFXRenderer.enabled = false;
			}
		}
		
		if (cometFXRenderer.enabled)
			cometFXRenderer.material.SetColor("_TintColor", currentColor);
		// The trail sits 0.6 units behind the player along its negative up axis.
		cometFXTransform.position = playerTransform.position - playerTransform.up*0.6f;
	}
	
	public void ClearComet() {
		cometFXRenderer.enabled = false;
	}
}
