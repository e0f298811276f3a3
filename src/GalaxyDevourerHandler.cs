/*
 * Runs a boss as a per-frame state machine driven by Update. It fades and slides in from depth,
 * then loops through three phases. In phase 1 DevoursAttack alternates between firing through four
 * GDShootHandler components and charging, and laser-barrier hits count down phase1Res. Phase 2
 * spawns special and surround enemies on timers. Phase 3 is timed; when it ends, BossPowerUp
 * rescales difficulty from bossHP and the loop restarts. InitBoss must run before the first Update
 * because it caches the renderers and transforms every other method uses. EnemyGenerator.bossPhase
 * and bossHP mirror the boss's state globally.
 */
using UnityEngine;

[System.Serializable]
public class GalaxyDevourerHandler : BossHandler
{
	/// <summary>
	/// Static tuning values read by InitBoss and BossPowerUp; the START_ values are the baselines
	/// that BossPowerUp offsets from when it rebuilds difficulty.
	/// </summary>
	[System.NonSerialized]
	public static float START_SHOOT_SPEED = 5f;
	[System.NonSerialized]
	public static float START_SHOOT_TTL = 3.5f;
	[System.NonSerialized]
	public static float START_SHOOT_PROB = 0.5f;
	[System.NonSerialized]
	public static float START_MIN_SHOOT_DURATION = 1f;
	[System.NonSerialized]
	public static float START_MAX_SHOOT_DURATION = 3f;
	/// <summary>
	/// Starting value of phase1Res; OnTriggerStay2D lowers phase1Res once per laser-barrier hit,
	/// and phase 1 ends after the hit that brings it to zero.
	/// </summary>
	[System.NonSerialized]
	public static int PHASE_1_RES = 3;
	/// <summary>
	/// Starting value of phase2Res; phase 2 ends on a damaged recovery while phase2Res is zero, and
	/// the counter is then restored for the next cycle.
	/// </summary>
	[System.NonSerialized]
	public static int PHASE_2_RES = 3;
	/// <summary>
	/// Seconds spent in phase 3 before the shield-strengthen fade may start and the boss returns to
	/// phase 1.
	/// </summary>
	[System.NonSerialized]
	public static float PHASE_3_TTL = (float) 10;
	[System.NonSerialized]
	public static int BOSS_HP = 100;
	[System.NonSerialized]
	public static float START_SP_GEN_TTL = 2f;
	[System.NonSerialized]
	public static float START_GSURROUND_GEN_TTL = 2.5f;
	/// <summary>
	/// START_SP1_PGEN and START_SP2_PGEN default to zero, so with START_SP3_PGEN at 1 the first
	/// phase 2 spawns only SP3 enemies until BossPowerUp changes the weights.
	/// </summary>
	[System.NonSerialized]
	public static float START_SP1_PGEN;
	[System.NonSerialized]
	public static float START_SP2_PGEN;
	[System.NonSerialized]
	public static float START_SP3_PGEN = 1f;
	[System.NonSerialized]
	public static float START_GSURROUND_PGEN = 1f;
	[System.NonSerialized]
	public static int START_MAX_ST3_IN_GSURROUND = 4;
	[System.NonSerialized]
	public static int BOSS_SCORE = 5000;
	[System.NonSerialized]
	public static float START_SPEED = 20f;
	[System.NonSerialized]
	public static float START_ACCELERATION = 10f;
	[System.NonSerialized]
	public static float START_ROTATION_SPEED = 100f;
	[System.NonSerialized]
	public static float RETURN_SPEED = 10f;
	[System.NonSerialized]
	public static float EXPLODE_TTL = 0.3f;
	/// <summary>
	/// DEFAULT_SCALE is the resting scale on all axes, and MAX_SCALE is the peak extra scale that
	/// Bounce adds on x and y before the wobble decays.
	/// </summary>
	[System.NonSerialized]
	public static float DEFAULT_SCALE = 4f;
	[System.NonSerialized]
	public static float MAX_SCALE = 0.7f;
	[System.NonSerialized]
	public static float BOUNCE = 4;
	/// <summary>
	/// Angular frequency of the Bounce wobble; over t from 0 to 1 the cosine argument advances by
	/// 4π, two full periods. P2_BOUNCE is the fixed phase added to that argument.
	/// </summary>
	[System.NonSerialized]
	public static float P1_BOUNCE = Mathf.PI * GalaxyDevourerHandler.BOUNCE;
	[System.NonSerialized]
	public static float P2_BOUNCE = 4.712389f;
	/// <summary>
	/// DECISION_STATE (default 0) through POST_DEVOUR_STATE are the values of attackAnimState
	/// stepped by DevoursAttack. SHOOT_STATE is also written into the shooters' state field to
	/// start them firing.
	/// </summary>
	[System.NonSerialized]
	public static int DECISION_STATE;
	[System.NonSerialized]
	public static int SHOOT_STATE = 1;
	[System.NonSerialized]
	public static int DEVOUR_STATE = 2;
	[System.NonSerialized]
	public static int POST_DEVOUR_STATE = 3;

