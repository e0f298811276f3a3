/*
 * Plays the shield explosion. InitShieldExplosionFX resets the tint and timers and starts the
 * paired ring. While BORN, Update spins the sprite, grows it to MAX_SCALE and fades it in. It
 * moves to DEAD only after alpha, scale and the MAX_TIME timer have all reached their limits. DEAD
 * spins the sprite the other way, shrinks it and fades it out, then destroys this object and its
 * transform's parent. ClearShieldExplosionFX forces both this and the ring to DEAD.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ShieldExplosionFX : MonoBehaviour {

	[NonSerialized]
	public static float ROTATION_SPEED = 220;
	[NonSerialized]
	public static float SCALE_SPEED_1 = 10;
	[NonSerialized]
	public static float SCALE_SPEED_2 = 5;
	[NonSerialized]
	public static float MAX_SCALE = 2.5f;
	[NonSerialized]
	public static float ALPHA_SPEED = 2.0f;
	[NonSerialized]
	public static float MAX_TIME = 1.5f;
	[NonSerialized]
	public static float MAX_ALPHA = 1.0f;
	[NonSerialized]
	public static float HALF_MAX_ALPHA = MAX_ALPHA/2;
	[NonSerialized]
	public static int BORN;
	[NonSerialized]
	public static int DEAD = 2;
	
	public int state;
	public Color color;
	/// <summary>
	/// The ring must be assigned before InitShieldExplosionFX runs, since that method calls it
	/// directly.
	/// </summary>
	public ShieldExplosionFXRing serFXH;
	
	private Renderer seFXRenderer;
	private Transform seFXTransform;
	private Vector3 scaleVector;
	private float timerBomb;
	private float timerBombTTL;
	
	public void InitShieldExplosionFX() {
		state = BORN;
		seFXRenderer = (Renderer) GetComponent(typeof(Renderer));
		seFXTransform = (Transform) GetComponent(typeof(Transform));
		color = seFXRenderer.material.GetColor("_TintColor");
		color.a = 0;
		seFXRenderer.material.SetColor("_TintColor", color);
		scaleVector = Vector3.zero;
		timerBomb = 0;
		timerBombTTL = MAX_TIME;
		serFXH.InitShieldExplosionFXRing();
	}
	
	void Update () {
		
		if(LoopHandler.gameInPause) return;
		
		float aux;
		if (state == BORN) {
			seFXTransform.Rotate(0,0,Time.deltaTime*ROTATION_SPEED);
			if (seFXTransform.localScale.x < MAX_SCALE) {
				aux = Time.deltaTime*SCALE_SPEED_1;
				scaleVector.x = scaleVector.y = aux;
				seFXTransform.localScale = seFXTransform.localScale + scaleVector;
			}
			else if (seFXTransform.localScale.x > MAX_SCALE) {
				// If growth overshoots MAX_SCALE, x and y are pinned to it on the next frame.
				scaleVector.x = scaleVector.y = MAX_SCALE;
				seFXTransform.localScale = scaleVector;
			}
			Fade(true);
		}
		else if (state == DEAD) {
			seFXTransform.Rotate(0,0,-Time.deltaTime*ROTATION_SPEED);
			if (seFXTransform.localScale.x > 0) {
				aux = Time.deltaTime*SCALE_SPEED_2;
				scaleVector.x = scaleVector.y = aux;
				seFXTransform.localScale = seFXTransform.localScale - scaleVector;
			}
			else if (seFXTransform.localScale.x < 0) {
				scaleVector.x = scaleVector.y = 0;
				seFXTransform.localScale = scaleVector;
			}
			if (Fade(false)) {
				Destroy(gameObject);
				Destroy(seFXTransform.parent.gameObject);
			}
		}
	}
	
	public void ClearShieldExplosionFX() {
		state = DEAD;
		serFXH.state = DEAD;
	}
	
	private bool Fade(bool fadeIn) {
		if (fadeIn) {
			bool allowDie = false;
			timerBomb += Time.deltaTime;
			if (timerBomb >= timerBombTTL)
				allowDie = true;
			color.a += Time.deltaTime*ALPHA_SPEED;
			// Growing from zero at 10 per second reaches 2.5 in 0.25 s, and alpha reaches 1 in 0.5
			// s, so MAX_TIME decides when DEAD begins: after about 1.5 s.
			if (color.a >= MAX_ALPHA && (seFXTransform.localScale.x >= MAX_SCALE) && allowDie) {
				color.a = MAX_ALPHA;
				state = DEAD;
			}
			else if (color.a > MAX_ALPHA)
				color.a = MAX_ALPHA;
			seFXRenderer.material.SetColor("_TintColor", color);
		}
		else {
			color.a -= Time.deltaTime;
			if (color.a <= 0) return true;
			else seFXRenderer.material.SetColor("_TintColor", color);
		}
		return false;
	}
}
