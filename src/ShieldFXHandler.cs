/*
 * Controls the player's shield sprite through static state that other code can share. BORN grows
 * the scale from START_SIZE to END_SIZE and then enters LIVE, RESET shrinks it back toward
 * START_SIZE, and ZOMBIE shrinks it and then sets DEAD. When subState is set to TO_EXPLODE, the
 * next Update spawns a ShieldExplosionFX under the Entities object, may play the bomb sound and
 * starts a short invincibility window. The shield follows the player every frame and is tinted
 * GHOST_COLOR while the player is a live ghost. LoadInGameAssets must run before an explosion,
 * because it loads the explosion prefab.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ShieldFXHandler : MonoBehaviour {
	
	[NonSerialized]
	public static float SCALE_SPEED = 3;
	[NonSerialized]
	public static float ALPHA_SPEED = 0.5f;
	[NonSerialized]
	public static float END_SIZE = 1.2F;
	[NonSerialized]
	public static Color GHOST_COLOR = new Color(1.0f,0.0f,0.415f,1.0f);
	[NonSerialized]
	public static int BORN;
	/// <summary>
	/// Nothing here assigns START_SIZE, so it stays 0 unless other code sets this public static.
	/// </summary>
	[NonSerialized]
	public static float START_SIZE;
	[NonSerialized]
	public static int NONE = -1;
	[NonSerialized]
	public static int LIVE = 1;
	[NonSerialized]
	public static int TO_EXPLODE = 2;
	[NonSerialized]
	public static int ZOMBIE = 3;
	[NonSerialized]
	public static int DEAD = 4;
	[NonSerialized]
	public static int RESET = 5;
	
	public bool playerInvincible;
	/// <summary>
	/// state and subState are static, so every ShieldFXHandler instance shares them.
	/// </summary>
	[NonSerialized]
	public static int state;
	[NonSerialized]
	public static int subState;
	[NonSerialized]
	public static Vector3 tmpVec;
	
	private float invincibleTimer;
	private float invincibleTimerTTL;
	private Transform shieldTransform;
	private Renderer shieldRenderer;
	private Transform entitiesTransform;
	private Color shieldColor;
	private Transform playerTransform;
	private Transform shieldExplosionFXPrefab;
	

	public void LoadInGameAssets() {
		shieldRenderer.material.mainTexture = (Texture) Resources.Load("Textures/FX/shieldFX");
		
		GameObject aux2 = (GameObject) Resources.Load("Prefabs/FX/Weapons/shieldExplosionFX");
		shieldExplosionFXPrefab = (Transform) aux2.GetComponent(typeof(Transform));
	}
	
	public void UnloadInGameAssets() {
		shieldRenderer.material.mainTexture = null;
		shieldExplosionFXPrefab = null;
	}

	void Awake() {
		// GameObject.Find returns null when no object named Entities exists, so the scene needs
		// one before Awake runs.
		entitiesTransform = (Transform) GameObject.Find("Entities").GetComponent(typeof(Transform));
		shieldTransform = (Transform) GetComponent(typeof(Transform));
		shieldRenderer = (Renderer) GetComponent(typeof(Renderer));
		
		shieldColor = shieldRenderer.material.GetColor("_TintColor");
	}

	public void InitShieldFXHandler(Transform pt) {
		state = BORN;
		subState = NONE;
		playerInvincible = false;
		invincibleTimer = 0;
		// Invincibility lasts 0.12 s after an explosion and is counted down in Update.
		invincibleTimerTTL = 0.12F;
		playerTransform = pt;
		
		tmpVec = Vector3.zero;
		shieldTransform.localScale = new Vector3(START_SIZE, START_SIZE, START_SIZE);
		shieldRenderer.enabled = true;
		shieldRenderer.material.SetColor("_TintColor", GHOST_COLOR);
	}

	void Update () {
		
		if(LoopHandler.gameInPause) return;
		
		float dt = Time.deltaTime;
		float aux;
		
		if (playerInvincible) {
			invincibleTimer += Time.deltaTime;
			if (invincibleTimer >= invincibleTimerTTL) {
				playerInvincible = false;
				invincibleTimer = 0;
			}
		}
		
		if (PlayerHandler.isGhost && PlayerHandler.state == PlayerHandler.LIVE) shieldRenderer.material.SetColor("_TintColor", GHOST_COLOR);
		else if (!PlayerHandler.isGhost && PlayerHandler.state == PlayerHandler.LIVE && shieldRenderer.material.GetColor("_TintColor") == GHOST_COLOR) shieldRenderer.material.SetColor("_TintColor", shieldColor);
		
		if (subState == TO_EXPLODE) {
			// Moving to ZOMBIE and clearing subState in the same step makes each TO_EXPLODE
			// request spawn exactly one explosion.
			state = ZOMBIE;
			subState = NONE;
			playerInvincible = true;
			Transform toDie = (Transform) Instantiate(shieldExplosionFXPrefab, shieldTransform.position, shieldExplosionFXPrefab.rotation);
			toDie.parent = entitiesTransform;
			ShieldExplosionFX seFXH = (ShieldExplosionFX) toDie.GetComponentInChildren(typeof(ShieldExplosionFX));
			seFXH.InitShieldExplosionFX();
			if (LoopHandler.gameSoundsFXOn != 0) AudioManager.PlaySoundFX(AudioManager.WPN_BOMB);
		}
		
		if (state == BORN) {
			aux = dt*SCALE_SPEED;
			tmpVec.x = tmpVec.y = tmpVec.z = aux;
			shieldTransform.localScale = shieldTransform.localScale + tmpVec;
			// At SCALE_SPEED 3, growing from 0 to END_SIZE 1.2 takes about 0.4 s, and the
			// overshoot is snapped to exactly END_SIZE.
			if (shieldTransform.localScale.x > END_SIZE) {
				tmpVec.x = tmpVec.y = tmpVec.z = END_SIZE;
				shieldTransform.localScale = tmpVec;
				state = LIVE;
			}
		}
		else if (state == RESET) {
			aux = dt*SCALE_SPEED;
			tmpVec.x = tmpVec.y = tmpVec.z = aux;
			shieldTransform.localScale = shieldTransform.localScale - tmpVec;
			// RESET clamps at START_SIZE but stays in RESET until the player state check below
			// changes it.
			if (shieldTransform.localScale.x < START_SIZE) {
				tmpVec.x = tmpVec.y = tmpVec.z = START_SIZE;
				shieldTransform.localScale = tmpVec;
			}
		}
		else if (state == ZOMBIE) {
			aux = dt*SCALE_SPEED;
			tmpVec.x = tmpVec.y = tmpVec.z = aux;
			shieldTransform.localScale = shieldTransform.localScale - tmpVec;
			if (shieldTransform.localScale.x < START_SIZE) {
				tmpVec.x = tmpVec.y = tmpVec.z = START_SIZE;
				shieldTransform.localScale = tmpVec;
				state = DEAD;
			}
		}
		
		shieldTransform.position = playerTransform.position - playerTransform.up*0.6f;
		
		// Hyper-light or panic-mega forces RESET unless the shield is exploding or gone. Once
		// those states end, RESET turns back into BORN, so the shield grows again.
		if ((PlayerHandler.state == PlayerHandler.HYPER_LIGHT || PlayerHandler.state == PlayerHandler.PANIC_MEGA) &&
			(state != ZOMBIE && state != DEAD)) {
				state = RESET;
		}
		else if (state == RESET) state = BORN;
	}
	
	public void ClearShieldFXHandler() {
		shieldRenderer.enabled = false;
	}
}
