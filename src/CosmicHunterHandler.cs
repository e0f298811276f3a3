/*
 * Drives a boss enemy through a three-phase fight. InitBoss must be called first: it copies the
 * static tuning values into instance fields, caches transforms and spawns the trail-collider
 * generator. After that, Update runs a per-frame state machine on state and subState, which take
 * BossCommon values. In phase 1 CosmicHunt chases the player in timed normal or hyper dashes, and
 * a live laser barrier touching the boss counts down phase1Res; in phase 2 the boss stops chasing
 * and spawns enemies on timers; phase 3 lasts PHASE_3_TTL seconds before BossPowerUp retunes the
 * boss by remaining HP and phase 1 restarts. The fade, pulse and flash helpers keep their progress
 * in fields and return true when finished, so callers repeat them each frame; once bossHP reaches
 * zero on a phase 3 damage frame, ClearBoss plays explosions, pushes the boss back in z, awards
 * the score and destroys the object.
 */
using UnityEngine;

[System.Serializable]
public class CosmicHunterHandler : MonoBehaviour
{

	/// <summary>
	/// Handed to the shooter in InitBoss, and written back onto the shooter by every BossPowerUp
	/// tier.
	/// </summary>
	[System.NonSerialized]
	public static float START_SHOOT_SPEED = 20.0f;
	[System.NonSerialized]
	public static float START_SHOOT_TTL = 0.25f;

	/// <summary>
	/// Chance, compared against a roll in [0,1], that CosmicHunt picks a hyper dash over a normal
	/// chase; the four bounds are the ranges, in seconds, that the chosen run length is drawn from.
	/// </summary>
	[System.NonSerialized]
	public static float START_HYPER_PROB = 0.2f;
	[System.NonSerialized]
	public static float START_MIN_HYPER_DURATION = 2.5f;
	[System.NonSerialized]
	public static float START_MAX_HYPER_DURATION = 5.0f;
	[System.NonSerialized]
	public static float START_MIN_NORMAL_DURATION = 5.0f;
	[System.NonSerialized]
	public static float START_MAX_NORMAL_DURATION = 10.0f;

	/// <summary>
	/// Laser hits needed to end phase 1 and the counter that ends phase 2; both counters are
	/// reloaded from these on each phase change. PHASE_3_TTL is the seconds phase 3 lasts before
	/// the shield regrows.
	/// </summary>
	[System.NonSerialized]
	public static int PHASE_1_RES = 3;
	[System.NonSerialized]
	public static int PHASE_2_RES = 3;
	[System.NonSerialized]
	public static float PHASE_3_TTL = 8;
	[System.NonSerialized]
	public static int BOSS_HP = 100;

	/// <summary>
	/// Phase 2 spawn intervals in seconds and per-roll probabilities; the three SP values form
	/// cumulative bands in GenerateSingleSP, and START_SP3_PGEN stays at 0, so SP3 appears only
	/// after BossPowerUp gives it a share.
	/// </summary>
	[System.NonSerialized]
	public static float START_SP_GEN_TTL = 2.0f;
	[System.NonSerialized]
	public static float START_DIM3_EXT_GEN_TTL = 3.0f;
	[System.NonSerialized]
	public static float START_SP1_PGEN = 0.8f;
	[System.NonSerialized]
	public static float START_SP2_PGEN = 0.2f;
	[System.NonSerialized]
	public static float START_SP3_PGEN;
	[System.NonSerialized]
	public static float START_DIM3_EXT_PGEN = 1;

	[System.NonSerialized]
	public static int BOSS_SCORE = 3000;

	[System.NonSerialized]
	public static float START_SPEED = 9.0f;
	/// <summary>
	/// Computed once when the class statics initialise (18 and 8 with these values); changing
	/// START_SPEED or START_ACCELERATION later does not update them.
	/// </summary>
	[System.NonSerialized]
	public static float START_HYPER_SPEED = START_SPEED * 2.0f;
	[System.NonSerialized]
	public static float START_ACCELERATION = 4.0f;
	[System.NonSerialized]
	public static float START_HYPER_ACCELERATION = START_ACCELERATION * 2.0f;

	/// <summary>
	/// Interval between explosion effects while the dead boss retreats in ClearBoss.
	/// </summary>
	[System.NonSerialized]
	public static float EXPLODE_TTL = 0.3f; // sec
	/// <summary>
	/// Bounce pulses x and y around DEFAULT_SCALE; MAX_SCALE is the extra amplitude added on top
	/// rather than a ceiling, so the highest pulse is about 4.7.
	/// </summary>
	[System.NonSerialized]
	public static float DEFAULT_SCALE = 4.0f;
	[System.NonSerialized]
	public static float MAX_SCALE = 0.7f;
	[System.NonSerialized]
	public static float BOUNCE = 4; // créscite e decréscite 2 volte per seco (sul seno)
	/// <summary>
	/// Rate and phase offset for the cosine in Bounce; with the offset at 1.5π the cosine starts at
	/// 0, so a pulse begins exactly at DEFAULT_SCALE.
	/// </summary>
	[System.NonSerialized]
	public static float P1_BOUNCE = Mathf.PI * BOUNCE;
	[System.NonSerialized]
	public static float P2_BOUNCE = Mathf.PI * 1.5f;

	/// <summary>
	/// Values for attackAnimState, the sub-machine inside CosmicHunt; SHOOT_STATE is instead
	/// written into the shooter's state field.
	/// </summary>
	[System.NonSerialized]
	public static int MOVEMENT_STATE = 1;
	[System.NonSerialized]
	public static int POST_MOVEMENT_STATE = 2;
	[System.NonSerialized]
	public static int PRE_HYPER_STATE = 3;
	[System.NonSerialized]
	public static int HYPER_STATE = 4;
	[System.NonSerialized]
	public static int POST_HYPER_STATE = 5;
	[System.NonSerialized]
	public static int SHOOT_STATE = 6;

	/// <summary>
	/// Left at its default 0; CosmicHunt treats it as the point where a new attack is rolled.
	/// </summary>
	[System.NonSerialized]
	public static int DECISION_STATE;


	public Transform enemyDIM3EXTPrefab;
  public Transform enemySP1Prefab;
  public Transform enemySP2Prefab;
	public Transform enemySP3Prefab;
	public Transform enemyShotPrefab;

	/// <summary>
	/// state holds a BossCommon phase; subState marks a pending damage or explosion within it and
	/// is reset to NONE once handled.
	/// </summary>
	public int state;
	public int subState;