	public Transform groupSurroundPrefab;
	public Transform enemyST3Prefab;
	public Transform enemySP1Prefab;
	public Transform enemySP2Prefab;
	public Transform enemySP3Prefab;
	public Transform enemyShotPrefab;
	/// <summary>
	/// state holds a BossCommon phase value; subState marks a damaged phase or EXPLODE and is
	/// cleared back to NONE.
	/// </summary>
	public int state;
	public int subState;
	/// <summary>
	/// Hits remaining in phases 1 and 2; both are restored from the static defaults when their
	/// phase ends.
	/// </summary>
	public int phase1Res;
	public int phase2Res;
	public int bossHP;
	public float speed;
	public float acceleration;
	public float rotationSpeed;
	public int score;
	/// <summary>
	/// Chance that a DevoursAttack decision picks shooting instead of a charge.
	/// </summary>
	public float shootProb;
	public float shootDurationMin;
	public float shootDurationMax;
	/// <summary>
	/// Counts up during BORN until BossCommon.STARTUP_TTL, after which the entry approach begins.
	/// </summary>
	private float timerWait;
	/// <summary>
	/// Reused for two jobs: the phase 3 duration, and the interval between explosions in ClearBoss.
	/// </summary>
	private float timerPhase3;
	private float timerSPGen;
	private float timerGSurroundGen;
	private float timerAttack;
	/// <summary>
	/// Spawn intervals in seconds for GenerateSingleSP and GenerateGroupST during phase 2.
	/// </summary>
	private float enemySP_TTL;
	private float enemyGSurround_TTL;
	private float attackTimerTTL;
	/// <summary>
	/// Weights for the three special-enemy types; GenerateSingleSP stacks them into cumulative
	/// bands over [0,1].
	/// </summary>
	private float pGenSP1;
	private float pGenSP2;
	private float pGenSP3;
	private float pGenGSurround;
	/// <summary>
	/// Kept as a float but truncated to int when passed to the surround group.
	/// </summary>
	private float maxInSurroundST;
	/// <summary>
	/// Blink progress for DamageAnim: ANIM_START fades down, ANIM_STOP fades up, and NONE means the
	/// blink is finished.
	/// </summary>
	public int damagedAnimState;
	private int shieldAnimState;
	private int attackAnimState;
	/// <summary>
	/// Elapsed time for Bounce. All callers share it, and it returns to 0 only when a bounce
	/// completes.
	/// </summary>
	private float t;
	private Vector3 dirVector;
	private Vector3 tmpVec;
	/// <summary>
	/// Charge speed, ramped toward speed by acceleration during DEVOUR_STATE and reset to 0 at each
	/// decision to charge.
	/// </summary>
	private float currentSpeed;
	/// <summary>
	/// Position recorded when the entry approach stops at z = 40; POST_DEVOUR_STATE returns the
	/// boss here.
	/// </summary>
	private Vector3 startPos;
	public GDCoreHandler scriptBossCore;
	/// <summary>
	/// Each entry's Collider is destroyed when ClearBoss first runs.
	/// </summary>
	public GDCollider[] bossCollidersList;
	public GDWingHandler scriptWHDX;
	public GDWingHandler scriptWHSX;
	public GDTailHandler scriptTHDX;
	public GDTailHandler scriptTHSX;
	private Renderer wingDXRenderer;
	private Renderer wingSXRenderer;
	private Renderer tailDXRenderer;
	private Renderer tailSXRenderer;
	public GDShootHandler scriptGDSH1;
	public GDShootHandler scriptGDSH2;
	public GDShootHandler scriptGDSH3;
	public GDShootHandler scriptGDSH4;
	private Transform bossCoreTransform;
	private Transform bossTransform;
	private Transform bossParent;
	private SpriteRenderer bossRenderer;
	private Transform playerTransform;
	public Transform explosionFXPrefab;

	/// <summary>
	/// Resets every counter and tuning value to its baseline, caches component references, and
	/// initialises the core, wings, tails and shooters. It then places the boss at z = 300 fully
	/// transparent, so the BORN branch of Update has something to fade and slide in.
	/// </summary>
	public override void InitBoss(Transform plt)
	{
		state = BossCommon.BORN;
		subState = BossCommon.NONE;
		phase1Res = PHASE_1_RES;
		phase2Res = PHASE_2_RES;
		bossHP = BOSS_HP;
		speed = START_SPEED;
		score = BOSS_SCORE;
		acceleration = START_ACCELERATION;
		rotationSpeed = START_ROTATION_SPEED;
		currentSpeed = 0;
		shootProb = START_SHOOT_PROB;
		shootDurationMin = START_MIN_SHOOT_DURATION;
		shootDurationMax = START_MAX_SHOOT_DURATION;
		enemySP_TTL = START_SP_GEN_TTL;
		enemyGSurround_TTL = START_GSURROUND_GEN_TTL;
		pGenSP1 = START_SP1_PGEN;
		pGenSP2 = START_SP2_PGEN;
		pGenSP3 = START_SP3_PGEN;
		pGenGSurround = START_GSURROUND_PGEN;
		maxInSurroundST = START_MAX_ST3_IN_GSURROUND;
		damagedAnimState = BossCommon.ANIM_START;
		shieldAnimState = BossCommon.ANIM_START;
		attackAnimState = DECISION_STATE;
		playerTransform = plt;
		wingDXRenderer = (Renderer) scriptWHDX.GetComponent(typeof(Renderer));
		wingSXRenderer = (Renderer) scriptWHSX.GetComponent(typeof(Renderer));
		tailDXRenderer = (Renderer) scriptTHDX.GetComponent(typeof(Renderer));
		tailSXRenderer = (Renderer) scriptTHSX.GetComponent(typeof(Renderer));
		bossCoreTransform = (Transform) scriptBossCore.GetComponent(typeof(Transform));
		bossTransform = (Transform) GetComponent(typeof(Transform));
		bossParent = bossTransform.parent;
		bossRenderer = (SpriteRenderer) GetComponent(typeof(SpriteRenderer));
		scriptBossCore.InitCore();
		scriptWHDX.InitWing();
		scriptWHSX.InitWing();
		scriptTHDX.InitTail();
		scriptTHSX.InitTail();
		// Each shooter gets a TTL of 3.5 ± 0.5 (3.0–4.0) and a shot speed of 5 plus a value in
		// [-2, 5] (3–10), so the four fire out of step.
		scriptGDSH1.InitSH(plt, START_SHOOT_TTL + Random.Range(-0.5f, 0.5f), START_SHOOT_SPEED + Random.Range(-2f, 5f));
		scriptGDSH2.InitSH(plt, START_SHOOT_TTL + Random.Range(-0.5f, 0.5f), START_SHOOT_SPEED + Random.Range(-2f, 5f));
		scriptGDSH3.InitSH(plt, START_SHOOT_TTL + Random.Range(-0.5f, 0.5f), START_SHOOT_SPEED + Random.Range(-2f, 5f));
		scriptGDSH4.InitSH(plt, START_SHOOT_TTL + Random.Range(-0.5f, 0.5f), START_SHOOT_SPEED + Random.Range(-2f, 5f));
		Vector3 position = bossTransform.localPosition;
		position.z = 300f;
		bossTransform.localPosition = position;
		Color bodyColor = bossRenderer.color;
		bodyColor.a = 0;
		bossRenderer.color = bodyColor;
		// One tint colour is read from a single tail material and written to all four part
		// materials, which keeps wings and tails in sync; every fade in this class follows this
		// pattern.
		Color tintColor = tailDXRenderer.material.GetColor("_TintColor");
		tintColor.a = 0;
		tailDXRenderer.material.SetColor("_TintColor", tintColor);
		tailSXRenderer.material.SetColor("_TintColor", tintColor);
		wingDXRenderer.material.SetColor("_TintColor", tintColor);
		wingSXRenderer.material.SetColor("_TintColor", tintColor);
		// The EnemyGenerator mirrors are updated at each phase change, so they track the boss from
		// its first frame.
		EnemyGenerator.bossPhase = BossCommon.BORN;
		EnemyGenerator.bossHP = bossHP;
	}

