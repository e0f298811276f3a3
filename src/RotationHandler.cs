using System;
using UnityEngine;
[Serializable]
public class RotationHandler : MonoBehaviour
{
	/// <summary>
	/// FADE_IN and FADE_OUT are the two values of fadeState. Under FADE_IN, Alarm blends toward
	/// colorB; under FADE_OUT, it blends back toward colorA.
	/// </summary>
	[NonSerialized]
	public static int FADE_IN = 0;
	public int fadeState;
	[NonSerialized]
	public static int FADE_OUT = 1;
	/// <summary>
	/// v1, v2 and v3 are scratch vectors that only Alarm uses. It uses them to measure the RGB
	/// distance between the current colour and its target.
	/// </summary>
	private Vector3 v1;
	private Vector3 v2;
	private Vector3 v3;
	[NonSerialized]
	public static float START_ROTATION_MAGNITUDE = 0.0025f;
	[NonSerialized]
	public static float MAX_ROTATION_SPEED = 20f;
	[NonSerialized]
	public static float MAX_DISTANCE = 0.0004f;
	[NonSerialized]
	public static float MAX_TOLERANCE = 0.01f;
	private Vector3 dir;
	private Color colorA;
	private Color colorB;
	private Color currentColor;
	[NonSerialized]
	public static float MAX_ALPHA = 1f;
	/// <summary>
	/// totalRot holds -1000 until SmoothAlign first computes its angle. rotCounter adds up the
	/// absolute degrees that SmoothAlign has already turned. InitRotation resets both.
	/// </summary>
	private float totalRot;
	private float rotCounter;
	[NonSerialized]
	public static float LIVE_RADIUS = 0.55f;
	[NonSerialized]
	public static float HYPER_RADIUS = 1.5f;
	[NonSerialized]
	public static float SHIELD_RADIUS = 0.55f;
	public PlayerHandler ph;
	public CometFXHandler cFX;
	public TrailRenderer tr;
	private Transform rotHandlerTransform;
	private SpriteRenderer rotHandlerRenderer;
	private CircleCollider2D rotHandlerCollider;
	
	/// <summary>
	/// The renderer is fetched here if it is still null, so this can run before InitRotation. The
	/// tr and cFX fields must already be assigned.
	/// </summary>
	public virtual void LoadInGameAssets()
	{
		if (rotHandlerRenderer == null)
		{
			rotHandlerRenderer = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		}
		rotHandlerRenderer.sprite = (Sprite)Resources.Load("Textures/player/player", typeof(Sprite));
		tr.material.mainTexture = (Texture)Resources.Load("Textures/FX/playerTrailFX_64");
		cFX.LoadInGameAssets();
	}
	
	/// <summary>
	/// The renderer must already be cached, by LoadInGameAssets or InitRotation.
	/// </summary>
	public virtual void UnloadInGameAssets()
	{
		rotHandlerRenderer.sprite = null;
		tr.material.mainTexture = null;
		cFX.UnloadInGameAssets();
	}
	
	/// <summary>
	/// This must run before Update, Fade or SmoothAlign, because it caches the transform and
	/// collider that they use. It leaves the sprite fully transparent, so Fade(true) can bring it
	/// in.
	/// </summary>
	public virtual void InitRotation()
	{
		cFX.enabled = true;
		rotHandlerTransform = (Transform)GetComponent(typeof(Transform));
		rotHandlerRenderer = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		rotHandlerCollider = (CircleCollider2D)GetComponent(typeof(CircleCollider2D));
		cFX.InitCometFX(rotHandlerTransform);
		colorA = new Color(1f, 1f, 1f, 1f);
		colorB = Color.red;
		currentColor = colorA;
		totalRot = -1000f;
		rotCounter = 0;
		rotHandlerRenderer.enabled = true;
		rotHandlerRenderer.color = currentColor;
		// Color is a struct, so it is copied, its alpha is edited, and the copy is assigned back.
		Color color = rotHandlerRenderer.color;
		color.a = 0;
		rotHandlerRenderer.color = color;
		fadeState = FADE_IN;
		dir = Vector3.zero;
	}
	