	/// <summary>
	/// Working copies of the static tuning, filled in InitBoss; speed is cut to a tenth on each
	/// laser hit and multiplied back by 10 when the damage bounce ends, and BossPowerUp rewrites
	/// the probability and duration fields.
	/// </summary>
	public int phase1Res;
	public int phase2Res;
	public int bossHP;
	public float speed;
	public float hyperSpeed;
	public float acceleration;
	public float hyperAcceleration;
	public int score;
	public float hyperProb;
	public float hyperDurationMin;
  public float hyperDurationMax;
  public float normalDurationMin;
  public float normalDurationMax;

  /// <summary>
  /// Time since InitBoss, holding back the entry animation until BossCommon.STARTUP_TTL.
  /// </summary>
  private float timerWait;
	/// <summary>
	/// Counts seconds in phase 3, and is reused by ClearBoss as the timer between explosions.
	/// </summary>
	private float timerPhase3;

	/// <summary>
	/// Phase 2 spawn accumulators; the interval is subtracted rather than zeroed, so leftover time
	/// carries into the next spawn.
	/// </summary>
	private float timerSPGen;
	private float timerDIM3EXTGen;

	/// <summary>
	/// Elapsed time of the current normal or hyper run, compared against attackTimerTTL.
	/// </summary>
	private float attackTimer;

	public int damagedAnimState;
	private int shieldAnimState;
	private int attackAnimState;
	/// <summary>
	/// Progress of the current Bounce pulse in seconds, from 0 to 1, shared by every call site of
	/// Bounce.
	/// </summary>
	private float t;

	private Vector3 dirVector;
	private Vector3 tmpVec;

	private float currentSpeed;

	public CHCoreHandler scriptBossCore;
	public TrailRenderer trailRenderer;
	public WingHandler wingHandlerDXScript;
	public WingHandler wingHandlerSXScript;
	public SpriteRenderer wingHandlerDXRenderer;
	public SpriteRenderer wingHandlerSXRenderer;

	/// <summary>
	/// When the boss dies, the Collider on every entry is destroyed along with the boss's own and
	/// the core's.
	/// </summary>
	public CHCollider[] bossCollidersList;

	private float enemySP_TTL;
	private float enemyDIM3EXT_TTL;

	public CHShootHandler scriptCHSH1;
	private Transform bossCoreTransform;
	private Transform bossTransform;
	private Transform bossParent;
	private SpriteRenderer bossRenderer;

	/// <summary>
	/// Effect trails shown during normal chases and hidden during hyper dashes and in phase 2.
	/// </summary>
	public TrailRenderer[] visualTrailsFxList;

	public Transform explosionFXPrefab;

	private Transform playerTransform;

	public Transform trailControllerPrefab;
	private TrailCollidersGenerator scriptTCG;
  private float attackTimerTTL;

	private float pGenSP1;
  private float pGenSP2;
  private float pGenSP3;
  private float pGenDIM3EXT;

  /// <summary>
  /// Must run before the first Update, since every other method reads the transforms, renderers and
  /// scriptTCG cached here; it also resets all tuning values from the statics.
  /// </summary>
  public void InitBoss(Transform plt)
	{


		state = BossCommon.BORN;
		subState = BossCommon.NONE;

		phase1Res = PHASE_1_RES;
		phase2Res = PHASE_2_RES;
		bossHP = BOSS_HP;
		speed = START_SPEED;
		currentSpeed = 0;
		hyperSpeed = START_HYPER_SPEED;
		acceleration = START_ACCELERATION;
		hyperAcceleration = START_HYPER_ACCELERATION;
		score = BOSS_SCORE;
		hyperProb = START_HYPER_PROB;
		hyperDurationMin = START_MIN_HYPER_DURATION;
    hyperDurationMax = START_MAX_HYPER_DURATION;
    normalDurationMin = START_MIN_NORMAL_DURATION;
    normalDurationMax = START_MAX_NORMAL_DURATION;

    enemySP_TTL = START_SP_GEN_TTL;
		enemyDIM3EXT_TTL = START_DIM3_EXT_GEN_TTL;
		pGenSP1 = START_SP1_PGEN;
    pGenSP2 = START_SP2_PGEN;
    pGenSP3 = START_SP3_PGEN;
    pGenDIM3EXT = START_DIM3_EXT_PGEN;

    damagedAnimState = BossCommon.ANIM_START;
		shieldAnimState = BossCommon.ANIM_START;

		attackAnimState = DECISION_STATE;

		playerTransform = plt;
		bossCoreTransform = (Transform) scriptBossCore.GetComponent (typeof(Transform));
		bossTransform = (Transform) this.GetComponent (typeof(Transform));
	
		bossParent = bossTransform.parent;

		bossRenderer = (SpriteRenderer)this.GetComponent (typeof(SpriteRenderer));

		scriptBossCore.InitCore ();

		wingHandlerDXScript.InitWing (WingHandler.RIGHT);
		wingHandlerSXScript.InitWing (WingHandler.LEFT);

		// Starts the boss far back at z 300 and fully transparent; the BORN branch of Update flies
		// it in to z 40 while fading it up.
		bossTransform.localPosition = new Vector3 (bossTransform.localPosition.x, bossTransform.localPosition.y, 300);

		bossRenderer.color = new Color (bossRenderer.color.r, bossRenderer.color.g, bossRenderer.color.b, 0f);
		wingHandlerDXRenderer.color = new Color (wingHandlerDXRenderer.color.r, wingHandlerDXRenderer.color.g, wingHandlerDXRenderer.color.b, 0f);
		wingHandlerSXRenderer.color = new Color (wingHandlerSXRenderer.color.r, wingHandlerSXRenderer.color.g, wingHandlerSXRenderer.color.b, 0f);

		scriptCHSH1.InitSH (plt, START_SHOOT_TTL, START_SHOOT_SPEED);

		// EnemyGenerator's static fields mirror the boss phase and HP for code outside this class.
		EnemyGenerator.bossPhase = BossCommon.BORN;
		EnemyGenerator.bossHP = bossHP;

		Transform tmpTrailControllerTransform;
		// The trail collider generator is parented to the boss's parent, not the boss, and stays
		// off until a hyper dash turns it on in Update.
		tmpTrailControllerTransform = (Transform) Object.Instantiate (trailControllerPrefab, Vector3.zero, Quaternion.identity);
		tmpTrailControllerTransform.parent = bossParent;
		scriptTCG = (TrailCollidersGenerator)tmpTrailControllerTransform.GetComponent (typeof(TrailCollidersGenerator));
		scriptTCG.InitGenerator (bossTransform, 4.0f, 0, 0.4f, 1.3f);
		scriptTCG.enabledGen = false;
	}