	/// <summary>
	/// Dispatches on state once per frame. Returning early on pause stops every timer, because none
	/// of them accumulate Time.deltaTime.
	/// </summary>
	public override void Update()
	{
		if (LoopHandler.gameInPause)
		{
			return;
		}
		if (state == BossCommon.BORN)
		{
			timerWait += Time.deltaTime;
			// The approach starts only after the startup wait has elapsed.
			if (!(timerWait < BossCommon.STARTUP_TTL))
			{
				// While z is above 40, the boss fades in and moves toward the camera; after that
				// it bounces once.
				if (!(bossTransform.localPosition.z <= 40f))
				{
					if (!(bossRenderer.color.a >= 1))
					{
						Color bodyColor = bossRenderer.color;
						bodyColor.a = bossRenderer.color.a + Time.deltaTime;
						bossRenderer.color = bodyColor;
					}
					Color tintColor = tailDXRenderer.material.GetColor("_TintColor");
					if (!(tintColor.a >= 1f))
					{
						// Tint fades in at 0.75 per second, slower than the body's 1 per second;
						// once it reaches full, it is pinned at exactly 1.
						tintColor.a += Time.deltaTime * 0.75f;
						tailDXRenderer.material.SetColor("_TintColor", tintColor);
						tailSXRenderer.material.SetColor("_TintColor", tintColor);
						wingDXRenderer.material.SetColor("_TintColor", tintColor);
						wingSXRenderer.material.SetColor("_TintColor", tintColor);
					}
					else
					{
						tintColor.a = 1f;
						tailDXRenderer.material.SetColor("_TintColor", tintColor);
						tailSXRenderer.material.SetColor("_TintColor", tintColor);
						wingDXRenderer.material.SetColor("_TintColor", tintColor);
						wingSXRenderer.material.SetColor("_TintColor", tintColor);
					}
					Vector3 position = bossTransform.localPosition;
					// z drops by 1.25·z per second, so the approach slows as it nears. For
					// example, at z = 300 with dt = 0.02, z becomes 300 − 7.5 = 292.5.
					position.z = bossTransform.localPosition.z - Time.deltaTime * bossTransform.localPosition.z * 1.25f;
					bossTransform.localPosition = position;
					if (!(bossTransform.localPosition.z >= 40f))
					{
						// A frame can overshoot below 40, so z is snapped to exactly 40 and that
						// spot becomes startPos for returns after a charge.
						Vector3 clampedPosition = bossTransform.localPosition;
						clampedPosition.z = 40f;
						bossTransform.localPosition = clampedPosition;
						startPos = bossTransform.localPosition;
					}
				}
				else if (Bounce())
				{
					// Bounce returns true after one second of wobble; phase 1 then begins with the
					// body forced fully opaque.
					state = BossCommon.LIVE_PHASE_1;
					EnemyGenerator.bossPhase = BossCommon.LIVE_PHASE_1;
					Color bodyColor = bossRenderer.color;
					bodyColor.a = 1f;
					bossRenderer.color = bodyColor;
					if (LoopHandler.gameSoundsFXOn != 0)
					{
						AudioManager.PlaySoundFX(AudioManager.BOSS_ROAR);
					}
				}
			}
		}
		else if (state == BossCommon.LIVE_PHASE_1)
		{
			// The attack cycle keeps running during the damaged blink, though at a tenth of the
			// charge speed.
			DevoursAttack();
			if (subState == BossCommon.DAMAGED_PHASE_1)
			{
				// Blinks body alpha between 0.47 and 1. The first completed blink sets NONE, which
				// stops further blinks.
				if (DamageAnim(0.47f, 1))
				{
					damagedAnimState = BossCommon.NONE;
				}
				// Bounce is called every frame here, even after the blink ends, and restarts when
				// it completes. The phase change therefore waits for a bounce that finishes after
				// the blink is done.
				if (Bounce() && damagedAnimState == BossCommon.NONE)
				{
					// After the last allowed hit, the boss moves to phase 2, restores phase1Res
					// for the next cycle, and stops the shooters. It then fires five shots from
					// the core with staggered delays of 0.35, 0.70, 1.05, 1.40 and 1.75 seconds.
					if (phase1Res == 0)
					{
						state = BossCommon.LIVE_PHASE_2;
						EnemyGenerator.bossPhase = BossCommon.LIVE_PHASE_2;
						shieldAnimState = BossCommon.ANIM_START;
						phase1Res = PHASE_1_RES;
						scriptGDSH1.state = BossCommon.NONE;
						scriptGDSH2.state = BossCommon.NONE;
						scriptGDSH3.state = BossCommon.NONE;
						scriptGDSH4.state = BossCommon.NONE;
						float delay = 0;
						for (int i = 0; i < 5; i++)
						{
							delay += 0.35f;
							Transform shotTransform = Object.Instantiate(enemyShotPrefab, bossCoreTransform.position, enemyShotPrefab.rotation);
							shotTransform.parent = bossParent;
							EnemyShot enemyShot = (EnemyShot) shotTransform.GetComponent(typeof(EnemyShot));
							enemyShot.InitEnemyShotHandler(delay, playerTransform);
						}
					}
					subState = BossCommon.NONE;
					// Undoes the ×0.1 cut applied on hit, for example 20 → 2 → 20.
					speed *= 10;
				}
			}
		}
		else if (state == BossCommon.LIVE_PHASE_2)
		{
			if (subState == BossCommon.DAMAGED_PHASE_2)
			{
				// Phase 2 blink is dimmer, between 0.15 and 0.35 alpha.
				if (DamageAnim(0.15f, 0.35f))
				{
					damagedAnimState = BossCommon.NONE;
				}
				if (Bounce() && damagedAnimState == BossCommon.NONE)
				{
					if (phase2Res == 0)
					{
						state = BossCommon.LIVE_PHASE_3;
						EnemyGenerator.bossPhase = BossCommon.LIVE_PHASE_3;
						shieldAnimState = BossCommon.ANIM_START;
						phase2Res = PHASE_2_RES;
						// Spawn timers restart from zero so the next phase 2 spawns on a fresh
						// schedule.
						timerSPGen = 0;
						timerGSurroundGen = 0;
					}
					subState = BossCommon.NONE;
				}
			}
			else if (shieldAnimState != BossCommon.NONE)
			{
				// Fades the boss to 0.35 once after entering phase 2; the call then sets
				// shieldAnimState to NONE, so the fade does not repeat.
				ShieldWeakenedAnim(0.35f);
			}
			// Subtracting the interval instead of zeroing it keeps leftover time, so the cadence
			// does not drift. For example, a timer of 2.03 with a TTL of 2 keeps 0.03.
			timerSPGen += Time.deltaTime;
			if (!(timerSPGen < enemySP_TTL))
			{
				timerSPGen -= enemySP_TTL;
				GenerateSingleSP();
			}
			timerGSurroundGen += Time.deltaTime;
			if (!(timerGSurroundGen < enemyGSurround_TTL))
			{
				timerGSurroundGen -= enemyGSurround_TTL;
				GenerateGroupST();
			}
		}
		else if (state == BossCommon.LIVE_PHASE_3)
		{
			// The && short-circuits, so ShieldStrengthenAnim starts fading up only after
			// PHASE_3_TTL has passed, and the phase ends when full opacity is reached.
			timerPhase3 += Time.deltaTime;
			if (!(timerPhase3 < PHASE_3_TTL) && ShieldStrengthenAnim())
			{
				timerPhase3 = 0;
				scriptBossCore.ClearCore();
				state = BossCommon.LIVE_PHASE_1;
				EnemyGenerator.bossPhase = BossCommon.LIVE_PHASE_1;
				subState = BossCommon.NONE;
				// Difficulty for the next phase 1 is rebuilt from the current bossHP.
				BossPowerUp();
				if (LoopHandler.gameSoundsFXOn != 0)
				{
					AudioManager.PlaySoundFX(AudioManager.BOSS_ROAR);
				}
			}
			if (subState == BossCommon.DAMAGED_PHASE_3)
			{
				// HP at or below zero is clamped to 0 and published. The boss is marked EXPLODE,
				// and ClearBoss switches state to DEAD, so later frames continue through the DEAD
				// branch.
				if (bossHP <= 0)
				{
					bossHP = 0;
					EnemyGenerator.bossHP = bossHP;
					subState = BossCommon.EXPLODE;
					ClearBoss();
				}
				else
				{
					subState = BossCommon.NONE;
				}
			}
			else if (shieldAnimState != BossCommon.NONE)
			{
				// Phase 3 fades the boss further, down to 0.15.
				ShieldWeakenedAnim(0.15f);
			}
		}
		else if (state == BossCommon.DEAD)
		{
			// ClearBoss is called every frame after death to advance its fade or explosion
			// sequence.
			ClearBoss();
		}
	}

