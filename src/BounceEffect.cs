/*
 * Gives an object a damped scale bounce. Init resets the timers and scale. Update then waits
 * waitTime, runs Bounce until its curve settles, waits clearTime and calls Clear, which disables
 * the component. state is -1 before any Init, 0 while waiting and bouncing, 1 once settled and 2
 * after Clear. Start or OnBecameVisible can call Init automatically, and the auto-popup type also
 * turns the GameObject on and off.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BounceEffect : MonoBehaviour {
	
	public bool ignorePause;
	public bool useStart;
	public bool useOnBecameVisible;
	public int type = STANDARD_TYPE;
	public float waitTime;
	public float clearTime = 1;
	public int bounceSfx = AudioManager.NONE;
	
	[HideInInspector]
	public int state = -1;
	private float t;
	private Vector3 tmpVec = Vector3.zero;
	private Vector3 defaultScale = Vector3.zero;
	
	private float waitTimer;
	private float clearTimer;
	private bool sfxDone;
	
	public int BOUNCE = 2;
	public float MAX_SCALE = 4;
	private float P1_BOUNCE = Mathf.PI*2;
	private float P2_BOUNCE = Mathf.PI*1.5f;
	
	[NonSerialized]
	public static int STANDARD_TYPE = 0;
	[NonSerialized]
	public static int AUTO_POPUP_TYPE = 1;

	private Transform objectTransform;
	
	void Awake() {
		objectTransform = (Transform) GetComponent(typeof(Transform));
		defaultScale = objectTransform.localScale;
	}
	
	void Start () {
		if (useStart)
			Init(BOUNCE, MAX_SCALE);
	}
	
	public void Init() {
		Init(BOUNCE, MAX_SCALE);
	}
	
	public void Init(int bounce, float maxScale) {
		enabled = true;
		state = 0;
		// Init can be called before Awake has run, so calling Awake here makes sure the transform
		// and defaultScale exist.
		if (objectTransform == null)
			Awake();
		if (type == AUTO_POPUP_TYPE && !this.gameObject.activeSelf)
			this.gameObject.SetActive(true);
		t = 0;
		tmpVec = Vector3.zero;
		waitTimer = 0;
		clearTimer = 0;
		sfxDone = false;
		BOUNCE = bounce;
		MAX_SCALE = maxScale;
		// P1_BOUNCE sets the cosine frequency: with bounce 2 the curve spans one full cycle as t
		// goes from 0 to 1, which gives two humps once the absolute value is taken.
		P1_BOUNCE = Mathf.PI*BOUNCE;
		objectTransform.localScale = defaultScale;
	}
	
	public void Init(int bounce, float maxScale, Vector3 pos) {
		Init(bounce, maxScale);
		objectTransform.position = new Vector3(pos.x, objectTransform.position.y, objectTransform.position.z);
	}
	
	void Update () {
		if(LoopHandler.gameInPause && !ignorePause) return;
			
		float dt = Time.deltaTime;
		// The step is capped at 1/16 s so that one long frame cannot skip most of the one-second
		// bounce.
		if (dt > 0.0625f)
			dt = 0.0625f;
		
		if (state == 0) {
			waitTimer += dt;
			if (waitTimer >= waitTime) {
				if (Bounce(dt))
					state = 1;
				if (!sfxDone) {
					sfxDone = true;
					if (bounceSfx != AudioManager.NONE)
						AudioManager.PlaySoundFX(bounceSfx);
				}
			}
		}
		else if (state == 1) {
			clearTimer += dt;
			if (clearTimer >= clearTime)
				Clear();
		}
	}
	
	private bool Bounce(float dt) {
		t += dt;
		
		if (t < 1) {
			float aux1 = P1_BOUNCE * t;
			float aux2 = P2_BOUNCE;
			// Example: MAX_SCALE 4, t 0.25, P1 2π gives cos(0.5π + 1.5π) = 1, times 4*0.75 = 3.
			// Both x and y then become defaultScale.x + 3, and z keeps its default.
			float aux3 = (Mathf.Cos(aux1 + aux2)) * (MAX_SCALE * (1-t));
			if (aux3 < 0)
				aux3 = -aux3;
			aux3 += defaultScale.x;
			tmpVec.x = aux3;
			tmpVec.y = aux3;
			tmpVec.z = defaultScale.z;
			objectTransform.localScale = tmpVec;
			return false;
		}
		else {
			// Once t reaches 1, the scale snaps back to its default and t resets, and the true
			// result tells Update that the bounce is over.
			t = 0;
			tmpVec.x = defaultScale.x;
			tmpVec.y = defaultScale.y;
			tmpVec.z = defaultScale.z;
			objectTransform.localScale = tmpVec;
			return true;
		}
	}
	
	public void Clear() {
		enabled = false;
		state = 2;
		if (type == AUTO_POPUP_TYPE && this.gameObject.activeSelf)
			this.gameObject.SetActive(false);
	}
	
	void OnBecameVisible() {
		if (useOnBecameVisible && !enabled)
			Init();
	}
	
	void OnBecameInvisible() {
		Clear();
	}
}