	public virtual void Update()
	{
		if (LoopHandler.gameInPause)
		{
			return;
		}
		rotHandlerTransform.position = rotHandlerTransform.position;
		if (PlayerHandler.state != PlayerHandler.DEAD)
		{
			Alarm();
		}
		// The radius stays 0 in any state that the three branches below do not match.
		float radius = 0f;
		if (PlayerHandler.state == PlayerHandler.LIVE && !PlayerHandler.postHyperInvincible && ShieldFXHandler.state == ShieldFXHandler.LIVE)
		{
			radius = SHIELD_RADIUS;
		}
		else if (PlayerHandler.state == PlayerHandler.LIVE && !PlayerHandler.postHyperInvincible)
		{
			radius = LIVE_RADIUS;
		}
		else if (PlayerHandler.state == PlayerHandler.HYPER_LIGHT || PlayerHandler.state == PlayerHandler.PANIC_MEGA || PlayerHandler.postHyperInvincible)
		{
			radius = HYPER_RADIUS;
		}
		if (rotHandlerCollider.radius != radius)
		{
			rotHandlerCollider.radius = radius;
		}
		// While malusSP1State is set, this branch takes the place of all normal input. On the
		// listed platforms, or with a gamepad, it turns toward malusSP1Dir. Otherwise it does not
		// rotate at all, and both cases return.
		if (PlayerHandler.malusSP1State)
		{
			if (LoopHandler.devicePlatform == LoopHandler.PLATFORM_IOS || LoopHandler.devicePlatform == LoopHandler.PLATFORM_ANDROID || LoopHandler.devicePlatform == LoopHandler.PLATFORM_WINDOWS || LoopHandler.isGamepadConnected)
			{
				float angle = GameUtility.ComputeOrientedAngleSlow2(PlayerHandler.malusSP1Dir, rotHandlerTransform.up);
				// The turn is angle × 0.5 × deltaTime × 20 degrees. For example, a 90° angle at 60
				// fps gives about 15° in one frame, so the turn slows as the gap closes.
				rotHandlerTransform.Rotate(0f, 0f, -(angle * 0.5f) * Time.deltaTime * MAX_ROTATION_SPEED, Space.Self);
			}
			return;
		}
		// Without a gamepad, Panic mode on a device with a gyroscope or accelerometer steers by
		// tilt. This takes priority over the virtual joystick.
		if (!LoopHandler.isGamepadConnected && InGameHandler.gameMode == InGameHandler.PANIC_MODE && (SystemInfo.supportsGyroscope || SystemInfo.supportsAccelerometer))
		{
			dir = PlayerHandler.FixAcceleration(Input.acceleration);
			dir.z = 0f;
			RotateTowardDir();
			return;
		}
		if (LoopHandler.devicePlatform == LoopHandler.PLATFORM_EDITOR && !LoopHandler.isGamepadConnected)
		{
			dir = PlayerHandler.leftJoystick.position;
			RotateTowardDir();
			return;
		}
		if ((LoopHandler.devicePlatform == LoopHandler.PLATFORM_ANDROID || LoopHandler.devicePlatform == LoopHandler.PLATFORM_WINDOWS || LoopHandler.devicePlatform == LoopHandler.PLATFORM_IOS) && !LoopHandler.isGamepadConnected)
		{
			dir = PlayerHandler.leftJoystick.position;
			RotateTowardDir();
			return;
		}
		// This is reached only when no gamepad is connected and the platform is not handled above,
		// so the object does not rotate.
		if (!LoopHandler.isGamepadConnected)
		{
			return;
		}
		if (InGameHandler.gameMode == InGameHandler.PANIC_MODE && (SystemInfo.supportsGyroscope || SystemInfo.supportsAccelerometer))
		{
			if (LoopHandler.devicePlatform == LoopHandler.PLATFORM_N3DS)
			{
				// On N3DS, the gyro's userAcceleration is used with x flipped and z used as y.
				dir = Input.gyro.userAcceleration;
				dir.x = -dir.x;
				dir.y = dir.z;
			}
			else if (LoopHandler.isTablet)
			{
				dir = PlayerHandler.FixAcceleration(Input.acceleration) * PlayerHandler.TABLET_SENSIBILITY_INCLINED;
			}
			else
			{
				dir = PlayerHandler.FixAcceleration(Input.acceleration);
			}
			dir.z = 0f;
		}
		else
		{
			// A platform other than iOS, Android, Windows or Editor leaves all of these at zero.
			// Then dir becomes zero and RotateTowardDir returns without turning.
			float horizontal = 0f;
			float dpadHorizontal = 0f;
			float vertical = 0f;
			float dpadVertical = 0f;
			bool buttonA = false;
			if (LoopHandler.devicePlatform == LoopHandler.PLATFORM_IOS)
			{
				horizontal = Input.GetAxis("MFI-Horizontal");
				dpadHorizontal = Input.GetAxis("MFI-DPad-Horizontal");
				vertical = Input.GetAxis("MFI-Vertical");
				dpadVertical = Input.GetAxis("MFI-DPad-Vertical");
				buttonA = Input.GetButton("MFI-Button-A");
			}
			else if (LoopHandler.devicePlatform == LoopHandler.PLATFORM_ANDROID || LoopHandler.devicePlatform == LoopHandler.PLATFORM_WINDOWS || LoopHandler.devicePlatform == LoopHandler.PLATFORM_EDITOR)
			{
				horizontal = Input.GetAxis("HID-Horizontal");
				dpadHorizontal = Input.GetAxis("HID-DPad-Horizontal");
				vertical = Input.GetAxis("HID-Vertical");
				dpadVertical = Input.GetAxis("HID-DPad-Vertical");
				buttonA = Input.GetButton("HID-Button-A");
			}
			// The analog stick wins over the D-pad. Vertical axes are negated to get dir.y.
			if (horizontal != 0f || vertical != 0f)
			{
				dir.x = horizontal;
				dir.y = -vertical;
			}
			else if (dpadHorizontal != 0f || dpadVertical != 0f)
			{
				dir.x = dpadHorizontal;
				dir.y = -dpadVertical;
			}
			else
			{
				dir = Vector3.zero;
			}
		}
		RotateTowardDir();
	}
	