	/// <summary>
	/// The first call switches to DEAD, stops the shooters and destroys every collider, so the boss
	/// can neither hit nor be hit. Every call, including the first, then advances one of two
	/// animations: a quick fade-out, or the explosion sequence when subState is EXPLODE and
	/// InGameHandler is in NEED_UPDATE.
	/// </summary>
	public override void ClearBoss()
	{
		if (state != BossCommon.DEAD)
		{
			timerPhase3 = 0;
			state = BossCommon.DEAD;
			EnemyGenerator.bossPhase = BossCommon.DEAD;
			scriptGDSH1.state = BossCommon.NONE;
			scriptGDSH2.state = BossCommon.NONE;
			scriptGDSH3.state = BossCommon.NONE;
			scriptGDSH4.state = BossCommon.NONE;
			Object.Destroy(GetComponent<Collider>());
			Object.Destroy(scriptBossCore.GetComponent<Collider>());
			int i = 0;
			GDCollider[] colliders = bossCollidersList;
			int colliderCount = colliders.Length;
			while (i < colliderCount)
			{
				Object.Destroy(colliders[i].GetComponent<Collider>());
				i++;
			}
		}
		Color color = default(Color);
		// On the quick-fade path, EXPLODE is cleared so later frames stay on this path even if the
		// game state changes back. Body and tint drop at 1 per second, and the object is destroyed
		// once body alpha reaches 0.
		if (subState != BossCommon.EXPLODE || InGameHandler.state != InGameHandler.NEED_UPDATE)
		{
			if (subState == BossCommon.EXPLODE)
			{
				subState = BossCommon.NONE;
			}
			Color bodyColor = bossRenderer.color;
			bodyColor.a = bossRenderer.color.a - Time.deltaTime;
			bossRenderer.color = bodyColor;
			color = tailDXRenderer.material.GetColor("_TintColor");
			color.a -= Time.deltaTime;
			tailDXRenderer.material.SetColor("_TintColor", color);
			tailSXRenderer.material.SetColor("_TintColor", color);
			wingDXRenderer.material.SetColor("_TintColor", color);
			wingSXRenderer.material.SetColor("_TintColor", color);
			if (!(bossRenderer.color.a > 0))
			{
				Object.Destroy(gameObject);
			}
		}
		else if (subState == BossCommon.EXPLODE)
		{
			// An explosion effect spawns at the core every EXPLODE_TTL (0.3) seconds for the whole
			// sequence.
			timerPhase3 += Time.deltaTime;
			if (!(timerPhase3 < EXPLODE_TTL))
			{
				timerPhase3 = 0;
				Transform explosion = Object.Instantiate(explosionFXPrefab, bossCoreTransform.position, explosionFXPrefab.rotation);
				explosion.parent = bossParent;
				if (LoopHandler.gameSoundsFXOn != 0)
				{
					// The sound plays at the boss position shifted 20 units toward negative z.
					AudioManager.Play3DSoundFX(AudioManager.BOSS_EXPLODE, bossTransform.position - new Vector3(0f, 0f, 20f));
				}
			}
			// First stage, up to z = 50: the boss recedes at 0.4·z per second while fading back to
			// full opacity. For example, z = 40 with dt = 0.02 becomes 40.32.
			if (!(bossTransform.localPosition.z >= 50f))
			{
				Vector3 position = bossTransform.localPosition;
				position.z = bossTransform.localPosition.z + Time.deltaTime * bossTransform.localPosition.z * 0.4f;
				bossTransform.localPosition = position;
				if (!(bossRenderer.color.a >= 1))
				{
					Color bodyColor = bossRenderer.color;
					bodyColor.a = bossRenderer.color.a + Time.deltaTime * 2;
					bossRenderer.color = bodyColor;
				}
				color = tailDXRenderer.material.GetColor("_TintColor");
				if (!(color.a >= 1f))
				{
					color.a += Time.deltaTime;
					tailDXRenderer.material.SetColor("_TintColor", color);
					tailSXRenderer.material.SetColor("_TintColor", color);
					wingDXRenderer.material.SetColor("_TintColor", color);
					wingSXRenderer.material.SetColor("_TintColor", color);
				}
				else
				{
					color.a = 1f;
					tailDXRenderer.material.SetColor("_TintColor", color);
					tailSXRenderer.material.SetColor("_TintColor", color);
					wingDXRenderer.material.SetColor("_TintColor", color);
					wingSXRenderer.material.SetColor("_TintColor", color);
				}
			}
			else if (!(bossTransform.localPosition.z >= 200f))
			{
				// Second stage, from 50 to 200: the boss recedes at 0.2·z per second while the
				// body fades out at 1 per second and the tint at 0.5 per second.
				Vector3 position = bossTransform.localPosition;
				position.z = bossTransform.localPosition.z + Time.deltaTime * bossTransform.localPosition.z * 0.2f;
				bossTransform.localPosition = position;
				if (!(bossRenderer.color.a <= 0))
				{
					Color bodyColor = bossRenderer.color;
					bodyColor.a = bossRenderer.color.a - Time.deltaTime;
					bossRenderer.color = bodyColor;
				}
				color = tailDXRenderer.material.GetColor("_TintColor");
				if (!(color.a <= 0))
				{
					color.a -= Time.deltaTime * 0.5f;
					tailDXRenderer.material.SetColor("_TintColor", color);
					tailSXRenderer.material.SetColor("_TintColor", color);
					wingDXRenderer.material.SetColor("_TintColor", color);
					wingSXRenderer.material.SetColor("_TintColor", color);
				}
				else
				{
					color.a = 0;
					tailDXRenderer.material.SetColor("_TintColor", color);
					tailSXRenderer.material.SetColor("_TintColor", color);
					wingDXRenderer.material.SetColor("_TintColor", color);
					wingSXRenderer.material.SetColor("_TintColor", color);
				}
				// Score is awarded only here, at the end of the explosion path; the boss level
				// also ends here and the object is destroyed.
				if (!(bossTransform.localPosition.z < 200f))
				{
					ScoreHandler.ComputeScore(score, false, true);
					EnemyGenerator.isBossLevel = false;
					if (LoopHandler.gameSoundsFXOn != 0)
					{
						AudioManager.PlaySoundFX(AudioManager.BOSS_ROAR);
					}
					Object.Destroy(gameObject);
				}
			}
		}
	}