	/// <summary>
	/// Updates the dash trail first, then runs one step of the phase machine; while
	/// LoopHandler.gameInPause is set nothing runs, so every timer freezes.
	/// </summary>
	public void Update()
	{
		if (LoopHandler.gameInPause)
			return;
		
		// While dashing, trail length grows 2 per second up to 8, and timeStep shrinks as the boss
		// speeds up; the +0.1 keeps it finite at speed 0, e.g. currentSpeed 18 gives 1.5 / 18.1 ≈
		// 0.083.
		if (attackAnimState == HYPER_STATE) {
			if (!trailRenderer.enabled) {
				trailRenderer.enabled = true;
				scriptTCG.enabledGen = true;
			}
			if (trailRenderer.enabled) {
				if (trailRenderer.time < 8)
					trailRenderer.time += 2 * Time.deltaTime;
				else if (trailRenderer.time > 8)
					trailRenderer.time = 8;

				scriptTCG.timeStep = 1.5f / (currentSpeed + 0.1f);

			}
		} else if (attackAnimState == POST_HYPER_STATE && trailRenderer.enabled) {
			// After a dash the trail shrinks at 8 per second and the collider lifetimes follow at
			// half its length, so the hazard fades with the visible trail; generation stops at
			// once.
			if (trailRenderer.time > 0)
				trailRenderer.time -= 8 * Time.deltaTime;
			else if (trailRenderer.time <= 0) {
				trailRenderer.time = 0;
				trailRenderer.enabled = false;
			}
			scriptTCG.SetTimeToLives (trailRenderer.time * 0.5f);

			if (scriptTCG.enabledGen)
				scriptTCG.enabledGen = false;
		} else {
			// In any other attack state the trail and its colliders are cleared immediately.
			trailRenderer.time = 0;
			scriptTCG.SetTimeToLives (0);
			trailRenderer.enabled = false;
			scriptTCG.enabledGen = false;
		}

		// Entry: after STARTUP_TTL the boss closes in at 125% of its remaining depth per second,
		// e.g. from z 300 with a 0.02 s frame it moves 7.5 to 292.5, so it slows as it nears 40
		// and is then clamped there.
		if (state == BossCommon.BORN) {
			timerWait += Time.deltaTime;
			if (timerWait >= BossCommon.STARTUP_TTL) {
				if (bossTransform.localPosition.z > 40) {
					if (bossRenderer.color.a < 1) {
						bossRenderer.color = new Color (bossRenderer.color.r, bossRenderer.color.g, bossRenderer.color.b, bossRenderer.color.a + Time.deltaTime);
						wingHandlerDXRenderer.color = new Color (wingHandlerDXRenderer.color.r, wingHandlerDXRenderer.color.g, wingHandlerDXRenderer.color.b, wingHandlerDXRenderer.color.a + Time.deltaTime);
						wingHandlerSXRenderer.color = new Color (wingHandlerSXRenderer.color.r, wingHandlerSXRenderer.color.g, wingHandlerSXRenderer.color.b, wingHandlerSXRenderer.color.a + Time.deltaTime);
					}
					bossTransform.localPosition = new Vector3 (bossTransform.localPosition.x, bossTransform.localPosition.y, bossTransform.localPosition.z - Time.deltaTime * bossTransform.localPosition.z * 1.25f);
					if (bossTransform.localPosition.z < 40) {
						bossTransform.localPosition = new Vector3 (bossTransform.localPosition.x, bossTransform.localPosition.y, 40);
					}
				} else {
					// At z 40 the boss pulses until Bounce reports a full second done, then the
					// fight starts at full opacity.
					if (Bounce ()) {
						state = BossCommon.LIVE_PHASE_1;
						EnemyGenerator.bossPhase = BossCommon.LIVE_PHASE_1;

						bossRenderer.color = new Color (bossRenderer.color.r, bossRenderer.color.g, bossRenderer.color.b, 1f);
						wingHandlerDXRenderer.color = new Color (wingHandlerDXRenderer.color.r, wingHandlerDXRenderer.color.g, wingHandlerDXRenderer.color.b, 1f);
						wingHandlerSXRenderer.color = new Color (wingHandlerSXRenderer.color.r, wingHandlerSXRenderer.color.g, wingHandlerSXRenderer.color.b, 1f);

						if (LoopHandler.gameSoundsFXOn != 0)
							AudioManager.PlaySoundFX (AudioManager.BOSS_ROAR);
					}
				}
			}
		} else if (state == BossCommon.LIVE_PHASE_1) {
			// After a laser hit the boss is held still (currentSpeed is zeroed every frame) and
			// stops shooting. The hit resolves only when the flash has ended and Bounce returns
			// true; Bounce returns true only on the frame a pulse completes, so a flash still
			// running then starts another one-second pulse.
			if (subState == BossCommon.DAMAGED_PHASE_1) {
				scriptCHSH1.state = BossCommon.NONE;

				if (DamageAnim (0.47f, 1))
					damagedAnimState = BossCommon.NONE;
				
				if (Bounce () && damagedAnimState == BossCommon.NONE) {

					// With phase1Res at 0, phase 1 ends: the trails are hidden and three enemy
					// shots leave the core with delays of 0.35, 0.70 and 1.05 s.
					if (phase1Res == 0) {
						state = BossCommon.LIVE_PHASE_2;
						EnemyGenerator.bossPhase = BossCommon.LIVE_PHASE_2;
						shieldAnimState = BossCommon.ANIM_START;

						phase1Res = PHASE_1_RES;

						foreach (TrailRenderer trailFx1 in visualTrailsFxList) {
							trailFx1.gameObject.SetActive (false);
						}

						float delay = 0;
						for (int i = 0; i < 3; i++) {
							delay += 0.35f;
							Transform tmpEnemyTransform;
							EnemyShot tmpCHEnemyShotHandler;
							tmpEnemyTransform = (Transform)Object.Instantiate (enemyShotPrefab, bossCoreTransform.position, enemyShotPrefab.rotation);
							tmpEnemyTransform.parent = bossParent;
							tmpCHEnemyShotHandler = (EnemyShot)tmpEnemyTransform.GetComponent (typeof(EnemyShot));
							tmpCHEnemyShotHandler.InitEnemyShotHandler (delay, playerTransform);
						}
					}


					subState = BossCommon.NONE;
					// Reverses the 0.1 factor applied in OnTriggerStay2D; the two must stay paired
					// or speed drifts with every hit.
					speed *= 10;
				}

				currentSpeed = 0;
			} else if (PlayerHandler.state != PlayerHandler.DEAD)
				CosmicHunt ();
		} else if (state == BossCommon.LIVE_PHASE_2) {

			// CosmicHunt does not run in phase 2, so an unfinished dash is switched to POST_HYPER
			// here to let the trail block fade it; its wing rotation resumes only when CosmicHunt
			// runs again in phase 1.
			if (attackAnimState == HYPER_STATE) {
				attackAnimState = POST_HYPER_STATE;
				currentSpeed = 0;
			}
				
			// DAMAGED_PHASE_2 is set outside this method; this is the same flash-plus-bounce wait
			// as in phase 1 but at lower alpha, and phase2Res at 0 opens phase 3 with both spawn
			// timers reset.
			if (subState == BossCommon.DAMAGED_PHASE_2) {
				if (DamageAnim (0.15f, 0.35f))
					damagedAnimState = BossCommon.NONE;
				if (Bounce () && damagedAnimState == BossCommon.NONE) {
					if (phase2Res == 0) {
						state = BossCommon.LIVE_PHASE_3;
						EnemyGenerator.bossPhase = BossCommon.LIVE_PHASE_3;
						shieldAnimState = BossCommon.ANIM_START;

						phase2Res = PHASE_2_RES;

						timerSPGen = 0;
						timerDIM3EXTGen = 0;
					} 
					subState = BossCommon.NONE;
				}
			} else {
				// Without damage, the shield fades once down to 0.35 after each phase change.
				if (shieldAnimState != BossCommon.NONE)
					ShieldWeakenedAnim (0.35f);
			}

			// Spawning runs on every phase 2 frame, damaged or not; with the start values an SP
			// roll comes every 2 s and a DIM roll every 3 s.
			timerSPGen += Time.deltaTime;
			if (timerSPGen >= enemySP_TTL) {
				timerSPGen -= enemySP_TTL;
				GenerateSingleSP ();
			}

			timerDIM3EXTGen += Time.deltaTime;
			if (timerDIM3EXTGen >= enemyDIM3EXT_TTL) {
				timerDIM3EXTGen -= enemyDIM3EXT_TTL;
				GenerateSingleDIM ();
			}
		} else if (state == BossCommon.LIVE_PHASE_3) {
			// After PHASE_3_TTL the shield regrows, and only once alpha reaches 1 does the boss
			// return to phase 1, retuned by BossPowerUp for its current HP.
			timerPhase3 += Time.deltaTime;
			if (timerPhase3 >= PHASE_3_TTL)
				if (ShieldStrengthenAnim ()) {
					timerPhase3 = 0;
					scriptBossCore.ClearCore ();

					state = BossCommon.LIVE_PHASE_1;
					EnemyGenerator.bossPhase = BossCommon.LIVE_PHASE_1;
					subState = BossCommon.NONE;
					BossPowerUp ();

					foreach (TrailRenderer trailFx1 in visualTrailsFxList) {
						trailFx1.gameObject.SetActive (true);
					}
					if (LoopHandler.gameSoundsFXOn != 0)
						AudioManager.PlaySoundFX (AudioManager.BOSS_ROAR);
				}
			
			// HP is checked only on a phase 3 damage frame, and a non-fatal hit just clears the
			// marker; at zero or below ClearBoss starts the explosion sequence, and later frames
			// reach it through the DEAD branch.
			if (subState == BossCommon.DAMAGED_PHASE_3)
				if (bossHP <= 0) {
					bossHP = 0;
					EnemyGenerator.bossHP = bossHP;
					subState = BossCommon.EXPLODE;
					ClearBoss ();
				} else
					subState = BossCommon.NONE;
			else {
				if (shieldAnimState != BossCommon.NONE)
					ShieldWeakenedAnim (0.15f);
			}
			
		} else if (state == BossCommon.DEAD)
			ClearBoss ();
	}

