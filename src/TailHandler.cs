/*
 * Swings a Demon Fox tail between 20 and -30 degrees during phase 1, speeding up as that fox loses
 * HP. InitTail must run before Update. The first swing goes from 0 up to 20.
 */
using UnityEngine;

[System.Serializable]
public class TailHandler : MonoBehaviour {
		
	public DemonFoxHandler demonFoxHandlerScript;
	
	[System.NonSerialized]
	public static int TO_RIGHT;
	[System.NonSerialized]
	public static float MAX_ROTATION = 20f;
	[System.NonSerialized]
	public static float MIN_ROTATION = -30f;
	[System.NonSerialized]
	public static float ROTATION_SPEED = 120f;
	[System.NonSerialized]
	public static int TO_LEFT = 1;
	
	private Transform tailTransform;
	
	private int state;
	private float currentRot;
	
	
	public void InitTail() {	
		state = TO_RIGHT;
		currentRot = 0;
		tailTransform = GetComponent<Transform>();
	}
	
	public void Update () {
		
		if (LoopHandler.gameInPause || demonFoxHandlerScript.state != BossCommon.LIVE_PHASE_1) {
			return;
		}
		
		float boostFactor;
		// Lower HP gives a faster swing. For example, at 20 HP the factor is 2, so the tail turns
		// at 240 degrees per second and crosses the 50 degree range in about 0.21 s.
		if (demonFoxHandlerScript.bossHP <= 15) {
			boostFactor = 2.4f;
		} else if (demonFoxHandlerScript.bossHP <= 25) {
			boostFactor = 2f;
		} else if (demonFoxHandlerScript.bossHP <= 35) {
			boostFactor = 1.6f;
		} else {
			boostFactor = 1f;
		}
		
		float angleStep;
		if (state == TO_RIGHT) {
			if (currentRot < MAX_ROTATION) {
				angleStep = boostFactor*ROTATION_SPEED*Time.deltaTime;
				tailTransform.Rotate(0f, 0f, angleStep);
				currentRot += angleStep;
			} else {
				// The TO_LEFT check runs in the same frame, so the swing reverses at once.
				state = TO_LEFT;
			}
		}
		if (state == TO_LEFT) {
			if (currentRot > MIN_ROTATION) {
				angleStep = boostFactor*-ROTATION_SPEED*Time.deltaTime;
				tailTransform.Rotate(0f, 0f, angleStep);
				currentRot += angleStep;
			} else {
				state = TO_RIGHT;
			}
		}
	}
}