	/// <summary>
	/// Called every physics step while something overlaps. A live laser barrier damages the boss in
	/// phase 1, at most once per blink because of the subState check. Any other overlap in phase 1
	/// kills the player unless a shield absorbs it or the player is a ghost.
	/// </summary>
	public override void OnTriggerStay2D(Collider2D other)
	{
		LaserBarrier laserBarrier = (LaserBarrier) other.GetComponent(typeof(LaserBarrier));
		if (laserBarrier != null)
		{
			if (laserBarrier.state == LaserBarrier.LIVE && state == BossCommon.LIVE_PHASE_1 && subState != BossCommon.DAMAGED_PHASE_1)
			{
				subState = BossCommon.DAMAGED_PHASE_1;
				damagedAnimState = BossCommon.ANIM_START;
				// Speed drops to 10% while damaged and is multiplied back by 10 on recovery.
				speed *= 0.1f;
				phase1Res--;
				// The barrier group is cleared so the same barrier cannot register again.
				laserBarrier.scriptEBG.ClearEntityBarrierGroup();
				Transform explosion = Object.Instantiate(explosionFXPrefab, bossCoreTransform.position, explosionFXPrefab.rotation);
				explosion.parent = bossParent;
				if (LoopHandler.gameSoundsFXOn != 0)
				{
					AudioManager.PlaySoundFX(AudioManager.BOSS_LASER_DAMAGE);
				}
				if (LoopHandler.gameSoundsFXOn != 0)
				{
					AudioManager.PlaySoundFX(AudioManager.BOSS_ROAR);
				}
			}
		}
		else
		{
			if (state == BossCommon.LIVE_PHASE_1 && PlayerHandler.state != PlayerHandler.DEAD)
			{
				// An active shield takes the hit instead of the player. Returning here skips the
				// kill below, even for a ghost, whose shield is left intact.
				if (ShieldFXHandler.state == ShieldFXHandler.BORN || ShieldFXHandler.state == ShieldFXHandler.LIVE)
				{
					if (!PlayerHandler.isGhost)
					{
						ShieldFXHandler.subState = ShieldFXHandler.TO_EXPLODE;
					}
					return;
				}
			}
			if (state == BossCommon.LIVE_PHASE_1 && PlayerHandler.state != PlayerHandler.DEAD && !PlayerHandler.isGhost)
			{
				PlayerHandler.state = PlayerHandler.DEAD;
			}
		}
	}