	/// <summary>
	/// Runs every frame once the boss is dead. The first call switches to DEAD, stops the shooter
	/// and the trail generator, and destroys the colliders so no more trigger events reach the
	/// boss; later calls only animate.
	/// </summary>
	public void ClearBoss ()
	{
		if (state != BossCommon.DEAD) {
			timerPhase3 = 0;
			state = BossCommon.DEAD;
			EnemyGenerator.bossPhase = BossCommon.DEAD;

			scriptCHSH1.state = BossCommon.NONE;
			scriptTCG.ClearGenerator ();

			Destroy (this.GetComponent<Collider> ());
			Destroy (scriptBossCore.GetComponent<Collider> ());
			foreach (CHCollider tmpCHCollider in bossCollidersList) {
				Destroy (tmpCHCollider.GetComponent<Collider> ());
			}
		}

		// The leftover trail shrinks at 10 per second and is switched off at zero.
		trailRenderer.time -= Time.deltaTime * 10;
		if (trailRenderer.time <= 0)
			trailRenderer.enabled = false;
		
		// With no explosion pending, or when InGameHandler.state is not NEED_UPDATE, the boss
		// fades at 1 alpha per second and is destroyed without scoring; leaving NEED_UPDATE
		// mid-explosion also drops into this path.
		if (subState != BossCommon.EXPLODE || InGameHandler.state != InGameHandler.NEED_UPDATE) {
			if (subState == BossCommon.EXPLODE)
				subState = BossCommon.NONE;

			bossRenderer.color = new Color (bossRenderer.color.r, bossRenderer.color.g, bossRenderer.color.b, bossRenderer.color.a - Time.deltaTime);
			wingHandlerDXRenderer.color = new Color (wingHandlerDXRenderer.color.r, wingHandlerDXRenderer.color.g, wingHandlerDXRenderer.color.b, wingHandlerDXRenderer.color.a - Time.deltaTime);
			wingHandlerSXRenderer.color = new Color (wingHandlerSXRenderer.color.r, wingHandlerSXRenderer.color.g, wingHandlerSXRenderer.color.b, wingHandlerSXRenderer.color.a - Time.deltaTime);

			if (bossRenderer.color.a <= 0)
				Object.Destroy (this.gameObject);
		} else if (subState == BossCommon.EXPLODE) {
			// timerPhase3 was zeroed on the first call, so the first blast comes EXPLODE_TTL after
			// death and then one follows every EXPLODE_TTL.
			timerPhase3 += Time.deltaTime;
			if (timerPhase3 >= EXPLODE_TTL) {
				timerPhase3 = 0;
				Transform tmpEnemyExplosionTransform;
				tmpEnemyExplosionTransform = (Transform)Object.Instantiate (explosionFXPrefab, bossCoreTransform.position, explosionFXPrefab.rotation);
				tmpEnemyExplosionTransform.parent = bossParent;

				if (LoopHandler.gameSoundsFXOn != 0)
					AudioManager.Play3DSoundFX (AudioManager.BOSS_EXPLODE, bossTransform.position - new Vector3 (0, 0, 20));

			}

			// Retreat: z grows 40% per second up to 50, then 20% per second up to 200; from z 40
			// this takes about 0.56 s and then about 6.9 s, with alpha rising in the first stretch
			// and falling in the second.
			if (bossTransform.localPosition.z < 50) {
				bossTransform.localPosition = new Vector3 (bossTransform.localPosition.x, bossTransform.localPosition.y, bossTransform.localPosition.z + Time.deltaTime * bossTransform.localPosition.z * 0.4f);

				if (bossRenderer.color.a < 1) {
					bossRenderer.color = new Color (bossRenderer.color.r, bossRenderer.color.g, bossRenderer.color.b, bossRenderer.color.a + Time.deltaTime * 2.0f);
					wingHandlerDXRenderer.color = new Color (wingHandlerDXRenderer.color.r, wingHandlerDXRenderer.color.g, wingHandlerDXRenderer.color.b, wingHandlerDXRenderer.color.a + Time.deltaTime * 2.0f);
					wingHandlerSXRenderer.color = new Color (wingHandlerSXRenderer.color.r, wingHandlerSXRenderer.color.g, wingHandlerSXRenderer.color.b, wingHandlerSXRenderer.color.a + Time.deltaTime * 2.0f);
				}
			} else if (bossTransform.localPosition.z < 200) {
				bossTransform.localPosition = new Vector3 (bossTransform.localPosition.x, bossTransform.localPosition.y, bossTransform.localPosition.z + Time.deltaTime * bossTransform.localPosition.z * 0.2f);
				if (bossRenderer.color.a > 0) {
					bossRenderer.color = new Color (bossRenderer.color.r, bossRenderer.color.g, bossRenderer.color.b, bossRenderer.color.a - Time.deltaTime);
					wingHandlerDXRenderer.color = new Color (wingHandlerDXRenderer.color.r, wingHandlerDXRenderer.color.g, wingHandlerDXRenderer.color.b, wingHandlerDXRenderer.color.a - Time.deltaTime);
					wingHandlerSXRenderer.color = new Color (wingHandlerSXRenderer.color.r, wingHandlerSXRenderer.color.g, wingHandlerSXRenderer.color.b, wingHandlerSXRenderer.color.a - Time.deltaTime);
				}

				// Score and the end of the boss level happen only here, on the frame z reaches
				// 200.
				if (bossTransform.localPosition.z >= 200) {
					ScoreHandler.ComputeScore (score, false, true);
					EnemyGenerator.isBossLevel = false;
					if (LoopHandler.gameSoundsFXOn != 0)
						AudioManager.PlaySoundFX (AudioManager.BOSS_ROAR);
					Object.Destroy (this.gameObject);
				}
			}
		}
	}