	/// <summary>
	/// Two dead zones apply. A short dir does nothing: for example, length 0.04 has a squared
	/// length of 0.0016, which is at or below 0.0025. Nothing also happens when up is already
	/// within 0.02 of dir. LIVE turns smoothly, HYPER_LIGHT and PANIC_MEGA snap the whole angle in
	/// one frame, and other states do not rotate.
	/// </summary>
	private void RotateTowardDir()
	{
		float magnitude = dir.sqrMagnitude;
		if (!(magnitude > START_ROTATION_MAGNITUDE))
		{
			return;
		}
		// This uses the raw dir, not the normalized one. A dir shorter than unit length therefore
		// leaves a gap here even when it points the same way as up.
		Vector3 delta = rotHandlerTransform.up - dir;
		delta.z = 0f;
		if (delta.sqrMagnitude <= MAX_DISTANCE)
		{
			return;
		}
		float angle = GameUtility.ComputeOrientedAngleSlow2(dir.normalized, rotHandlerTransform.up);
		if (PlayerHandler.state == PlayerHandler.LIVE)
		{
			rotHandlerTransform.Rotate(0f, 0f, -(angle * 0.5f) * Time.deltaTime * MAX_ROTATION_SPEED, Space.Self);
		}
		else if (PlayerHandler.state == PlayerHandler.HYPER_LIGHT || PlayerHandler.state == PlayerHandler.PANIC_MEGA)
		{
			rotHandlerTransform.Rotate(0f, 0f, -angle, Space.Self);
		}
	}
	
	/// <summary>
	/// Setting tr.time to 0 drops the trail's existing points before the trail is disabled.
	/// </summary>
	public virtual void ClearRotation()
	{
		rotHandlerRenderer.enabled = false;
		tr.time = 0f;
		tr.enabled = false;
		cFX.enabled = false;
		cFX.ClearComet();
		Quaternion identity = Quaternion.identity;
		rotHandlerTransform.localRotation = identity;
	}
	