	/// <summary>
	/// Four-step attack loop. A decision picks shooting with probability shootProb, or else a
	/// charge. Shooting turns toward the player for a random duration. Charging accelerates along
	/// the boss's up vector until near the play-area edge. The boss then backs out along the same
	/// line to startPos and shoots again.
	/// </summary>
	private void DevoursAttack()
	{
		float turnAngle = default(float);
		float maxTurn = default(float);
		float step = default(float);
		if (attackAnimState == DECISION_STATE)
		{
			// A roll at or below shootProb means shoot; for example, shootProb 0.5 with a roll of
			// 0.3 shoots.
			float roll = Random.Range(0f, 1f);
			if (!(roll > shootProb))
			{
				attackAnimState = SHOOT_STATE;
				attackTimerTTL = Random.Range(shootDurationMin, shootDurationMax);
				timerAttack = 0;
			}
			else
			{
				// Only the first shooter is checked, because all four are always switched
				// together.
				if (scriptGDSH1.state == SHOOT_STATE)
				{
					scriptGDSH1.state = BossCommon.NONE;
					scriptGDSH2.state = BossCommon.NONE;
					scriptGDSH3.state = BossCommon.NONE;
					scriptGDSH4.state = BossCommon.NONE;
				}
				attackAnimState = DEVOUR_STATE;
				currentSpeed = 0;
			}
		}
		else if (attackAnimState == SHOOT_STATE)
		{
			// Writing the shooters only when they are not already firing means this happens once,
			// on entry.
			if (scriptGDSH1.state != SHOOT_STATE)
			{
				scriptGDSH1.state = SHOOT_STATE;
				scriptGDSH2.state = SHOOT_STATE;
				scriptGDSH3.state = SHOOT_STATE;
				scriptGDSH4.state = SHOOT_STATE;
			}
			// When the duration expires, the next frame makes a new decision; the turn below still
			// applies this frame.
			if (!(timerAttack < attackTimerTTL))
			{
				attackAnimState = DECISION_STATE;
			}
			else
			{
				timerAttack += Time.deltaTime;
			}
			dirVector = (playerTransform.position - bossTransform.position).normalized;
			// The boss turns toward the player by at most rotationSpeed·dt per frame; for example,
			// 100 with dt = 0.02 allows 2 per frame. A smaller remaining angle is applied exactly,
			// which avoids oscillating around the target.
			turnAngle = -GameUtility.ComputeOrientedAngleSlow2(dirVector, bossTransform.up);
			maxTurn = rotationSpeed * Time.deltaTime;
			if (!(Mathf.Abs(turnAngle) < maxTurn))
			{
				bossTransform.Rotate(0f, 0f, Mathf.Sign(turnAngle) * maxTurn);
			}
			else
			{
				bossTransform.Rotate(0f, 0f, turnAngle);
			}
		}
		else if (attackAnimState == DEVOUR_STATE)
		{
			// Speed ramps up by acceleration per second and can overshoot by one step; the next
			// frame snaps it back to speed.
			if (!(currentSpeed >= speed))
			{
				currentSpeed += acceleration * Time.deltaTime;
			}
			else if (!(currentSpeed <= speed))
			{
				currentSpeed = speed;
			}
			step = currentSpeed * Time.deltaTime;
			bossTransform.localPosition = bossTransform.localPosition + bossTransform.up * step;
			// The charge stops once the boss is within 4 units of the player limits on either
			// axis.
			if (bossTransform.localPosition.x >= PlayerHandler.PLAYER_X_LIMIT - 4f || (bossTransform.localPosition.x <= -PlayerHandler.PLAYER_X_LIMIT + 4f || (bossTransform.localPosition.y >= PlayerHandler.PLAYER_Y_LIMIT - 4f || !(bossTransform.localPosition.y > -PlayerHandler.PLAYER_Y_LIMIT + 4f))))
			{
				attackAnimState = POST_DEVOUR_STATE;
			}
		}
		else if (attackAnimState == POST_DEVOUR_STATE)
		{
			// Rotation does not change while charging, so moving back against the same up vector
			// retraces the charge path. The boss snaps to startPos once within one step of it, to
			// avoid overshooting.
			step = RETURN_SPEED * Time.deltaTime;
			bossTransform.localPosition = bossTransform.localPosition - bossTransform.up * step;
			if (!(Vector3.Distance(bossTransform.localPosition, startPos) > step))
			{
				bossTransform.localPosition = startPos;
				// Shooters are reset to NONE so the SHOOT branch switches them back on next frame
				// with a fresh duration.
				attackAnimState = SHOOT_STATE;
				scriptGDSH1.state = BossCommon.NONE;
				scriptGDSH2.state = BossCommon.NONE;
				scriptGDSH3.state = BossCommon.NONE;
				scriptGDSH4.state = BossCommon.NONE;
				attackTimerTTL = Random.Range(shootDurationMin, shootDurationMax);
				timerAttack = 0;
			}
		}
	}

	/// <summary>
	/// Picks a difficulty tier from bossHP: at or below 25, 50 or 75. Above 75 nothing changes.
	/// Lower tiers shorten shooter TTLs, raise shot and charge speeds and turn rate, lower
	/// shootProb (more charges), and enlarge surround groups. The special-enemy mix is SP2 only at
	/// ≤75, SP1 only at ≤50, and 0.4/0.3/0.3 at ≤25.
	/// </summary>
	private void BossPowerUp()
	{
		if (bossHP <= 25)
		{
			// Shooter TTL 1.8–2.8 and shot speed 10–16.
			scriptGDSH1.attackTimerTTL = START_SHOOT_TTL + Random.Range(-1.7f, -0.7f);
			scriptGDSH2.attackTimerTTL = START_SHOOT_TTL + Random.Range(-1.7f, -0.7f);
			scriptGDSH3.attackTimerTTL = START_SHOOT_TTL + Random.Range(-1.7f, -0.7f);
			scriptGDSH4.attackTimerTTL = START_SHOOT_TTL + Random.Range(-1.7f, -0.7f);
			scriptGDSH1.shootSpeed = START_SHOOT_SPEED + Random.Range(5f, 11f);
			scriptGDSH2.shootSpeed = START_SHOOT_SPEED + Random.Range(5f, 11f);
			scriptGDSH3.shootSpeed = START_SHOOT_SPEED + Random.Range(5f, 11f);
			scriptGDSH4.shootSpeed = START_SHOOT_SPEED + Random.Range(5f, 11f);
			shootProb = START_SHOOT_PROB - 0.25f;
			shootDurationMin = 3f;
			shootDurationMax = 5f;
			speed = START_SPEED + 6f;
			acceleration = START_ACCELERATION + 10f;
			rotationSpeed = START_ROTATION_SPEED * 2.5f;
			enemySP_TTL = START_SP_GEN_TTL;
			enemyGSurround_TTL = START_GSURROUND_GEN_TTL + 1.25f;
			pGenSP1 = 0.4f;
			pGenSP2 = 0.3f;
			pGenSP3 = 0.3f;
			pGenGSurround = START_GSURROUND_PGEN;
			maxInSurroundST = 8;
		}
		else if (bossHP <= 50)
		{
			// Shooter TTL 2.5–3.5 and shot speed 7–14.
			scriptGDSH1.attackTimerTTL = START_SHOOT_TTL + Random.Range(-1f, 0f);
			scriptGDSH2.attackTimerTTL = START_SHOOT_TTL + Random.Range(-1f, 0f);
			scriptGDSH3.attackTimerTTL = START_SHOOT_TTL + Random.Range(-1f, 0f);
			scriptGDSH4.attackTimerTTL = START_SHOOT_TTL + Random.Range(-1f, 0f);
			scriptGDSH1.shootSpeed = START_SHOOT_SPEED + Random.Range(2f, 9f);
			scriptGDSH2.shootSpeed = START_SHOOT_SPEED + Random.Range(2f, 9f);
			scriptGDSH3.shootSpeed = START_SHOOT_SPEED + Random.Range(2f, 9f);
			scriptGDSH4.shootSpeed = START_SHOOT_SPEED + Random.Range(2f, 9f);
			shootProb = START_SHOOT_PROB - 0.15f;
			shootDurationMin = 2f;
			shootDurationMax = 5f;
			speed = START_SPEED + 4f;
			acceleration = START_ACCELERATION + 8f;
			rotationSpeed = START_ROTATION_SPEED * 2f;
			enemySP_TTL = START_SP_GEN_TTL;
			enemyGSurround_TTL = START_GSURROUND_GEN_TTL + 0.75f;
			pGenSP1 = 1f;
			pGenSP2 = 0;
			pGenSP3 = 0;
			pGenGSurround = START_GSURROUND_PGEN;
			maxInSurroundST = 6;
		}
		else if (bossHP <= 75)
		{
			// Shooter TTL 2.7–3.7 and shot speed 5–12.
			scriptGDSH1.attackTimerTTL = START_SHOOT_TTL + Random.Range(-0.8f, 0.2f);
			scriptGDSH2.attackTimerTTL = START_SHOOT_TTL + Random.Range(-0.8f, 0.2f);
			scriptGDSH3.attackTimerTTL = START_SHOOT_TTL + Random.Range(-0.8f, 0.2f);
			scriptGDSH4.attackTimerTTL = START_SHOOT_TTL + Random.Range(-0.8f, 0.2f);
			scriptGDSH1.shootSpeed = START_SHOOT_SPEED + Random.Range(0f, 7f);
			scriptGDSH2.shootSpeed = START_SHOOT_SPEED + Random.Range(0f, 7f);
			scriptGDSH3.shootSpeed = START_SHOOT_SPEED + Random.Range(0f, 7f);
			scriptGDSH4.shootSpeed = START_SHOOT_SPEED + Random.Range(0f, 7f);
			shootProb = START_SHOOT_PROB;
			shootDurationMin = 2f;
			shootDurationMax = 4f;
			speed = START_SPEED + 2f;
			acceleration = START_ACCELERATION + 4f;
			rotationSpeed = START_ROTATION_SPEED * 1.5f;
			enemySP_TTL = START_SP_GEN_TTL;
			enemyGSurround_TTL = START_GSURROUND_GEN_TTL;
			pGenSP1 = 0;
			pGenSP2 = 1f;
			pGenSP3 = 0;
			pGenGSurround = START_GSURROUND_PGEN;
			maxInSurroundST = 4;
		}
	}

