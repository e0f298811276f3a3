/*
 * Plays the bomb burst: a rotating, growing sprite fades in to a fixed alpha, then reverses into a
 * shrinking fade-out and destroys itself. InitBombFXHandler caches components, zeroes alpha and
 * initializes the linked BombFX2Handler, so scriptBFX2H must be assigned first. Fade decides the
 * switch from BORN to DEAD and sets the same state on the linked overlay. ClearBombFXHandler can
 * force that switch early.
 */
using UnityEngine;

[System.Serializable]
public class BombFXHandler : MonoBehaviour {

	[System.NonSerialized]
	public static int BORN = 0;
	[System.NonSerialized]
	public static int DEAD = 2;
	
	[System.NonSerialized]
	public static float ROTATION_SPEED = 60;
	[System.NonSerialized]
	public static float SCALE_SPEED_1 = 10;
	[System.NonSerialized]
	public static float SCALE_SPEED_2 = 5;
	[System.NonSerialized]
	public static float MAX_SCALE = 4.5f;	
	[System.NonSerialized]
	public static float ALPHA_SPEED = 3;
	[System.NonSerialized]
	public static float MAX_TIME = 1.5f;
	[System.NonSerialized]
	public static float MAX_ALPHA_2 = 0.85f;
	
	public int state;
	public Color color;
	public BombFX2Handler scriptBFX2H;
	
	private Renderer bombFXRenderer;
	private Transform bombFXTransform;	
	private Vector3 scaleVector;	
	private float timerBomb;
	private float timerBombTTL;
	
		
	public virtual void InitBombFXHandler() {
		state = BORN;
		bombFXRenderer = (Renderer)GetComponent(typeof(Renderer));
		bombFXTransform = (Transform)GetComponent(typeof(Transform));
		
		color = bombFXRenderer.material.GetColor("_TintColor");
		color.a = 0;
		bombFXRenderer.material.SetColor("_TintColor", color);
		scaleVector = Vector3.zero;
		
		timerBomb = 0;
		timerBombTTL = MAX_TIME;
		
		scriptBFX2H.InitBombFX2Handler();
	}	
	
	public virtual void Update () {
		if (LoopHandler.gameInPause)
			return;

		float scale;
		
		if (state == BORN) {
			bombFXTransform.Rotate(0, 0, Time.deltaTime * ROTATION_SPEED);
			// Grows x and y by 10 per second until they reach 4.5, and a frame that overshoots is
			// snapped back to 4.5 on the next frame.
			if (bombFXTransform.localScale.x < MAX_SCALE) {				
				scale = Time.deltaTime * SCALE_SPEED_1;
				scaleVector.x = scaleVector.y = scale;
				bombFXTransform.localScale = bombFXTransform.localScale + scaleVector;
			} else if (bombFXTransform.localScale.x > MAX_SCALE) {
				scaleVector.x = scaleVector.y = MAX_SCALE;
				bombFXTransform.localScale = scaleVector;
			}
			Fade(true);
		} else if (state == DEAD) {
			bombFXTransform.Rotate(0, 0, -Time.deltaTime * ROTATION_SPEED);
			// Shrinks by 5 per second, and a scale that goes negative is snapped to 0 on the next
			// frame.
			if (bombFXTransform.localScale.x > 0) {
				scale = Time.deltaTime * SCALE_SPEED_2;
				scaleVector.x = scaleVector.y = scale;
				bombFXTransform.localScale = bombFXTransform.localScale - scaleVector;
			} else if (bombFXTransform.localScale.x < 0) {
				scaleVector.x = scaleVector.y = 0;
				bombFXTransform.localScale = scaleVector;
			}			
			// Alpha falls by 1 per second, so starting from 0.85 the object is destroyed after
			// roughly 0.85 seconds.
			if (Fade(false))
				Destroy(gameObject);
		}
	}

	public virtual void ClearBombFXHandler ()
	{
		state = DEAD;
		scriptBFX2H.state = DEAD;
	}	
	
	/// <summary>
	/// Fade-in raises alpha by 3 per second, capped at 0.85 (about 0.28 s from 0). It hands over to
	/// DEAD only once alpha, scale and the 1.5-second timer have all reached their limits, so the
	/// burst lasts at least 1.5 seconds. Fade-out returns true once alpha reaches 0.
	/// </summary>
	private bool Fade (bool fadeIn)
	{
		if (fadeIn) {
			bool foo = false;
			timerBomb += Time.deltaTime;
			
			if (timerBomb >= timerBombTTL)
				foo = true;
				
			color.a += Time.deltaTime * ALPHA_SPEED;
			if (color.a >= MAX_ALPHA_2) {
				if (bombFXTransform.localScale.x >= MAX_SCALE) {
					if (foo == true) {
						color.a = MAX_ALPHA_2;
						state = DEAD;
						scriptBFX2H.state = DEAD;
					}
				}
			}			
			if (color.a > MAX_ALPHA_2)
				color.a = MAX_ALPHA_2;
			bombFXRenderer.material.SetColor("_TintColor", color);
		} else {
			color.a -= Time.deltaTime;
			if (color.a <= 0) {
				return true;
			} else {
				bombFXRenderer.material.SetColor("_TintColor", color);
				return false;
			}
		}	
		return false;
	}

	public virtual void Main ()
	{
	}
}