	/// <summary>
	/// Whenever a malus flag or needSecondFTLAlert is set, the colour pulses between colorA and
	/// red. In the alignment, centring, spiral and exit states it snaps back to colorA. Each frame
	/// closes deltaTime × 5 of the gap, about 8% at 60 fps, and the blend flips direction once the
	/// squared RGB distance is ≤ 0.01. Alpha is not part of that distance.
	/// </summary>
	private void Alarm()
	{
		bool noAlert = !PlayerHandler.malusSP1State && !PlayerHandler.malusSP2State && !PlayerHandler.malusSP3State && !ph.needSecondFTLAlert;
		if (noAlert || PlayerHandler.state == PlayerHandler.ALIGN_PLAYER || PlayerHandler.state == PlayerHandler.REACH_CENTER || PlayerHandler.state == PlayerHandler.START_SPIRAL || PlayerHandler.state == PlayerHandler.EXIT_SCENE)
		{
			if (fadeState != FADE_IN)
			{
				fadeState = FADE_IN;
			}
			if (currentColor != colorA)
			{
				currentColor = colorA;
				rotHandlerRenderer.color = colorA;
			}
		}
		else if (fadeState == FADE_IN)
		{
			currentColor = Color.Lerp(currentColor, colorB, Time.deltaTime * 5f);
			v1.x = currentColor.r;
			v1.y = currentColor.g;
			v1.z = currentColor.b;
			v2.x = colorB.r;
			v2.y = colorB.g;
			v2.z = colorB.b;
			v3.x = v2.x - v1.x;
			v3.y = v2.y - v1.y;
			v3.z = v2.z - v1.z;
			if (v3.sqrMagnitude <= MAX_TOLERANCE)
			{
				currentColor = colorB;
				fadeState = FADE_OUT;
				rotHandlerRenderer.color = colorB;
			}
			else
			{
				rotHandlerRenderer.color = currentColor;
			}
		}
		else if (fadeState == FADE_OUT)
		{
			currentColor = Color.Lerp(currentColor, colorA, Time.deltaTime * 5f);
			v1.x = currentColor.r;
			v1.y = currentColor.g;
			v1.z = currentColor.b;
			v2.x = colorA.r;
			v2.y = colorA.g;
			v2.z = colorA.b;
			v3.x = v2.x - v1.x;
			v3.y = v2.y - v1.y;
			v3.z = v2.z - v1.z;
			if (v3.sqrMagnitude <= MAX_TOLERANCE)
			{
				currentColor = colorA;
				fadeState = FADE_IN;
				rotHandlerRenderer.color = colorA;
			}
			else
			{
				rotHandlerRenderer.color = currentColor;
			}
		}
	}
	
	/// <summary>
	/// Alpha moves by deltaTime on each call, so a full fade takes about one second. The caller
	/// repeats the call each frame until it returns true, which happens once alpha is clamped at
	/// MAX_ALPHA or 0.
	/// </summary>
	public virtual bool Fade(bool fadeIn)
	{
		Color color;
		if (fadeIn)
		{
			color = rotHandlerRenderer.color;
			color.a = rotHandlerRenderer.color.a + Time.deltaTime;
			rotHandlerRenderer.color = color;
			if (rotHandlerRenderer.color.a >= MAX_ALPHA)
			{
				color = rotHandlerRenderer.color;
				color.a = MAX_ALPHA;
				rotHandlerRenderer.color = color;
				return true;
			}
		}
		else
		{
			color = rotHandlerRenderer.color;
			color.a = rotHandlerRenderer.color.a - Time.deltaTime;
			rotHandlerRenderer.color = color;
			if (rotHandlerRenderer.color.a <= 0f)
			{
				color = rotHandlerRenderer.color;
				color.a = 0f;
				rotHandlerRenderer.color = color;
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// The first call measures the angle from -up to the direction from (0,0,40) to playerPos. Each
	/// call turns totalRot × deltaTime, so the whole turn takes about one second. The last step is
	/// trimmed so the total matches exactly: with totalRot 30 and deltaTime 0.3, the steps are 9,
	/// 9, 9, then 9 - (36 - 30) = 3.
	/// </summary>
	public virtual bool SmoothAlign(Vector3 playerPos)
	{
		if (totalRot == -1000f)
		{
			Vector3 toPlayer = (playerPos - new Vector3(0f, 0f, 40f)).normalized;
			totalRot = -GameUtility.ComputeOrientedAngleSlow2(toPlayer, -rotHandlerTransform.up);
		}
		float step = totalRot * Time.deltaTime;
		rotCounter += Mathf.Abs(step);
		if (rotCounter >= Mathf.Abs(totalRot))
		{
			step = Mathf.Sign(step) * (Mathf.Abs(step) - (rotCounter - Mathf.Abs(totalRot)));
			rotHandlerTransform.Rotate(0f, 0f, step);
			return true;
		}
		rotHandlerTransform.Rotate(0f, 0f, step);
		return false;
	}
	
	/// <summary>
	/// This has an empty body, so calling it does nothing.
	/// </summary>
	public virtual void Main()
	{
	}
}