	/// <summary>
	/// Called on every physics step while overlapping, so the subState check makes one barrier
	/// contact count as a single hit until Update resolves the damage.
	/// </summary>
	public void OnTriggerStay2D(Collider2D other)
		{

			LaserBarrier tmpLaserBarrier;
			tmpLaserBarrier = (LaserBarrier)other.GetComponent (typeof(LaserBarrier));
			if (tmpLaserBarrier != null) {
				// Only a LIVE barrier hurts, and only in phase 1.
				if (tmpLaserBarrier.state == LaserBarrier.LIVE && state == BossCommon.LIVE_PHASE_1 && subState != BossCommon.DAMAGED_PHASE_1) {
					subState = BossCommon.DAMAGED_PHASE_1;
					damagedAnimState = BossCommon.ANIM_START;

					// Each hit slows the chase to a tenth and uses up one of phase1Res.
					speed *= 0.1f;
					phase1Res--;

					tmpLaserBarrier.scriptEBG.ClearEntityBarrierGroup ();

					Transform tmpEnemyExplosionTransform;
					tmpEnemyExplosionTransform = (Transform)Object.Instantiate (explosionFXPrefab, bossCoreTransform.position, explosionFXPrefab.rotation);
					tmpEnemyExplosionTransform.parent = bossParent;
					if (LoopHandler.gameSoundsFXOn != 0)
						AudioManager.PlaySoundFX (AudioManager.BOSS_LASER_DAMAGE);
					if (LoopHandler.gameSoundsFXOn != 0)
						AudioManager.PlaySoundFX (AudioManager.BOSS_ROAR);

				}
			} else {

				// Any other collider in phase 1 is handled as player contact. An active shield
				// (BORN or LIVE) absorbs it and is set to explode unless the player is a ghost,
				// and the player survives; otherwise a non-ghost player is killed. In other phases
				// contact does nothing.
				if (state == BossCommon.LIVE_PHASE_1)
					if (PlayerHandler.state != PlayerHandler.DEAD)
						if (ShieldFXHandler.state == ShieldFXHandler.BORN || ShieldFXHandler.state == ShieldFXHandler.LIVE) {
							if (!PlayerHandler.isGhost)
								ShieldFXHandler.subState = ShieldFXHandler.TO_EXPLODE;
							return;
						}

				if (state == BossCommon.LIVE_PHASE_1)
					if (PlayerHandler.state != PlayerHandler.DEAD)
						if (!PlayerHandler.isGhost)
							PlayerHandler.state = PlayerHandler.DEAD;
			}
		}


