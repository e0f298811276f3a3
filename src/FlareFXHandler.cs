/*
 * Animates a flare in one of two modes chosen by InitFlareFXHandler. A barrier flare spins slowly,
 * fades in to MAX_ALPHA_1 plus maxAlphaBonus and holds in LIVE until ClearFlareFXHandler sets
 * DEAD, then fades out and destroys itself. A non-barrier flare spins faster and keeps growing. It
 * fades in quickly and switches itself to DEAD at full alpha, so it fades away without any outside
 * call.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FlareFXHandler : MonoBehaviour {
	
	public int state;
	public Color color;
	public float maxAlphaBonus;
	private bool barrierFlare;
	private Renderer flareFXRenderer;
	private Transform flareFXTransform;
	private Vector3 scaleVector;
	
	[NonSerialized]
	public static float Z_POS = 40;
	[NonSerialized]
	public static float ROTATION_SPEED_1 = 15;
	[NonSerialized]
	public static float ROTATION_SPEED_2 = 60;
	[NonSerialized]
	public static float SCALE_SPEED = 5.0f;
	[NonSerialized]
	public static float ALPHA_SPEED = 5.0f;
	[NonSerialized]
	public static float MAX_ALPHA_1 = 0.6f;
	[NonSerialized]
	public static float MAX_ALPHA_2 = 1;
	[NonSerialized]
	public static int BORN;
	[NonSerialized]
	public static int LIVE = 1;
	[NonSerialized]
	public static int DEAD = 2;
	
	public void InitFlareFXHandler(bool isBarrier) {
		state = BORN;
		barrierFlare = isBarrier;
		flareFXRenderer = (Renderer) GetComponent(typeof(Renderer));
		flareFXTransform = (Transform) GetComponent(typeof(Transform)); 
		maxAlphaBonus = 0;
		color = flareFXRenderer.material.GetColor("_TintColor");
		color.a = 0;
		flareFXRenderer.material.SetColor("_TintColor", color);
		// Z is forced to Z_POS so that every flare sits at the same depth.
		flareFXTransform.position = new Vector3(flareFXTransform.position.x, flareFXTransform.position.y, Z_POS);
		scaleVector = Vector3.zero;
	}
	
	void Update () {
		
		if(LoopHandler.gameInPause) return;
		
		if (barrierFlare) {
			if (state == BORN) {
				Fade(true);
				flareFXTransform.Rotate(0,0,Time.deltaTime*ROTATION_SPEED_1);
			}
			else if (state == LIVE) {
				flareFXTransform.Rotate(0,0,Time.deltaTime*ROTATION_SPEED_1);
			}
			else if (state == DEAD) {
				flareFXTransform.Rotate(0,0,Time.deltaTime*ROTATION_SPEED_1);
				if (Fade(false)) Destroy(gameObject);
			}
		}
		else {
			flareFXTransform.Rotate(0,0,Time.deltaTime*ROTATION_SPEED_2);
			float aux = Time.deltaTime*SCALE_SPEED;
			// Only x and y grow, by SCALE_SPEED per second, and this continues through the
			// fade-out.
			scaleVector.x = scaleVector.y = aux;
			flareFXTransform.localScale = flareFXTransform.localScale + scaleVector;
			if (state == BORN) Fade2(true);
			else if (state == DEAD && Fade2(false)) Destroy(gameObject);
		}
	}
	
	public void ClearFlareFXHandler() {
		state = DEAD;
	}
	
	private bool Fade(bool fadeIn) {
		if (fadeIn) {
			color.a += Time.deltaTime;
			// maxAlphaBonus is public and reset to 0 at init, so other code can raise the hold
			// alpha; for example, a bonus of 0.2 holds at 0.8.
			if (color.a >= MAX_ALPHA_1 + maxAlphaBonus) {
				color.a = MAX_ALPHA_1 + maxAlphaBonus;
				state = LIVE;
			}
			flareFXRenderer.material.SetColor("_TintColor", color);
		}
		else {
			color.a -= Time.deltaTime;
			// This returns true once alpha reaches zero; the material keeps the last positive
			// alpha it was given.
			if (color.a <= 0) return true;
			else flareFXRenderer.material.SetColor("_TintColor", color);
		}
		return false;
	}
	
	private bool Fade2(bool fadeIn) {
		if (fadeIn) {
			// Fade-in from zero takes 1/ALPHA_SPEED = 0.2 s, and the fade-out that follows takes
			// about 1 s at one unit per second.
			color.a += Time.deltaTime*ALPHA_SPEED;
			if (color.a >= MAX_ALPHA_2) {
				color.a = MAX_ALPHA_2;
				state = DEAD;
			}
			flareFXRenderer.material.SetColor("_TintColor", color);
		}
		else {
			color.a -= Time.deltaTime;
			if (color.a <= 0) return true;
			else flareFXRenderer.material.SetColor("_TintColor", color);
		}
		return false;
	}
}