	/// <summary>
	/// Picks one special-enemy type by cumulative weights. With weights 0.4/0.3/0.3 the band edges
	/// are 0.4, 0.7 and 1.0, so a roll of 0.55 picks SP2. A roll of exactly 0, or any roll above
	/// the weight total, spawns nothing. The enemy appears within a 5-unit circle of the core, at
	/// the prefab's own z.
	/// </summary>
	private void GenerateSingleSP()
	{
		Transform prefab = null;
		int sPName = default(int);
		float roll = Random.value;
		float sp1Bound = pGenSP1;
		float sp2Bound = sp1Bound + pGenSP2;
		float sp3Bound = sp2Bound + pGenSP3;
		// A zero weight is checked first so its empty band cannot match a roll that equals its
		// lower edge.
		if (pGenSP1 != 0 && !(roll <= 0) && !(roll > sp1Bound))
		{
			prefab = enemySP1Prefab;
			sPName = EnemySpecial.SP_1;
		}
		else if (pGenSP2 != 0 && !(roll <= sp1Bound) && !(roll > sp2Bound))
		{
			prefab = enemySP2Prefab;
			sPName = EnemySpecial.SP_2;
		}
		else
		{
			if (!(pGenSP3 != 0 && !(roll <= sp2Bound) && !(roll > sp3Bound)))
			{
				return;
			}
			prefab = enemySP3Prefab;
			sPName = EnemySpecial.SP_3;
		}
		Vector2 offset = Random.insideUnitCircle * 5f;
		float newX = bossCoreTransform.position.x + offset.x;
		float newY = bossCoreTransform.position.y + offset.y;
		Transform enemyTransform = Object.Instantiate(prefab, new Vector3(newX, newY, prefab.position.z), prefab.rotation);
		enemyTransform.parent = bossParent;
		EnemySpecial enemySpecial = (EnemySpecial) enemyTransform.GetComponent(typeof(EnemySpecial));
		enemySpecial.InitEnemy(playerTransform, sPName);
	}

	/// <summary>
	/// Spawns a surround group at the core with probability pGenGSurround; at the default of 1,
	/// only a roll of exactly 0 skips the spawn.
	/// </summary>
	private void GenerateGroupST()
	{
		Transform prefab = null;
		float roll = Random.value;
		if (pGenGSurround != 0 && !(roll <= 0) && !(roll > pGenGSurround))
		{
			prefab = groupSurroundPrefab;
		}
		else
		{
			return;
		}
		float x = bossCoreTransform.position.x;
		float y = bossCoreTransform.position.y;
		Transform groupTransform = Object.Instantiate(prefab, new Vector3(x, y, prefab.position.z), prefab.rotation);
		groupTransform.parent = bossParent;
		EnemyGroupSurround enemyGroupSurround = (EnemyGroupSurround) groupTransform.GetComponent(typeof(EnemyGroupSurround));
		// The group receives the core transform and the ST3 prefab, with maxInSurroundST truncated
		// to int as its size limit.
		enemyGroupSurround.InitGroup(playerTransform, bossCoreTransform, enemyST3Prefab, (int) maxInSurroundST, false);
	}

