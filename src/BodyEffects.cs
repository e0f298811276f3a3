/*
 * Animates one body segment in a chain, either spinning it about its Y axis or pulsing its uniform
 * scale between minScale and maxScale. Init must run before Update, since it caches the transform
 * and sets the start state: the first body starts ready and every other body waits. A waiting body
 * counts time only while its previousBE is ready, so the effect ripples down the chain with
 * effectWaitTime between links.
 */
using UnityEngine;

public class BodyEffects : MonoBehaviour{

	public static int EFFECT_NONE;
	public static int EFFECT_WAIT = 1;
	public static int EFFECT_READY = 2;
	
	public static int EFFECT_ROTATION = 1;
	/// <summary>
	/// Left at the default 0, the same value as EFFECT_NONE.
	/// </summary>
	public static int EFFECT_SCALE;
	
	public static int MID_BODY = 1;
	/// <summary>
	/// Default 0, so a bodyType left unset counts as the first body.
	/// </summary>
	public static int FIRST_BODY;
	
	public int bodyType;
	public float effectWaitTime;
	public float rotationSpeed;
	public float scaleSpeed;
	public float maxScale;
	public float minScale;

	private int effectType;
	private int effectState;
	private float startEffectTimer;
	
	private Transform goTransform;
	public BodyEffects previousBE;
	
	private Vector3 scaleVector;
	private bool scaleUp;

	public virtual void  Init (int et){
		effectType = et;
		if (bodyType == FIRST_BODY)
			effectState = EFFECT_READY;
		else
			effectState = EFFECT_WAIT;
		
		goTransform = (Transform) GetComponent(typeof(Transform));
		
		startEffectTimer = 0;
		
		scaleVector = new Vector3(1, 1, 1);
		scaleUp = true;
	}

	public virtual void  Update (){
		if (LoopHandler.gameInPause)
			return;
		if (effectState == EFFECT_READY) {
			if (effectType == EFFECT_ROTATION)
				goTransform.Rotate(0, rotationSpeed * Time.deltaTime, 0);
			else if (effectType == EFFECT_SCALE) {
				float newScale = default(float);
				if (scaleUp) {
					// Step per frame: scaleSpeed 0.5 at 0.02 s adds 0.01 to each axis. Overshoot
					// past the limit is snapped back to it and the direction flips.
					newScale = scaleSpeed * Time.deltaTime;
					scaleVector.x = scaleVector.y = scaleVector.z=newScale;	
					goTransform.localScale = goTransform.localScale + scaleVector;
					// Only x is checked; x, y and z are clamped to the limit.
					if (goTransform.localScale.x >= maxScale) {
						float limitScale = maxScale;
						Vector3 scaleY = goTransform.localScale;
						float newY = limitScale;
						scaleY.y = newY;
						scaleY.z = newY;
						goTransform.localScale = scaleY;
						
						float limitScaleX = limitScale;
						Vector3 scaleX = goTransform.localScale;
						float newX = limitScaleX;
						scaleX.x = newX;
						goTransform.localScale = scaleX;
						
						scaleUp = false;
					}
				} else if (!scaleUp) {
					newScale = scaleSpeed * Time.deltaTime;
					scaleVector.x = scaleVector.y = scaleVector.z=newScale;	
					goTransform.localScale = goTransform.localScale - scaleVector;
					if (goTransform.localScale.x <= minScale) {
						float limitScale = minScale;
						Vector3 scaleY = goTransform.localScale;
						float newY = limitScale;
						scaleY.y = newY;
						scaleY.z = newY;
						goTransform.localScale = scaleY;
						
						float limitScaleX = limitScale;
						Vector3 scaleX = goTransform.localScale;
						float newX = limitScaleX;
						scaleX.x = newX;
						goTransform.localScale = scaleX;
						
						scaleUp = true;
					} 
				}
			}
		} else if (effectState == EFFECT_WAIT){
			// previousBE must be set for every non-first body. The timer does not run until the
			// previous link is ready.
			if (previousBE.effectState == EFFECT_READY) {
				startEffectTimer += Time.deltaTime;
				if (startEffectTimer >= effectWaitTime)
					effectState = EFFECT_READY;
			}
		}
	}
}
