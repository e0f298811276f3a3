/*
 * Drives the ring that goes with the shield explosion. After InitShieldExplosionFXRing, BORN grows
 * x and y at SCALE_SPEED until they pass MAX_SCALE. LIVE then toggles material alpha between 0 and
 * 1 about every MAX_FREQUENCY seconds for MAX_DURATION. DEAD zeroes alpha and destroys the object.
 * ShieldExplosionFX can also set state to DEAD directly.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ShieldExplosionFXRing : MonoBehaviour {

	[NonSerialized]
	public static float MAX_FREQUENCY = 0.05f;
	[NonSerialized]
	public static float MAX_DURATION = 1.2f;
	[NonSerialized]
	public static float SCALE_SPEED = 10;
	[NonSerialized]
	public static float MAX_SCALE = 2.5f;
	[NonSerialized]
	public static int BORN;
	[NonSerialized]
	public static int LIVE = 1;
	[NonSerialized]
	public static int DEAD = 2;
	
	public int state;
	private float timerDuration;
	private float timerDurationTTL;
	private bool blink;
	private Vector3 scaleVector;
	private float timerBlink;
	private float timerBlinkTTL;
	
	private Renderer serFXRenderer;
	private Transform serFXTransform;
	
	public void InitShieldExplosionFXRing() {
		state = BORN;
		serFXRenderer = (Renderer) GetComponent(typeof(Renderer));
		serFXTransform = (Transform) GetComponent(typeof(Transform));
		blink = false;
		scaleVector = Vector3.zero;
		timerBlink = 0;
		timerDuration = 0;
		timerBlinkTTL = MAX_FREQUENCY;
		timerDurationTTL = MAX_DURATION;
	}
	
	void Update () {
		
		if(LoopHandler.gameInPause) return;
		
		float aux;
		if (state == BORN) {
			if (serFXTransform.localScale.x < MAX_SCALE) {
				aux = Time.deltaTime*SCALE_SPEED;
				scaleVector.x = scaleVector.y = aux;
				serFXTransform.localScale = serFXTransform.localScale + scaleVector;
			}
			else if (serFXTransform.localScale.x > MAX_SCALE) {
				scaleVector.x = scaleVector.y = MAX_SCALE;
				serFXTransform.localScale = scaleVector;
				state = LIVE;
			}
		}
		else if (state == LIVE) {
			timerDuration += Time.deltaTime;
			if (timerDuration >= timerDurationTTL)
				state = DEAD;
			else Blink(true);
		}
		else if (state == DEAD) {
			if (Blink(false))
				Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// This returns true only in fade-out mode, and only once alpha is already zero, so DEAD takes
	/// at least two frames: one to clear alpha and one to report that it is done.
	/// </summary>
	private bool Blink(bool fadeIn) {
		if (fadeIn) {
			if(timerBlink < timerBlinkTTL)  
				timerBlink += Time.deltaTime;
			else {
				if (blink) {
					Color colorAux2 = serFXRenderer.material.color;
					float aux2 = 0;
					colorAux2.a = aux2;
					serFXRenderer.material.color = colorAux2;
					blink = false;
				}
				else {
					Color colorAux = serFXRenderer.material.color;
					float aux = 1.0f;
					colorAux.a = aux;
					serFXRenderer.material.color = colorAux;
					blink = true;
				}
				// Subtracting the period instead of zeroing keeps any leftover time; over 1.2 s
				// this gives at most about 24 toggles.
				timerBlink -= timerBlinkTTL;
			}
		}
		else {
			if(serFXRenderer.material.color.a != 0) {
				Color colorAux2 = serFXRenderer.material.color;
				float aux2 = 0;
				colorAux2.a = aux2;
				serFXRenderer.material.color = colorAux2;
			}
			else return true;
		}
		return false;
	}
}