	/// <summary>
	/// Each call advances t. While t &lt; 1, the x and y scale are DEFAULT_SCALE + |cos(P1_BOUNCE·t
	/// + P2_BOUNCE)| · MAX_SCALE · (1 − t), a wobble whose amplitude decays linearly; at t = 0.5
	/// the amplitude is 0.35. At t ≥ 1, t resets, the scale returns to rest, and the call returns
	/// true.
	/// </summary>
	private bool Bounce()
	{
		t += Time.deltaTime;
		int result;
		if (!(t >= 1))
		{
			float scale = Mathf.Cos(P1_BOUNCE * t + P2_BOUNCE) * (MAX_SCALE * (1 - t));
			if (!(scale >= 0))
			{
				scale = -scale;
			}
			scale += DEFAULT_SCALE;
			tmpVec.x = scale;
			tmpVec.y = scale;
			tmpVec.z = DEFAULT_SCALE;
			bossTransform.localScale = tmpVec;
			result = 0;
		}
		else
		{
			t = 0;
			tmpVec.x = DEFAULT_SCALE;
			tmpVec.y = DEFAULT_SCALE;
			tmpVec.z = DEFAULT_SCALE;
			bossTransform.localScale = tmpVec;
			result = 1;
		}
		return result != 0;
	}

	/// <summary>
	/// Runs one blink cycle across frames. Alpha fades down at 4 per second to minA, where the body
	/// is clamped to minA and the tint to half of it. It then fades up at 4 per second to maxA,
	/// where the call returns true and rearms ANIM_START. Once the caller sets NONE, every call
	/// returns true.
	/// </summary>
	private bool DamageAnim(float minA, float maxA)
	{
		Color color = default(Color);
		if (damagedAnimState == BossCommon.ANIM_START)
		{
			Color bodyColor = bossRenderer.color;
			bodyColor.a = bossRenderer.color.a - Time.deltaTime * 4;
			bossRenderer.color = bodyColor;
			color = tailDXRenderer.material.GetColor("_TintColor");
			color.a -= Time.deltaTime * 4f;
			tailDXRenderer.material.SetColor("_TintColor", color);
			tailSXRenderer.material.SetColor("_TintColor", color);
			wingDXRenderer.material.SetColor("_TintColor", color);
			wingSXRenderer.material.SetColor("_TintColor", color);
			if (!(bossRenderer.color.a > minA))
			{
				damagedAnimState = BossCommon.ANIM_STOP;
				Color clampedColor = bossRenderer.color;
				clampedColor.a = minA;
				bossRenderer.color = clampedColor;
				color.a = minA * 0.5f;
				tailDXRenderer.material.SetColor("_TintColor", color);
				tailSXRenderer.material.SetColor("_TintColor", color);
				wingDXRenderer.material.SetColor("_TintColor", color);
				wingSXRenderer.material.SetColor("_TintColor", color);
			}
		}
		else if (damagedAnimState == BossCommon.ANIM_STOP)
		{
			Color bodyColor = bossRenderer.color;
			bodyColor.a = bossRenderer.color.a + Time.deltaTime * 4;
			bossRenderer.color = bodyColor;
			color = tailDXRenderer.material.GetColor("_TintColor");
			color.a += Time.deltaTime * 4f;
			tailDXRenderer.material.SetColor("_TintColor", color);
			tailSXRenderer.material.SetColor("_TintColor", color);
			wingDXRenderer.material.SetColor("_TintColor", color);
			wingSXRenderer.material.SetColor("_TintColor", color);
			if (!(bossRenderer.color.a < maxA))
			{
				damagedAnimState = BossCommon.ANIM_START;
				Color clampedColor = bossRenderer.color;
				clampedColor.a = maxA;
				bossRenderer.color = clampedColor;
				color.a = maxA;
				tailDXRenderer.material.SetColor("_TintColor", color);
				tailSXRenderer.material.SetColor("_TintColor", color);
				wingDXRenderer.material.SetColor("_TintColor", color);
				wingSXRenderer.material.SetColor("_TintColor", color);
				return true;
			}
		}
		else if (damagedAnimState == BossCommon.NONE)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Fades body and tint down at 1 per second until the body reaches minA, then clamps the body
	/// to minA and the tint to half of it, and sets NONE. It returns true at that point and on
	/// every later call.
	/// </summary>
	private bool ShieldWeakenedAnim(float minA)
	{
		if (shieldAnimState == BossCommon.ANIM_START)
		{
			Color color = tailDXRenderer.material.GetColor("_TintColor");
			Color bodyColor = bossRenderer.color;
			bodyColor.a = bossRenderer.color.a - Time.deltaTime;
			bossRenderer.color = bodyColor;
			color.a -= Time.deltaTime;
			tailDXRenderer.material.SetColor("_TintColor", color);
			tailSXRenderer.material.SetColor("_TintColor", color);
			wingDXRenderer.material.SetColor("_TintColor", color);
			wingSXRenderer.material.SetColor("_TintColor", color);
			if (!(bossRenderer.color.a > minA))
			{
				shieldAnimState = BossCommon.NONE;
				Color clampedColor = bossRenderer.color;
				clampedColor.a = minA;
				bossRenderer.color = clampedColor;
				color.a = minA * 0.5f;
				tailDXRenderer.material.SetColor("_TintColor", color);
				tailSXRenderer.material.SetColor("_TintColor", color);
				wingDXRenderer.material.SetColor("_TintColor", color);
				wingSXRenderer.material.SetColor("_TintColor", color);
				return true;
			}
		}
		else if (shieldAnimState == BossCommon.ANIM_STOP || shieldAnimState == BossCommon.NONE)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Fades the body in at 0.5 per second and the tint at 0.75 per second, returning true once the
	/// body reaches 1, where both are pinned at 1. For example, from 0.15 this takes about 1.7
	/// seconds.
	/// </summary>
	private bool ShieldStrengthenAnim()
	{
		Color color = tailDXRenderer.material.GetColor("_TintColor");
		Color bodyColor = bossRenderer.color;
		bodyColor.a = bossRenderer.color.a + Time.deltaTime * 0.5f;
		bossRenderer.color = bodyColor;
		color.a += Time.deltaTime * 0.75f;
		tailDXRenderer.material.SetColor("_TintColor", color);
		tailSXRenderer.material.SetColor("_TintColor", color);
		wingDXRenderer.material.SetColor("_TintColor", color);
		wingSXRenderer.material.SetColor("_TintColor", color);
		int result;
		if (!(bossRenderer.color.a < 1))
		{
			Color clampedColor = bossRenderer.color;
			clampedColor.a = 1;
			bossRenderer.color = clampedColor;
			color.a = 1f;
			tailDXRenderer.material.SetColor("_TintColor", color);
			tailSXRenderer.material.SetColor("_TintColor", color);
			wingDXRenderer.material.SetColor("_TintColor", color);
			wingSXRenderer.material.SetColor("_TintColor", color);
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result != 0;
	}
}
