/*
 * Flaps the Galaxy Devourer's wing between -50 and 50 degrees at 100 degrees per second, so a full
 * sweep takes about 1 s. It moves only while the boss is in phase 1, and InitWing must run before
 * Update.
 */
using UnityEngine;

[System.Serializable]
public class GDWingHandler : MonoBehaviour {
		
	public GalaxyDevourerHandler galaxyDevourerScript;
	
	[System.NonSerialized]
	public static int TO_RIGHT;
	[System.NonSerialized]
	public static float MAX_ROTATION = 50f;
	[System.NonSerialized]
	public static float MIN_ROTATION = -50f;
	[System.NonSerialized]
	public static float ROTATION_SPEED = 100f;
	[System.NonSerialized]
	public static int TO_LEFT = 1;
	
	private Transform wingTransform;
	
	private int state;
	private float currentRot;
	
	
	public void InitWing() {	
		state = TO_RIGHT;
		currentRot = 0;
		wingTransform = GetComponent<Transform>();
	}
	
	public void Update () {
		
		if (LoopHandler.gameInPause || galaxyDevourerScript.state != BossCommon.LIVE_PHASE_1) {
			return;
		}
		
		float angleStep;
		if (state == TO_RIGHT) {
			if (currentRot < MAX_ROTATION) {
				angleStep = ROTATION_SPEED*Time.deltaTime;
				wingTransform.Rotate(0f, 0f, angleStep);
				currentRot += angleStep;
			} else {
				// The TO_LEFT branch below runs in the same frame, so the flap reverses
				// immediately. currentRot can pass a limit by one step.
				state = TO_LEFT;
			}
		}
		if (state == TO_LEFT) {
			if (currentRot > MIN_ROTATION) {
				angleStep = -ROTATION_SPEED*Time.deltaTime;
				wingTransform.Rotate(0f, 0f, angleStep);
				currentRot += angleStep;
			} else {
				state = TO_RIGHT;
			}
		}
	}
}