	/// <summary>
	/// Runs one attackAnimState step per frame: DECISION rolls normal or hyper, MOVEMENT and HYPER
	/// run for a random duration, POST_MOVEMENT slows and fires, and PRE_HYPER and POST_HYPER wait
	/// for the wing animations. Each state turns the boss toward the player at up to 200 degrees
	/// per second and moves it straight along the player direction, not its facing, unless the
	/// player is a ghost.
	/// </summary>
	private void CosmicHunt ()
		{
			// The decision is a separate if, so the chosen state already runs this frame; with
			// hyperProb 0.2, a roll of 0.15 starts a hyper dash and 0.5 a normal chase.
			if (attackAnimState == DECISION_STATE) {
				float randomVal = Random.Range (0.0f, 1.0f);

				if (randomVal <= hyperProb) {
					attackAnimState = PRE_HYPER_STATE;
					attackTimerTTL = Random.Range (hyperDurationMin, hyperDurationMax);
					attackTimer = 0;

					foreach (TrailRenderer trailFx1 in visualTrailsFxList) {
						trailFx1.gameObject.SetActive (false);
					}
				} else {
					attackAnimState = MOVEMENT_STATE;
					attackTimerTTL = Random.Range (normalDurationMin, normalDurationMax);
					attackTimer = 0;

					foreach (TrailRenderer trailFx1 in visualTrailsFxList) {
						trailFx1.gameObject.SetActive (true);
					}
				}

			}
			if (attackAnimState == MOVEMENT_STATE) {


				// Speed ramps up by acceleration each frame and is clamped only on the next frame
				// after it passes speed.
				if (currentSpeed < speed) {
					currentSpeed += acceleration * Time.deltaTime;
				} else if (currentSpeed > speed)
					currentSpeed = speed;

				if (attackTimer >= attackTimerTTL) {
					attackAnimState = POST_MOVEMENT_STATE;
				} else
					attackTimer += Time.deltaTime;

				dirVector = (playerTransform.position - bossTransform.position).normalized;

				// The negated oriented angle is applied as the z rotation, capped per frame: with
				// a 0.02 s frame the cap is 4 degrees, so a 30-degree error turns 4 and a 3-degree
				// error turns 3.
				float angle = -GameUtility.ComputeOrientedAngleSlow2 (dirVector, bossTransform.up);
				float maxAngle = (200 * Time.deltaTime);

				if (Mathf.Abs (angle) >= maxAngle) {
					bossTransform.Rotate (0, 0, Mathf.Sign (angle) * maxAngle);
				} else {
					bossTransform.Rotate (0, 0, angle);
				}

				if (!PlayerHandler.isGhost) {
					float smoothedSpeed = (currentSpeed * Time.deltaTime);
					bossTransform.position = bossTransform.position + dirVector * smoothedSpeed;
				}
			} else if (attackAnimState == POST_MOVEMENT_STATE) {

				// Firing starts once speed falls to half of START_SPEED (4.5, whatever speed is
				// now) and stops when the boss halts; from 9 at acceleration 4 that is about 1.1 s
				// of coasting, then about 1.1 s of shooting.
				if (currentSpeed <= START_SPEED * 0.5f)
					scriptCHSH1.state = SHOOT_STATE;

				if (currentSpeed > 0)
					currentSpeed -= acceleration * Time.deltaTime;
				else if (currentSpeed <= 0) {
					attackAnimState = DECISION_STATE;
					currentSpeed = 0;
					scriptCHSH1.state = BossCommon.NONE;
				}

				dirVector = (playerTransform.position - bossTransform.position).normalized;

				float angle = -GameUtility.ComputeOrientedAngleSlow2 (dirVector, bossTransform.up);
				float maxAngle = (200 * Time.deltaTime);

				if (Mathf.Abs (angle) >= maxAngle) {
					bossTransform.Rotate (0, 0, Mathf.Sign (angle) * maxAngle);
				} else {
					bossTransform.Rotate (0, 0, angle);
				}

				if (!PlayerHandler.isGhost) {
					float smoothedSpeed = (currentSpeed * Time.deltaTime);
					bossTransform.position = bossTransform.position + dirVector * smoothedSpeed;
				}

			} else if (attackAnimState == PRE_HYPER_STATE) {

				// Speeds up to hyperSpeed while both wings rotate. The two RotateWing calls are
				// separate so both run each frame, and HYPER starts only when both return true;
				// attackTimer is not advanced here, so the dash duration counts from HYPER.
				if (currentSpeed < hyperSpeed) {
					currentSpeed += hyperAcceleration * Time.deltaTime;
				} else if (currentSpeed > hyperSpeed)
					currentSpeed = hyperSpeed;

				bool resultDX = wingHandlerDXScript.RotateWing (50);
				bool resultSX = wingHandlerSXScript.RotateWing (50);

				if (resultDX == true) {
					if (resultSX == true) {
						attackAnimState = HYPER_STATE;
					}
				}

				dirVector = (playerTransform.position - bossTransform.position).normalized;

				float angle = -GameUtility.ComputeOrientedAngleSlow2 (dirVector, bossTransform.up);
				float maxAngle = (200 * Time.deltaTime);

				if (Mathf.Abs (angle) >= maxAngle) {
					bossTransform.Rotate (0, 0, Mathf.Sign (angle) * maxAngle);
				} else {
					bossTransform.Rotate (0, 0, angle);
				}

				if (!PlayerHandler.isGhost) {
					float smoothedSpeed = (currentSpeed * Time.deltaTime);
					bossTransform.position = bossTransform.position + dirVector * smoothedSpeed;
				}

			} else if (attackAnimState == HYPER_STATE) {

				if (currentSpeed < hyperSpeed) {
					currentSpeed += hyperAcceleration * Time.deltaTime;
				} else if (currentSpeed > hyperSpeed)
					currentSpeed = hyperSpeed;

				if (attackTimer >= attackTimerTTL) {
					attackAnimState = POST_HYPER_STATE;
				} else
					attackTimer += Time.deltaTime;

				dirVector = (playerTransform.position - bossTransform.position).normalized;

				float angle = -GameUtility.ComputeOrientedAngleSlow2 (dirVector, bossTransform.up);
				float maxAngle = (200 * Time.deltaTime);

				if (Mathf.Abs (angle) >= maxAngle) {
					bossTransform.Rotate (0, 0, Mathf.Sign (angle) * maxAngle);
				} else {
					bossTransform.Rotate (0, 0, angle);
				}

				if (!PlayerHandler.isGhost) {
					float smoothedSpeed = (currentSpeed * Time.deltaTime);
					bossTransform.position = bossTransform.position + dirVector * smoothedSpeed;
				}

			} else if (attackAnimState == POST_HYPER_STATE) {

				// Slows with the normal acceleration while the wings rotate back; the next
				// decision can come before the boss stops, leaving MOVEMENT to clamp any excess
				// speed.
				if (currentSpeed > 0)
					currentSpeed -= acceleration * Time.deltaTime;
				else if (currentSpeed < 0) {
					currentSpeed = 0;
				}

				bool resultDX = wingHandlerDXScript.RotateWing (-50);
				bool resultSX = wingHandlerSXScript.RotateWing (-50);

				if (resultDX == true) {
					if (resultSX == true) {
						attackAnimState = DECISION_STATE;
					}
				}

				dirVector = (playerTransform.position - bossTransform.position).normalized;

				float angle = -GameUtility.ComputeOrientedAngleSlow2 (dirVector, bossTransform.up);
				float maxAngle = (200 * Time.deltaTime);

				if (Mathf.Abs (angle) >= maxAngle) {
					bossTransform.Rotate (0, 0, Mathf.Sign (angle) * maxAngle);
				} else {
					bossTransform.Rotate (0, 0, angle);
				}

				if (!PlayerHandler.isGhost) {
					float smoothedSpeed = (currentSpeed * Time.deltaTime);
					bossTransform.position = bossTransform.position + dirVector * smoothedSpeed;
				}
			}
		}

