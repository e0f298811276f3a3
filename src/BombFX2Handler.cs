/*
 * Drives a flickering bomb overlay by changing its tint alpha and z rotation from Update through
 * Blink. InitBombFX2Handler must run first to cache the renderer and transform. BombFXHandler
 * calls it and later sets state to DEAD, after which the overlay clears its alpha and destroys its
 * GameObject on the following frame.
 */
using UnityEngine;

[System.Serializable]
public class BombFX2Handler : MonoBehaviour {
	
	[System.NonSerialized]
	public static int BORN = 0;
	[System.NonSerialized]
	public static int DEAD = 2;

	[System.NonSerialized]
	public static float MAX_FREQUENCY = 0.15f;
	[System.NonSerialized]
	public static float ROTATION_SPEED = -180;
	[System.NonSerialized]
	public static float ALPHA_SPEED = 3;
	[System.NonSerialized]
	public static float MAX_ALPHA_2 = 0.6f;
		
	public int state;
	public Color color;
	private Color color1;
	private Color color2;
	private bool blink;
	
	private Vector3 rotVec;
	/// <summary>
	/// Blink adds 1 to this on each call rather than time, and compares it against timerBlinkTTL.
	/// </summary>
	private float timerBlink;
	private float timerBlinkTTL;

	private Renderer bombFXRenderer;
	private Transform bombFXTransform;
	
	public virtual void InitBombFX2Handler() {
		state = BORN;
		bombFXRenderer = (Renderer)GetComponent(typeof(Renderer));
		bombFXTransform = (Transform)GetComponent(typeof(Transform));
		
		color = bombFXRenderer.material.GetColor("_TintColor");
		
		blink = false;
		
		rotVec = Vector3.zero;
		
		timerBlink = 0;
		timerBlinkTTL = MAX_FREQUENCY;
		
	}
	
	public virtual void Update () {
		if (LoopHandler.gameInPause)
			return;
		
		if (state == BORN) {
			Blink(true);
		} else if (state == DEAD) {
			if (Blink(false))
				Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Returns true only on the fade-out path, once the tint alpha is already 0. On fade-in with a
	/// TTL of 0.15, the counter goes from 0 to 1 on one call and the next call toggles, so alpha
	/// alternates between 0 and 1 every second unpaused frame, each time with a new random z angle
	/// in [-360, 360).
	/// </summary>
	private bool Blink (bool fadeIn)
	{
		float val;
		if (fadeIn) {
			if (timerBlink < timerBlinkTTL) {
				timerBlink += 1;
			} else {
				if (blink) {
					val = UnityEngine.Random.Range(-360f, 360f);
					rotVec.z = val;
					Quaternion rotation = bombFXTransform.rotation;
					rotation.eulerAngles = rotVec;
					bombFXTransform.rotation = rotation;
					color.a = 0;
					blink = false;
				} else {
					val = UnityEngine.Random.Range(-360f, 360f);
					rotVec.z = val;
					Quaternion rotation = bombFXTransform.rotation;
					rotation.eulerAngles = rotVec;
					bombFXTransform.rotation = rotation;
					color.a = 1f;
					blink = true;
				}
				timerBlink = 0;
				bombFXRenderer.material.SetColor("_TintColor", color);
			}
		} else {
			// Rereads the material tint, so the first DEAD call zeroes alpha and returns false,
			// and the next call sees 0 and returns true.
			color = bombFXRenderer.material.GetColor("_TintColor");
			if (color.a != 0) {
				color.a = 0;
				bombFXRenderer.material.SetColor("_TintColor", color);
			} else {
				return true;
			}
		}
		return false;	
	}

	public virtual void Main ()
	{
	}

}