	/// <summary>
	/// Retunes the boss by remaining HP each time phase 3 ends: lower HP brings more hyper dashes,
	/// shorter chases, faster phase 2 spawns and more SP2 and SP3. Above 75 nothing changes, so
	/// earlier values stay; every tier resets the shooter's interval and speed to the start values.
	/// E.g. bossHP 40 selects the ≤50 tier: hyperProb 0.6 and an SP roll every 1.5 s.
	/// </summary>
	void BossPowerUp ()
  {
    if (bossHP <= 25)
    {
      hyperProb = 0.7f;
      normalDurationMin = 2.5f;
      normalDurationMax = 5.0f;

            
      hyperDurationMin = 4.0f;
      hyperDurationMax = 8.0f;
            
			enemySP_TTL = 1.25f;
      enemyDIM3EXT_TTL = 1.70f;
			pGenSP1 = 0.4f;
      pGenSP2 = 0.3f;
      pGenSP3 = 0.3f;
      pGenDIM3EXT = START_DIM3_EXT_PGEN;

      scriptCHSH1.attackTimerTTL = START_SHOOT_TTL;
      scriptCHSH1.shootSpeed = START_SHOOT_SPEED;
    }
    else if (bossHP <= 50)
    {
      hyperProb = 0.6f;
      normalDurationMin = 3.0f;
      normalDurationMax = 6.0f;

      hyperDurationMin = 4.0f;
      hyperDurationMax = 8.0f;
      enemySP_TTL = 1.5f; enemyDIM3EXT_TTL = 2.1f;
      pGenSP1 = 0.5f; pGenSP2 = 0.25f; pGenSP3 = 0.25f; pGenDIM3EXT = START_DIM3_EXT_PGEN;
      scriptCHSH1.attackTimerTTL = START_SHOOT_TTL;
      scriptCHSH1.shootSpeed = START_SHOOT_SPEED;
    }
    else if (bossHP <= 75)
    {
      hyperProb = 0.4f;
      normalDurationMin = 4.0f;
      normalDurationMax = 8.0f;

      hyperDurationMin = 3.0f;
      hyperDurationMax = 6.0f;
      enemySP_TTL = 1.75f; enemyDIM3EXT_TTL = 2.6f;
      pGenSP1 = 0.7f; pGenSP2 = START_SP2_PGEN; pGenSP3 = 0.1f; pGenDIM3EXT = START_DIM3_EXT_PGEN;
      scriptCHSH1.attackTimerTTL = START_SHOOT_TTL;
      scriptCHSH1.shootSpeed = START_SHOOT_SPEED;
    }
  }

	/// <summary>
	/// Picks one special enemy by cumulative bands of Random.value: (0, p1] gives SP1, (p1, p2]
	/// SP2, (p2, p3] SP3, and anything else nothing. With the start values 0.8/0.2/0, a roll of 0.5
	/// gives SP1 and 0.9 gives SP2; rolls above the sum, or exactly 0, spawn nothing.
	/// </summary>
	void GenerateSingleSP ()
	{
    Transform prefab = null;
    int enemySP;
    float value = Random.value;
    float p1 = pGenSP1;
    float p2 = p1 + pGenSP2;
    float p3 = p2 + pGenSP3;

    if ((pGenSP1 != 0) && (value > 0) && (value <= p1))
    {
      prefab = enemySP1Prefab;
      enemySP = EnemySpecial.SP_1;
    }
    else if ((pGenSP2 != 0) && (value > p1) && (value <= p2))
    {
      prefab = enemySP2Prefab;
      enemySP = EnemySpecial.SP_2;
    }
    else if ((pGenSP3 != 0) && (value > p2) && (value <= p3))
    {
      prefab = enemySP3Prefab;
      enemySP = EnemySpecial.SP_3;
    }
    else
      return;

    // Spawns within a radius of 5 of the core in x and y, at the prefab's own z, under the boss's
    // parent.
    Vector2 tmpVector = Random.insideUnitCircle;
    tmpVector *= 5;
		float newPosX = bossCoreTransform.position.x +tmpVector.x;
		float newPosY = bossCoreTransform.position.y + tmpVector.y;

    Vector3 position = new Vector3(newPosX, newPosY, prefab.position.z);
		Transform tmpEnemyTransform;
		EnemySpecial tmpCHEnemyHandler;
		tmpEnemyTransform = (Transform)Object.Instantiate (prefab, position, prefab.rotation);
		tmpEnemyTransform.parent = bossParent;
		tmpCHEnemyHandler = (EnemySpecial)tmpEnemyTransform.GetComponent (typeof(EnemySpecial));
    tmpCHEnemyHandler.InitEnemy(playerTransform, enemySP);
	}

  /// <summary>
  /// A single probability decides whether a DIM_3 spiral enemy appears at the core's x and y; with
  /// pGenDIM3EXT at 1, every roll above 0 spawns one.
  /// </summary>
  void GenerateSingleDIM()
  {
    Transform prefab = null;
    int enemyType;
    int enemyMove;
    float value = Random.value;
    float p = pGenDIM3EXT;

    if ((pGenDIM3EXT != 0) && (value > 0) && (value <= p))
    {
      prefab = enemyDIM3EXTPrefab;
      enemyType = EnemyDimensional.DIM_3;
      enemyMove = EnemyDimensional.MOVE_SPIRAL_EXT;
    }
    else
      return;

    float newPosX = bossCoreTransform.position.x;
		float newPosY =bossCoreTransform.position.y;

    Vector3 position = new Vector3(newPosX, newPosY, prefab.position.z);

		Transform tmpEnemyTransform;
		EnemyDimensional tmpCHEnemyDIMHandler;
		tmpEnemyTransform = (Transform)Object.Instantiate (prefab, position, prefab.rotation);
		tmpEnemyTransform.parent = bossParent;
		tmpCHEnemyDIMHandler = (EnemyDimensional)tmpEnemyTransform.GetComponent (typeof(EnemyDimensional));
		tmpCHEnemyDIMHandler.InitEnemy (playerTransform, enemyType, enemyMove, 0, false);
  }

  // det la funzione che fa pulsare il BOSS
  bool Bounce ()
	{
		// One pulse lasts one second of accumulated frames, with x and y scale = DEFAULT_SCALE +
		// |cos(4πt + 1.5π)| × 0.7 × (1 − t): 4.0 at t 0, about 4.61 at t 0.125, and the swing
		// shrinks to nothing by t 1. Returns true only on the frame t reaches 1, after restoring
		// the base scale and zeroing t.
		t += Time.deltaTime;
		if (t >= 1) {
			t = 0;
			tmpVec.x = DEFAULT_SCALE;
			tmpVec.y = DEFAULT_SCALE;
			tmpVec.z = DEFAULT_SCALE;
			bossTransform.localScale = tmpVec;
			return true;
		}
		float v = (P1_BOUNCE * t) + P2_BOUNCE;
		float u = Mathf.Cos (v) * (MAX_SCALE * (1 - t));
		if (u < 0)
			u *= (-1);
		u += DEFAULT_SCALE;
		tmpVec.x = u;
		tmpVec.y = u;
		tmpVec.z = DEFAULT_SCALE;
		bossTransform.localScale = tmpVec;
		return false;
	}

  /// <summary>
  /// A two-step flash driven by damagedAnimState: alpha falls 4 per second to minA, then rises 4
  /// per second to maxA, returning true once at the top and resetting to ANIM_START, so the caller
  /// must set NONE to stop it; in NONE it keeps returning true. From 1 down to 0.47 and back takes
  /// about 0.27 s, and the wings are snapped to the same end values.
  /// </summary>
  private bool DamageAnim (float minA, float maxA)
	{
		if (damagedAnimState == BossCommon.ANIM_START) {
			float a = bossRenderer.color.a - Time.deltaTime * 4;
			bossRenderer.color = new Color (bossRenderer.color.r, bossRenderer.color.g, bossRenderer.color.b, a);
			wingHandlerDXRenderer.color = new Color (wingHandlerDXRenderer.color.r, wingHandlerDXRenderer.color.g, wingHandlerDXRenderer.color.b, wingHandlerDXRenderer.color.a - Time.deltaTime * 4);
			wingHandlerSXRenderer.color = new Color (wingHandlerSXRenderer.color.r, wingHandlerSXRenderer.color.g, wingHandlerSXRenderer.color.b, wingHandlerSXRenderer.color.a - Time.deltaTime * 4);

			if (bossRenderer.color.a <= minA) {
				damagedAnimState = BossCommon.ANIM_STOP;
				bossRenderer.color = new Color (bossRenderer.color.r, bossRenderer.color.g, bossRenderer.color.b, minA);
				wingHandlerDXRenderer.color = new Color (wingHandlerDXRenderer.color.r, wingHandlerDXRenderer.color.g, wingHandlerDXRenderer.color.b, minA);
				wingHandlerSXRenderer.color = new Color (wingHandlerSXRenderer.color.r, wingHandlerSXRenderer.color.g, wingHandlerSXRenderer.color.b, minA);
			}
		} else if (damagedAnimState == BossCommon.ANIM_STOP) {
			float a = bossRenderer.color.a + Time.deltaTime * 4;
			bossRenderer.color = new Color (bossRenderer.color.r, bossRenderer.color.g, bossRenderer.color.b, a);
			wingHandlerDXRenderer.color = new Color (wingHandlerDXRenderer.color.r, wingHandlerDXRenderer.color.g, wingHandlerDXRenderer.color.b, wingHandlerDXRenderer.color.a + Time.deltaTime * 4);
			wingHandlerSXRenderer.color = new Color (wingHandlerSXRenderer.color.r, wingHandlerSXRenderer.color.g, wingHandlerSXRenderer.color.b, wingHandlerSXRenderer.color.a + Time.deltaTime * 4);

			if (bossRenderer.color.a >= maxA) {
				damagedAnimState = BossCommon.ANIM_START;
				bossRenderer.color = new Color (bossRenderer.color.r, bossRenderer.color.g, bossRenderer.color.b, maxA);
				wingHandlerDXRenderer.color = new Color (wingHandlerDXRenderer.color.r, wingHandlerDXRenderer.color.g, wingHandlerDXRenderer.color.b, maxA);
				wingHandlerSXRenderer.color = new Color (wingHandlerSXRenderer.color.r, wingHandlerSXRenderer.color.g, wingHandlerSXRenderer.color.b, maxA);
				return true;
			}
		} else if (damagedAnimState == BossCommon.NONE) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// Fades body and wings at 1 alpha per second down to minA, then sets shieldAnimState to NONE;
	/// e.g. going from 1 to 0.35 takes 0.65 s.
	/// </summary>
	private bool ShieldWeakenedAnim (float minA)
	{
		if (shieldAnimState == BossCommon.ANIM_START) {
			float a = bossRenderer.color.a - Time.deltaTime;
			bossRenderer.color = new Color (bossRenderer.color.r, bossRenderer.color.g, bossRenderer.color.b, a);
			wingHandlerDXRenderer.color = new Color (wingHandlerDXRenderer.color.r, wingHandlerDXRenderer.color.g, wingHandlerDXRenderer.color.b, wingHandlerDXRenderer.color.a - Time.deltaTime);
			wingHandlerSXRenderer.color = new Color (wingHandlerSXRenderer.color.r, wingHandlerSXRenderer.color.g, wingHandlerSXRenderer.color.b, wingHandlerSXRenderer.color.a - Time.deltaTime);

			if (bossRenderer.color.a <= minA) {
				shieldAnimState = BossCommon.NONE;
				bossRenderer.color = new Color (bossRenderer.color.r, bossRenderer.color.g, bossRenderer.color.b, minA);
				wingHandlerDXRenderer.color = new Color (wingHandlerDXRenderer.color.r, wingHandlerDXRenderer.color.g, wingHandlerDXRenderer.color.b, minA);
				wingHandlerSXRenderer.color = new Color (wingHandlerSXRenderer.color.r, wingHandlerSXRenderer.color.g, wingHandlerSXRenderer.color.b, minA);
				return true;
			}
		} else if (shieldAnimState == BossCommon.ANIM_STOP || shieldAnimState == BossCommon.NONE) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// Raises alpha at 0.5 per second until it reaches 1, e.g. 1.7 s from 0.15; it keeps no state
	/// of its own, so it is called every frame until it returns true.
	/// </summary>
	private bool ShieldStrengthenAnim ()
	{
		float a = bossRenderer.color.a + Time.deltaTime * 0.5f;
		bossRenderer.color = new Color (bossRenderer.color.r, bossRenderer.color.g, bossRenderer.color.b, a);
		wingHandlerDXRenderer.color = new Color (wingHandlerDXRenderer.color.r, wingHandlerDXRenderer.color.g, wingHandlerDXRenderer.color.b, wingHandlerDXRenderer.color.a + Time.deltaTime * 0.5f);
		wingHandlerSXRenderer.color = new Color (wingHandlerSXRenderer.color.r, wingHandlerSXRenderer.color.g, wingHandlerSXRenderer.color.b, wingHandlerSXRenderer.color.a + Time.deltaTime * 0.5f);
		if (bossRenderer.color.a >= 1) {
			bossRenderer.color = new Color (bossRenderer.color.r, bossRenderer.color.g, bossRenderer.color.b, 1);
			wingHandlerDXRenderer.color = new Color (wingHandlerDXRenderer.color.r, wingHandlerDXRenderer.color.g, wingHandlerDXRenderer.color.b, 1);
			wingHandlerSXRenderer.color = new Color (wingHandlerSXRenderer.color.r, wingHandlerSXRenderer.color.g, wingHandlerSXRenderer.color.b, 1);
			return true;
		}
		return false;
	}
}
