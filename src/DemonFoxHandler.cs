/*
 * Runs a boss that fades in from depth, bounces, and then cycles through three phases in a
 * per-frame state machine in Update. In phase 1 it turns toward a random target and dashes at it,
 * firing through scriptDFSH1 only while turning. A live laser barrier touching it uses up
 * phase1Res, and at zero it enters phase 2, where the shield dims and two timers spawn special and
 * standard enemies around the core. When phase2Res reaches zero, phase 3 waits PHASE_3_TTL
 * seconds, restores the shield, applies a BossPowerUp tier chosen by bossHP and returns to phase
 * 1. The fields state, subState, damagedAnimState, shieldAnimState and t1 carry progress between
 * frames; each helper advances its animation a little per call and reports completion through its
 * return value.
 */
using UnityEngine;

[System.Serializable]
public class DemonFoxHandler : BossHandler {

	/// <summary>
	/// Starting shot interval and projectile speed given to scriptDFSH1 in InitBoss; BossPowerUp
	/// later sets values relative to these, e.g. 0.25 - 0.04 = 0.21 and 20 + 4 = 24 in the middle
	/// tier.
	/// </summary>
	public static System.Single START_SHOOT_SPEED	= 20f;
	public static System.Single START_SHOOT_TTL		= 0.25f;
	/// <summary>
	/// Never assigned here, so both hold the C# default 0; unless they are set before InitBoss,
	/// special types 1 and 2 get no share of the spawn roll.
	/// </summary>
	public static System.Single START_SP1_PGEN;
	public static System.Single START_SP2_PGEN;
	
	// Logic Flag
	public static System.Single	OFFSET				= 4.3f;
	/// <summary>
	/// Nine dash targets on a 3x3 grid, inset by OFFSET from the player movement limits; z is 40,
	/// the depth at which the born animation leaves the boss.
	/// </summary>
	public static Vector3		UP_LEFT				= new Vector3(-PlayerHandler.PLAYER_X_LIMIT + OFFSET,  PlayerHandler.PLAYER_Y_LIMIT - OFFSET, 40);
	public static Vector3		UP_MID				= new Vector3(0f,									   PlayerHandler.PLAYER_Y_LIMIT - OFFSET, 40);
	public static Vector3		UP_RIGHT			= new Vector3(PlayerHandler.PLAYER_X_LIMIT - OFFSET,   PlayerHandler.PLAYER_Y_LIMIT - OFFSET, 40);
	public static Vector3		MID_LEFT			= new Vector3(-PlayerHandler.PLAYER_X_LIMIT + OFFSET,  0, 40);
	public static Vector3		MID_MID				= new Vector3(0, 0, 40);
	public static Vector3		MID_RIGHT			= new Vector3(PlayerHandler.PLAYER_X_LIMIT - OFFSET,   0, 40);
	public static Vector3		DOWN_LEFT			= new Vector3(-PlayerHandler.PLAYER_X_LIMIT + OFFSET,  -PlayerHandler.PLAYER_Y_LIMIT + OFFSET, 40);
	public static Vector3		DOWN_MID			= new Vector3(0f,									   -PlayerHandler.PLAYER_Y_LIMIT + OFFSET, 40);
	public static Vector3		DOWN_RIGHT			= new Vector3(PlayerHandler.PLAYER_X_LIMIT - OFFSET,   -PlayerHandler.PLAYER_Y_LIMIT + OFFSET, 40);
	
	/// <summary>
	/// Laser hits needed to leave phase 1 and phase 2; with 1 each, a single hit ends the phase
	/// once its damage animation completes.
	/// </summary>
	public static System.Int32	PHASE_1_RES			= 1;
	public static System.Int32	PHASE_2_RES			= 1;
	/// <summary>
	/// Seconds phase 3 lasts before the shield starts recovering.
	/// </summary>
	public static System.Single	PHASE_3_TTL			= (System.Single) 10;
	
	/// <summary>
	/// BossPowerUp compares bossHP with 35, 25 and 15, so from this start the first tier is reached
	/// only after 15 HP are lost.
	/// </summary>
	public static System.Int32	BOSS_HP				= 50;
	/// <summary>
	/// Seconds between spawn attempts in phase 2 before any power-up; the probabilities decide
	/// what, if anything, each attempt produces.
	/// </summary>
	public static System.Single START_SP_GEN_TTL	= (System.Single) 3f;
	public static System.Single START_ST2_GEN_TTL	= (System.Single) 3f;
	/// <summary>
	/// SP3 and ST2 start at probability 1, so while SP1 and SP2 are 0 every SP attempt yields SP3
	/// and every ST attempt yields ST2, except on a roll of exactly 0.
	/// </summary>
	public static System.Single START_SP3_PGEN		= (System.Single) 1f;
	public static System.Single START_ST2_PGEN		= (System.Single) 1f;
	
	public static System.Int32	BOSS_SCORE			= 750;
	public static System.Single START_SPEED			= 10;
	/// <summary>
	/// Degrees per second used by DemonRace when turning; at 150 and 60 frames per second a frame
	/// turns 2.5 degrees, so a 90 degree turn takes 36 frames.
	/// </summary>
	public static System.Single START_ROTATION_SPEED= (System.Single) 150f;
	
	
	// Animations
	public static System.Single EXPLODE_TTL			= (System.Single) 0.3f;
	
	/// <summary>
	/// Bounce varies the uniform x and y scale around DEFAULT_SCALE, adding at most MAX_SCALE on
	/// top.
	/// </summary>
	public static System.Single DEFAULT_SCALE = (System.Single) 3f;
	public static System.Single MAX_SCALE = (System.Single) 0.7f;
	public static System.Single BOUNCE = 4f;
	
	/// <summary>
	/// 4π radians per second gives two full cosine periods across the one-second bounce; the 3π/2
	/// phase makes cos start at 0, so the scale begins at DEFAULT_SCALE without a jump.
	/// </summary>
	public static System.Single P1_BOUNCE = Mathf.PI * BOUNCE;
	public static System.Single P2_BOUNCE = 3f * Mathf.PI / 2f;
	
	/// <summary>
	/// SpeedAnim narrows the x scale to 2 while dashing and widens it back to 3 while turning, at
	/// SCALE_SPEED per second, so a full change of 1 takes 0.2 s.
	/// </summary>
	public static System.Single MAX_X_SIZE = (System.Single) 3;
	public static System.Single MIN_X_SIZE = (System.Single) 2;
	public static System.Single SCALE_SPEED = (System.Single) 5;
	
	/// <summary>
	/// Values stored in attackAnimState; ORIENTATION_STATE keeps the default 0. SHOOT_STATE is also
	/// written into scriptDFSH1.state to turn firing on.
	/// </summary>
	public static System.Int32 ORIENTATION_STATE;
	public static System.Int32 MOVEMENT_STATE = 1;
	public static System.Int32 SHOOT_STATE = 2;
	/// <summary>
	/// If a chosen grid point is closer than this to the boss, DemonRace picks a paired point
	/// instead, so the dash never starts on top of its goal.
	/// </summary>
	public static System.Single MAX_DISTANCE = 5;
	
	// Class variable
	public System.Int32	state;
	/// <summary>
	/// Holds DAMAGED_PHASE_n while a hit is being animated, EXPLODE during the death exit, and NONE
	/// otherwise; the laser check reads it so that repeated hits are ignored during the animation.
	/// </summary>
	public System.Int32 subState; // For Phase 1 and 2
	
	/// <summary>
	/// Hits left in the current phase; reset to PHASE_n_RES on leaving the phase, so the next loop
	/// needs the same count.
	/// </summary>
	public System.Int32	phase1Res;
	public System.Int32	phase2Res;
	
	public System.Int32	bossHP;
	public System.Single speed;
	public System.Single rotationSpeed;
	public System.Int32 score;
	
	// Timers
	private System.Single timerWait			= (System.Single) 0;
	/// <summary>
	/// timerPhase3 times the phase 3 wait and is reused by ClearBoss as the explosion interval,
	/// which is why ClearBoss zeroes it when it takes over.
	/// </summary>
	private System.Single timerPhase3		= (System.Single) 0;
	private System.Single timerSPGen		= (System.Single) 0;
	private System.Single timerST2Gen		= (System.Single) 0;
	
	// Timers for entities generation
	private System.Single enemySP_TTL		= (System.Single) 0;
	/// <summary>
	/// Current intervals of the two phase 2 spawn timers; set from the START values and shortened
	/// by BossPowerUp.
	/// </summary>
	private System.Single enemyST2_TTL		= (System.Single) 0;
	
	// Probabilities for entities generation
	private System.Single pGenSP1			= (System.Single) 0;
	/// <summary>
	/// Current spawn weights; GenerateSingleSP lays the three SP weights end to end on [0, 1], and
	/// pGenST2 is a single threshold.
	/// </summary>
	private System.Single pGenSP2			= (System.Single) 0;
	private System.Single pGenSP3			= (System.Single) 0;
	private System.Single pGenST2			= (System.Single) 0;
	
	// Animations stuff
	public System.Int32 damagedAnimState	= (System.Int32) 0;
	/// <summary>
	/// ANIM_START means the shield-weakened fade still has to run in this phase; it becomes NONE
	/// when the fade reaches its floor and is set back to ANIM_START at each phase change.
	/// </summary>
	private System.Int32 shieldAnimState	= (System.Int32) 0;
	private System.Int32 attackAnimState	= DemonFoxHandler.ORIENTATION_STATE;
	
	/// <summary>
	/// Elapsed time of the current bounce; every Bounce call shares it, and it is reset to 0 only
	/// when a bounce completes.
	/// </summary>
	private System.Single t1				= (System.Single) 0;
	
	// PHASE 2 STUFF
	private Vector3 dirVector 		= new Vector3(0, 0, 0);
	/// <summary>
	/// Reused scratch vector for writing localScale in Bounce.
	/// </summary>
	private Vector3 tmpVec 			= new Vector3(0, 0, 0);
	/// <summary>
	/// Current dash destination; dirVector is the unit vector from the boss toward it.
	/// </summary>
	private Vector3 targetPos 		= new Vector3(0, 0 , 0);
	/// <summary>
	/// True from the moment a target is chosen until the dash ends; while true, the turning step
	/// keeps aiming at the same dirVector.
	/// </summary>
	private System.Boolean			targetChoosen = false;
	
	/// <summary>
	/// Boss parts started in InitBoss; the core's world position is where shots, enemies and
	/// explosions spawn.
	/// </summary>
	public DFCoreHandler			scriptBossCore;
	public TailHandler				scriptTailRight;
	public TailHandler				scriptTailLeft;
	
	/// <summary>
	/// The right tail's _TintColor is read as the reference alpha everywhere, and the result is
	/// written to all three tail materials so they stay matched.
	/// </summary>
	public Renderer 			tailRightRenderer;
	public Renderer 			tailLeftRenderer;
	public Renderer 			tailCenterRenderer;
	
	/// <summary>
	/// Extra colliders that ClearBoss removes so the dying boss stops colliding.
	/// </summary>
	public DFCollider[] bossCollidersList;
	public DFShootHandler scriptDFSH1;
	public TrailRenderer[] visualTrailsFxList;
	
	private Transform bossCoreTransform;
	private Transform bossTransform;
	/// <summary>
	/// Grandparent of the boss transform; every object the boss instantiates is parented here.
	/// </summary>
	private Transform bossParent;
	private SpriteRenderer bossRenderer;
	
	// Player ref
	private Transform playerTransform;
	
	/// <summary>
	/// Prefabs instantiated at the core position and re-parented under bossParent.
	/// </summary>
	public Transform explosionFXPrefab; // explosion
	public Transform enemyST2Prefab;
	public Transform enemySP1Prefab;
	public Transform enemySP2Prefab;
	public Transform enemySP3Prefab;
	public Transform enemyShotPrefab;
	
	// Init Boss
	public override void InitBoss(Transform plt)
	{
		// Resets all per-fight state so the same component can be started again; BORN starts the
		// fade-in sequence in Update.
		state				= BossCommon.BORN;
		subState			= BossCommon.NONE;
		attackAnimState		= DemonFoxHandler.ORIENTATION_STATE;
		
		phase1Res			= PHASE_1_RES;
		phase2Res			= PHASE_2_RES;
		
		bossHP				= BOSS_HP;
		speed				= START_SPEED;
		rotationSpeed		= START_ROTATION_SPEED;
		score				= BOSS_SCORE;
		
		enemySP_TTL			= START_SP_GEN_TTL;
		enemyST2_TTL		= START_ST2_GEN_TTL;
		
		pGenSP1 			= START_SP1_PGEN;
		pGenSP2 			= START_SP2_PGEN;
		pGenSP3				= START_SP3_PGEN;
		pGenST2 			= START_ST2_PGEN;

		// Both animation flags start at ANIM_START so that the first damage flash and the first
		// shield fade each run from their beginning.
		damagedAnimState	= BossCommon.ANIM_START;
		shieldAnimState		= BossCommon.ANIM_START;
		
		playerTransform		= plt;
		targetChoosen		= false;
		
		// Init boss children objects
		bossCoreTransform	= scriptBossCore.GetComponent<Transform>();
		bossTransform		= GetComponent<Transform>();
		// Needs at least two ancestors: the parent of a root transform is null, and reading
		// .parent from it would throw.
		bossParent			= bossTransform.parent.parent; // WORKAROUND - JUST FOR PERFORMANCE
		bossRenderer		= GetComponent<SpriteRenderer>();
		
		// Init all boss parts
		scriptBossCore.InitCore();
		scriptTailRight.InitTail();
		scriptTailLeft.InitTail();
		
		// The shooter receives the player transform, the starting interval and the speed; firing
		// itself is turned on and off through scriptDFSH1.state.
		scriptDFSH1.InitSH(plt, START_SHOOT_TTL, START_SHOOT_SPEED);
		
		// Init
		Vector3 tmpPos = bossTransform.localPosition;
		// Depth 300 and alpha 0 are the starting point of the BORN branch of Update, which pulls z
		// down to 40 while raising alpha.
		tmpPos.z = 300;
		bossTransform.localPosition = tmpPos;
		
		float alpha = 0F;
		Color tmpColor = bossRenderer.color;
		tmpColor.a = alpha;
		bossRenderer.color = tmpColor;
		
		Color fxColor;
		// The right tail's colour with alpha set to 0 is written to all three tails, hiding them
		// until the born animation fades them in.
		fxColor = tailRightRenderer.material.GetColor("_TintColor");
		fxColor.a = 0F;
		tailRightRenderer.material.SetColor("_TintColor", fxColor);
		tailLeftRenderer.material.SetColor("_TintColor", fxColor);
		tailCenterRenderer.material.SetColor("_TintColor", fxColor);
	}
	
	// Update
	public override void Update()
	{
		// Pause constraints
		if (LoopHandler.gameInPause)
		{
			// Returning before any timer advances freezes phases, spawn timers and animations
			// while the game is paused.
			return;
		}
		
		// Boss born animation (boss POOFs)
		if (state == BossCommon.BORN)
		{
			
			// The approach starts only after BossCommon.STARTUP_TTL seconds; timerWait is never
			// reset, so once past the threshold the check stays true for the rest of BORN.
			timerWait += Time.deltaTime;
			if (timerWait >= BossCommon.STARTUP_TTL)
			{
				
				// Move towards U SIR.
				if (bossTransform.localPosition.z > 40)
				{
					// Reapear the boss
					if (bossRenderer.color.a < 1F)
					{
						float alpha = bossRenderer.color.a + Time.deltaTime;
						Color tmpColor = bossRenderer.color;
						tmpColor.a = alpha;
						bossRenderer.color = tmpColor;
					}
					
					// The tails fade in at 0.85 per second, slower than the body's 1 per second;
					// the else branch holds them at exactly 1.
					Color fxColor;
					fxColor = tailRightRenderer.material.GetColor("_TintColor");
					if (fxColor.a < 1F)
					{
						fxColor.a += Time.deltaTime * 0.85F;
						tailRightRenderer.material.SetColor("_TintColor", fxColor);
						tailLeftRenderer.material.SetColor("_TintColor", fxColor);
						tailCenterRenderer.material.SetColor("_TintColor", fxColor);
					}
					else
					{
						fxColor.a = 1F;
						tailRightRenderer.material.SetColor("_TintColor", fxColor);
						tailLeftRenderer.material.SetColor("_TintColor", fxColor);
						tailCenterRenderer.material.SetColor("_TintColor", fxColor);
					}
					
					// Each frame z shrinks by 1.25·deltaTime of itself, an exponential approach:
					// 300 to 40 takes about ln(7.5)/1.25 ≈ 1.6 s. The step overshoots below 40
					// instead of landing on it, so the check below clamps z.
					float posZ = bossTransform.localPosition.z - (Time.deltaTime * bossTransform.localPosition.z * 1.25F);
					Vector3 tmpPos = bossTransform.localPosition;
					tmpPos.z = posZ;
					bossTransform.localPosition = tmpPos;
					
					// Boss arrives to destination but goes beyond (o.O)
					if (bossTransform.localPosition.z < 40)
					{
						// Setting z to exactly 40 sends the next frame into the else branch, which
						// starts the bounce.
						posZ = 40F;
						tmpPos = bossTransform.localPosition;
						tmpPos.z = posZ;
						bossTransform.localPosition = tmpPos;
					}
				}
				else
				{
					// Evaluate DEFAULT scale for bounce anim
					if (Bounce())
					{
						// Bounce returns true after one second of wobble; only then does phase 1
						// begin, with alpha forced to 1 in case the approach ended before the fade
						// did.
						state = BossCommon.LIVE_PHASE_1;
						
						// Boss appears
						float alpha = 1f;
						Color tmpColor = bossRenderer.color;
						tmpColor.a = alpha;
						bossRenderer.color = tmpColor;
						
						// Rumoar
						if (LoopHandler.gameSoundsFXOn != 0)
							AudioManager.PlaySoundFX(AudioManager.BOSS_ROAR);
					}
				}
			}
		}
		else if (state == BossCommon.LIVE_PHASE_1)
		{
			// PHASE 1 - follows player
			if (PlayerHandler.state != PlayerHandler.DEAD)
				DemonRace();
			
			// Inspect boss damaged substate (phase 1)
			if (subState == BossCommon.DAMAGED_PHASE_1)
			{
				// Stop boss shoot attack at the moment
				scriptDFSH1.state = BossCommon.NONE;

				// Zoom boss damage anim
				if(DamageAnim(0.47f, 1f))
					damagedAnimState = BossCommon.NONE;
				
				// Evaluate DEFAULT scale for bounce anim
				if (Bounce())
				{
					// Restart movement turbo (boss4)
					if (damagedAnimState == BossCommon.NONE)
					{
						// Boss damaged animation finished - damaged again?
						if (phase1Res == 0)
						{
							// PHASE 2
							state = BossCommon.LIVE_PHASE_2;
							
							// Restore default resistance (for phase = 1)
							shieldAnimState = BossCommon.ANIM_START;
							// Restoring phase1Res means the next return to phase 1 again takes
							// PHASE_1_RES hits.
							phase1Res = PHASE_1_RES;
							
							// Trail renderer
							foreach (TrailRenderer p in visualTrailsFxList)
							{
								// Trails are switched off for phases 2 and 3 and switched back on
								// when phase 3 hands back to phase 1.
								p.gameObject.SetActive(false);
							}
							
							// Shoot player on next generation (show align purpose)
							float wave = 0;
							
							// The loop body runs once and fires a single shot, set up with
							// playerTransform and a wave value of 0.35.
							for (int i = 0; i < 1; i++)
							{
								wave += 0.35F;
								
								// The shot starts at the core's world position with the prefab's
								// own rotation.
								Transform tmpShotGO = (Transform) Instantiate(enemyShotPrefab, bossCoreTransform.position, enemyShotPrefab.rotation);
								tmpShotGO.parent = bossParent;
								
								EnemyShot tmpScriptShot = (EnemyShot) tmpShotGO.GetComponent(typeof(EnemyShot));
								tmpScriptShot.InitEnemyShotHandler(wave, playerTransform);
							}
						}
						
						// Reached only when the bounce has ended and DamageAnim has already
						// finished. DamageAnim takes about 0.27 s (alpha 1 to 0.47 and back at 4
						// per second), far less than the one-second bounce; if it were still
						// running, the next frame would start another bounce.
						subState = BossCommon.NONE;	
						// Undoes the ×0.1 applied on the hit, e.g. 10 → 1 → 10, so after the flash
						// the boss dashes at its previous speed.
						speed *= 10;
					}
				}
			}
		}
		
		else if (state == BossCommon.LIVE_PHASE_2)
		{
			// Inspect boss damaged substate (phase 2)
			if (subState == BossCommon.DAMAGED_PHASE_2)
			{
				// Shield weak Color
				if(DamageAnim(0.15f, 0.35f))
					damagedAnimState = BossCommon.NONE;
				
				// Evaluate DEFAULT scale for bounce anim
				if (Bounce())
				{
					// Restart normal boss attack (boss...)
					if (damagedAnimState == BossCommon.NONE)
					{
						// Boss damaged animation finished - damaged again?
						if (phase2Res == 0)
						{
							// PHASE 3
							state = BossCommon.LIVE_PHASE_3;
							
							// Restore default resistance (for phase = 2) & timers
							shieldAnimState = BossCommon.ANIM_START;
							// Restored so that the next phase 2 again needs PHASE_2_RES hits
							// before phase 3.
							phase2Res = PHASE_2_RES;
							// Zeroing the spawn timers makes the next phase 2 wait a full interval
							// before its first spawn.
							timerSPGen = 0;
							timerST2Gen = 0;
						}
						subState = BossCommon.NONE;
					}
				}
			}
			else if (shieldAnimState != BossCommon.NONE)
				ShieldWeakenedAnim(0.35f);
			
			// Logic flags
			timerSPGen += Time.deltaTime;
			// Generates SP entities
			if (timerSPGen >= enemySP_TTL)
			{
				// Subtracting the interval instead of zeroing keeps the leftover time, so spawns
				// stay on a fixed cadence: with a 3 s interval and the timer at 3.02, the next
				// spawn comes 2.98 s later. Each timer spawns at most once per frame.
				timerSPGen -= enemySP_TTL;
				GenerateSingleSP();
			}
			
			// The ST timer runs on its own interval, so the two enemy kinds spawn independently.
			timerST2Gen += Time.deltaTime;
			// Generates ST entities
			if (timerST2Gen >= enemyST2_TTL)
			{
				timerST2Gen -= enemyST2_TTL;
				GenerateSingleST();
			}
		}
		
		else if (state == BossCommon.LIVE_PHASE_3)
		{
			// Inspect boss finished (wait a little for boss shield recovery)
			timerPhase3 += Time.deltaTime;
			// The wait keeps counting past the threshold while the shield animation runs;
			// timerPhase3 is zeroed only when the animation reports that it has finished.
			if (timerPhase3 >= PHASE_3_TTL)
			{
				// Called every frame after the wait; it returns true once the body alpha is back
				// at 1, which is when phase 1 resumes.
				if (ShieldStrengthenAnim())
				{
					timerPhase3 = 0;
					
					// Turns to phase 1 and restore boss shield
					scriptBossCore.ClearCore();
					state		= BossCommon.LIVE_PHASE_1;
					subState	= BossCommon.NONE;
					
					// Boss power up!
					BossPowerUp();
					
					// Trail renderer
					foreach (TrailRenderer p in visualTrailsFxList)
					{
						// The trails come back on for phase 1, matching their removal on the way
						// into phase 2.
						p.gameObject.SetActive(true);
					}
					
					// Rumoar
					if (LoopHandler.gameSoundsFXOn != 0)
						AudioManager.PlaySoundFX(AudioManager.BOSS_ROAR);
				}
			}
			
			// Inspect boss damaged substate (phase 3)
			if (subState == BossCommon.DAMAGED_PHASE_3)
			{
				// A damage notice in phase 3 lasts one frame here: it either starts the death exit
				// or is cleared back to NONE.
				if (bossHP <= 0)
				{
					// bossHP is clamped to 0, and EXPLODE tells ClearBoss to play the explosion
					// exit rather than the quick fade.
					bossHP = 0;
					subState = BossCommon.EXPLODE;
					
					// ClearBoss sets state to DEAD, so from the next frame Update reaches the DEAD
					// branch and keeps calling ClearBoss until it destroys the object.
					ClearBoss();
				}
				else
					subState = BossCommon.NONE;
			}
			else if (shieldAnimState != BossCommon.NONE)
				ShieldWeakenedAnim(0.15f);
		}
		
		// Boss is dead, free this
		else if (state == BossCommon.DEAD)
			ClearBoss();
		
	}
	
	// Clear boss
	public override void ClearBoss()
	{
		// Ordered to die
		if (state != BossCommon.DEAD)
		{
			// The DEAD check makes collider removal and the shooter stop happen only on the first
			// call, while the animation below runs on every call.
			timerPhase3 = (System.Single) 0;
			
			state = BossCommon.DEAD;
			scriptDFSH1.state = BossCommon.NONE;
			
			// Boss stops collading
			Destroy(GetComponent<Collider>());
			// Removing the body, core and part colliders ends both the laser and the player
			// triggers for the rest of the sequence.
			Destroy(scriptBossCore.GetComponent<Collider>());
			foreach (DFCollider p in bossCollidersList)
			{
				Destroy(p.GetComponent<Collider>());
			}
		}
		
		// alpha colors for tail anims
		Color tailTintColor = new Color();
		
		// The explosion exit needs both EXPLODE and InGameHandler.NEED_UPDATE; in any other case
		// the else branch plays a plain fade-out.
		if (subState == BossCommon.EXPLODE && InGameHandler.state == InGameHandler.NEED_UPDATE)
		{
			// Used as an interval timer: an explosion effect and sound fire every EXPLODE_TTL
			// seconds (0.3) for as long as this branch runs.
			timerPhase3 += Time.deltaTime;
			if (timerPhase3 >= EXPLODE_TTL)
			{
				timerPhase3 = (System.Single) 0;
				
				Transform tmpFXExplodeGO = (Transform) Instantiate(explosionFXPrefab, bossCoreTransform.position, explosionFXPrefab.rotation);
				tmpFXExplodeGO.parent = bossParent;
				
				// ExploSound
				if (LoopHandler.gameSoundsFXOn != 0)
					AudioManager.Play3DSoundFX(AudioManager.BOSS_EXPLODE, bossTransform.position - new Vector3(0, 0, 20));
			}
			
			// The exit has two stages keyed on depth: below 50 the boss brightens and drifts away,
			// from 50 to 200 it fades and keeps moving, and at 200 it is destroyed.
			if (bossTransform.localPosition.z < 50)
			{
				// Tail anim
				tailTintColor = tailRightRenderer.material.GetColor("_TintColor");
				if (tailTintColor.a < 1F)
				{
					tailTintColor.a += Time.deltaTime;
					tailRightRenderer.material.SetColor("_TintColor", tailTintColor);
					tailLeftRenderer.material.SetColor("_TintColor", tailTintColor);
					tailCenterRenderer.material.SetColor("_TintColor", tailTintColor);
				}
				else if (tailTintColor.a > 1)
				{
					tailTintColor.a = 1;
					tailRightRenderer.material.SetColor("_TintColor", tailTintColor);
					tailLeftRenderer.material.SetColor("_TintColor", tailTintColor);
					tailCenterRenderer.material.SetColor("_TintColor", tailTintColor);
				}
				
				// Goes towards 3d cam
				float posZ = bossTransform.localPosition.z + (Time.deltaTime * bossTransform.localPosition.z * 0.4F);
				Vector3 tmpPos = bossTransform.localPosition;
				tmpPos.z = posZ;
				bossTransform.localPosition = tmpPos;
				
				// Apear anim
				if (bossRenderer.color.a < 1F)
				{
					float alpha = bossRenderer.color.a + (Time.deltaTime * 2F);
					Color tmpColor = bossRenderer.color;
					tmpColor.a = alpha;
					bossRenderer.color = tmpColor;
				}
			}
			// Dissapears anim
			else if (bossTransform.localPosition.z < 200)
			{
				// Tail anim
				tailTintColor = tailRightRenderer.material.GetColor("_TintColor");
				// The tails fade at 0.5 per second, half the body's rate in this stage.
				if (tailTintColor.a > 0F)
				{
					tailTintColor.a -= (Time.deltaTime * 0.5F);
					tailRightRenderer.material.SetColor("_TintColor", tailTintColor);
					tailLeftRenderer.material.SetColor("_TintColor", tailTintColor);
					tailCenterRenderer.material.SetColor("_TintColor", tailTintColor);
				}
				else if (tailTintColor.a < 0)
				{
					tailTintColor.a = 0;
					tailRightRenderer.material.SetColor("_TintColor", tailTintColor);
					tailLeftRenderer.material.SetColor("_TintColor", tailTintColor);
					tailCenterRenderer.material.SetColor("_TintColor", tailTintColor);
				}
				
				// Slower growth at 0.2 per second: 50 to 200 takes about ln(4)/0.2 ≈ 6.9 s, so the
				// whole exit shows roughly 25 explosions at 0.3 s spacing.
				float posZ = bossTransform.localPosition.z + (Time.deltaTime * bossTransform.localPosition.z * 0.2F);
				Vector3 tmpPos = bossTransform.localPosition;
				tmpPos.z = posZ;
				bossTransform.localPosition = tmpPos;
				
				// Fade out
				if (bossRenderer.color.a > 0F)
				{
					float alpha = bossRenderer.color.a - (Time.deltaTime * 1F);
					Color tmpColor = bossRenderer.color;
					tmpColor.a = alpha;
					bossRenderer.color = tmpColor;
				}
				
				// Kill boss
				if (bossTransform.localPosition.z >= 200)
				{
					if (LoopHandler.gameSoundsFXOn != 0)
						AudioManager.PlaySoundFX(AudioManager.BOSS_ROAR);
					
					// This check sits inside the z < 200 branch, so it fires on the frame whose
					// step carries z from below 200 to 200 or more.
					Destroy(this.gameObject);
				}
			}
		}
		else
		{
			// If EXPLODE reaches this branch because NEED_UPDATE is not set, clearing it keeps
			// later frames on this fade path even if NEED_UPDATE returns.
			if (subState == BossCommon.EXPLODE)
				subState = BossCommon.NONE;

			// Tail anim
			tailTintColor = tailRightRenderer.material.GetColor("_TintColor");
			// The tails fade at 1 per second and are clamped to 0 once they drop below it.
			if (tailTintColor.a < 0F) // Clear
			{
				tailTintColor.a = 0;
				tailRightRenderer.material.SetColor("_TintColor", tailTintColor);
				tailLeftRenderer.material.SetColor("_TintColor", tailTintColor);
				tailCenterRenderer.material.SetColor("_TintColor", tailTintColor);
			}
			else if (tailTintColor.a > 0F) // Desapear
			{
				tailTintColor.a -= Time.deltaTime;
				tailRightRenderer.material.SetColor("_TintColor", tailTintColor);
				tailLeftRenderer.material.SetColor("_TintColor", tailTintColor);
				tailCenterRenderer.material.SetColor("_TintColor", tailTintColor);
			}
			
			// Fade out
			float alpha = bossRenderer.color.a - Time.deltaTime;
			Color tmpColor = bossRenderer.color;
			tmpColor.a = alpha;
			bossRenderer.color = tmpColor;
			
			// Kill boss
			if (bossRenderer.color.a <= 0)
				Destroy(this.gameObject);
		}
	}
		
	// Triggers
	public override void OnTriggerStay2D(Collider2D other)
	{
		// IF COLLIDER IS LASER
		LaserBarrier tmpLB = (LaserBarrier) other.GetComponent(typeof(LaserBarrier));
		// Only a collider that has a LaserBarrier takes this branch; any other collider goes to
		// the contact branch below.
		if (tmpLB != null)
		{
			// A hit counts only while the barrier is LIVE, the boss is in phase 1 and it is not
			// already damaged. OnTriggerStay2D repeats every physics step during contact, and the
			// substate check keeps one contact from counting several times.
			if (tmpLB.state == LaserBarrier.LIVE && state == BossCommon.LIVE_PHASE_1 && subState != BossCommon.DAMAGED_PHASE_1)
			{
				// Update boss state and timers
				subState		= BossCommon.DAMAGED_PHASE_1;
				// Speed drops to a tenth while damaged; Update multiplies it by 10 again when the
				// flash ends.
				damagedAnimState= BossCommon.ANIM_START;
				speed			*= 0.1f;
				phase1Res		--;
				tmpLB.scriptEBG.ClearEntityBarrierGroup();
				
				// Create PFXs
				Transform tmpFXExplodeGO = (Transform) Instantiate(explosionFXPrefab, bossCoreTransform.position, explosionFXPrefab.rotation);
				// Parented under bossParent like every other spawned object.
				tmpFXExplodeGO.parent = bossParent;
				
				// DamageSound
				if (LoopHandler.gameSoundsFXOn != 0)
					AudioManager.PlaySoundFX(AudioManager.BOSS_LASER_DAMAGE);
				
				// Rumoar
				if (LoopHandler.gameSoundsFXOn != 0)
					AudioManager.PlaySoundFX(AudioManager.BOSS_ROAR);
			}
		} // IF COLLIDER IS LASER
		else
		{
	        // IF COLLIDER IS PLAYER
	        if (state == BossCommon.LIVE_PHASE_1 && PlayerHandler.state != PlayerHandler.DEAD)
	        {
	            // INVSPLAYER (DISSAPEAR WITHOUT WEAPON)
	            // KILL PLAYER (MAKE PLAYER GHOST UNTIL UPDATE ISCLEAN)
				if ((ShieldFXHandler.state == ShieldFXHandler.BORN || ShieldFXHandler.state == ShieldFXHandler.LIVE))
				{
					// While the shield is BORN or LIVE, contact sets it to TO_EXPLODE instead of
					// killing the player; a ghost player is ignored in both cases.
					if (!PlayerHandler.isGhost)
						ShieldFXHandler.subState = ShieldFXHandler.TO_EXPLODE;
				}
	        	// CLEAR PLAYER
				else if (!PlayerHandler.isGhost)
					PlayerHandler.state = PlayerHandler.DEAD;
	        } // IF COLLIDER IS PLAYER
		}		
	}
	
	/////////////// OWN FUNCTIONS FOR PHASES //////////////////
	/// PHASE_1 ///
	private void DemonRace()
	{
		// Each turning pass picks a target once, then rotates toward it by up to
		// rotationSpeed·deltaTime per frame while firing. When the remaining angle is less than
		// one step, it snaps the rest and switches to movement.
		if (attackAnimState == DemonFoxHandler.ORIENTATION_STATE)
		{
			SpeedAnim(false);
			
			// Set targetPos to the player position
			if(!targetChoosen)
			{
				// Random.Range with ints excludes the upper bound, so this gives 0 or 1: half the
				// dashes aim at the player's current position, the other half at one of the nine
				// grid points (0 to 8).
				int tmpChance = Random.Range(0, 2);
				if(tmpChance == 0)
					targetPos = playerTransform.position;
				else
				{
					tmpChance = Random.Range(0, 9);
					switch(tmpChance)
					{
						// Each case aims at one grid point but swaps to a paired point when the
						// boss is already within MAX_DISTANCE of it.
						case 0:
						{
							// Si esta muy cerca buscar otra posicion
							if(Vector3.Distance(bossTransform.position, DemonFoxHandler.UP_LEFT) < DemonFoxHandler.MAX_DISTANCE)
								targetPos = DemonFoxHandler.DOWN_LEFT;
							else
								targetPos = DemonFoxHandler.UP_LEFT;
							break;
						}
						case 1:
						{
							if(Vector3.Distance(bossTransform.position, DemonFoxHandler.UP_MID) < DemonFoxHandler.MAX_DISTANCE)
								targetPos = DemonFoxHandler.DOWN_MID;
							else
								targetPos = DemonFoxHandler.UP_MID;
							break;
						}
						case 2:
						{
							if(Vector3.Distance(bossTransform.position, DemonFoxHandler.UP_RIGHT) < DemonFoxHandler.MAX_DISTANCE)
								targetPos = DemonFoxHandler.DOWN_RIGHT;
							else
								targetPos = DemonFoxHandler.UP_RIGHT;
							break;
						}
						case 3:
						{
							if(Vector3.Distance(bossTransform.position, DemonFoxHandler.MID_LEFT) < DemonFoxHandler.MAX_DISTANCE)
								targetPos = DemonFoxHandler.DOWN_RIGHT;
							else
								targetPos = DemonFoxHandler.MID_LEFT;
							break;
						}
						case 4:
						{
							if(Vector3.Distance(bossTransform.position, DemonFoxHandler.MID_MID) < DemonFoxHandler.MAX_DISTANCE)
								targetPos = DemonFoxHandler.UP_LEFT;
							else
								targetPos = DemonFoxHandler.MID_MID;
							break;
						}
						case 5:
						{
							if(Vector3.Distance(bossTransform.position, DemonFoxHandler.MID_RIGHT) < DemonFoxHandler.MAX_DISTANCE)
								targetPos = DemonFoxHandler.MID_LEFT;
							else
								targetPos = DemonFoxHandler.MID_RIGHT;
							break;
						}
						case 6:
						{
							if(Vector3.Distance(bossTransform.position, DemonFoxHandler.DOWN_LEFT) < DemonFoxHandler.MAX_DISTANCE)
								targetPos = DemonFoxHandler.UP_LEFT;
							else
								targetPos = DemonFoxHandler.DOWN_LEFT;
							break;
						}
						case 7:
						{
							if(Vector3.Distance(bossTransform.position, DemonFoxHandler.DOWN_MID) < DemonFoxHandler.MAX_DISTANCE)
								targetPos = DemonFoxHandler.UP_MID;
							else
								targetPos = DemonFoxHandler.DOWN_MID;
							break;
						}
						case 8:
						{
							if(Vector3.Distance(bossTransform.position, DemonFoxHandler.DOWN_RIGHT) < DemonFoxHandler.MAX_DISTANCE)
								targetPos = DemonFoxHandler.UP_RIGHT;
							else
								targetPos = DemonFoxHandler.DOWN_RIGHT;
							break;
						}
					}
				}
				// The direction is taken from the target position stored at choice time, so the
				// turn aims there even if the player moves afterwards.
				dirVector = (targetPos - bossTransform.position).normalized;
				targetChoosen = true;
			}
			
			// MOVE TOWARDS
			float angle, amt;
			// Signed angle between the boss's up axis and dirVector, negated; its sign sets the
			// turn direction passed to Rotate about z.
			angle = -GameUtility.ComputeOrientedAngleSlow2(dirVector, bossTransform.up);
			
			amt = rotationSpeed * Time.deltaTime;

			// E.g. with rotationSpeed 150 and deltaTime 0.02 the step is 3 degrees: a remaining
			// angle of 40 turns 3 degrees this frame, while one of 2 snaps exactly and ends the
			// turn.
			if(Mathf.Abs(angle) >= amt)
				bossTransform.Rotate(0, 0, Mathf.Sign(angle) * amt);
			else
			{
				bossTransform.Rotate(0, 0, angle);
				attackAnimState = DemonFoxHandler.MOVEMENT_STATE;
			}
			
			// Firing is on only while turning; the movement branch sets the shooter back to NONE.
			scriptDFSH1.state = DemonFoxHandler.SHOOT_STATE;
		}
		else if (attackAnimState == DemonFoxHandler.MOVEMENT_STATE)
		{
			SpeedAnim(true);

			// Recomputed each frame from the current position, so the dash keeps heading at
			// targetPos.
			dirVector = (targetPos - bossTransform.position).normalized;
			if(bossTransform.position != targetPos)
			{
				float amt = speed * Time.deltaTime;
				
				// When the remaining distance is within one step, the dash ends without covering
				// it, so the boss stops up to speed·deltaTime short of the target.
				if(Vector3.Distance(bossTransform.position, targetPos) <= amt)
				{
					targetChoosen = false;
					attackAnimState = DemonFoxHandler.ORIENTATION_STATE;
				}
				else
					bossTransform.position += dirVector * amt;
			}
			else
			{
				// Clearing targetChoosen makes the next turning pass choose a new target.
				targetChoosen = false;
				attackAnimState = DemonFoxHandler.ORIENTATION_STATE;
			}
			
			scriptDFSH1.state = BossCommon.NONE;
		}
	}
	
	private void BossPowerUp()
	{
		// Tiers are checked from the lowest HP upward, so HP 12 gets only the first tier. Above 35
		// nothing changes and the previous values stay.
		if (bossHP <= 15)
		{
			speed					= (System.Single) 21;
			rotationSpeed			= (System.Single) 230;
			
			enemySP_TTL				= (System.Single) 1.8f;
			enemyST2_TTL			= (System.Single) 2.1f;
			
			pGenSP1					= START_SP1_PGEN;
			pGenSP2					= (System.Single) 0.5;
			pGenSP3					= (System.Single) 0.5;
			pGenST2					= START_ST2_PGEN;
			
			// Lower HP shortens the shot interval and raises shot speed: 0.19 s and 26 here,
			// against 0.25 s and 20 at the start.
			scriptDFSH1.attackTimerTTL    = START_SHOOT_TTL - 0.06f;
			scriptDFSH1.shootSpeed        = START_SHOOT_SPEED + 6f;
		}
		else if (bossHP <= 25)
		{
			// E.g. HP 20 lands here: dash speed 18, turn rate 210, spawn intervals 2.2 and 2.4 s,
			// and SP weights 0, 0.4 and 0.6.
			speed					= (System.Single) 18;
			rotationSpeed			= (System.Single) 210;
			
			enemySP_TTL				= (System.Single) 2.2f;
			enemyST2_TTL			= (System.Single) 2.4f;
			
			pGenSP1					= START_SP1_PGEN;
			pGenSP2					= (System.Single) 0.4;
			pGenSP3					= (System.Single) 0.6;
			pGenST2					= START_ST2_PGEN;
			
			scriptDFSH1.attackTimerTTL    = START_SHOOT_TTL - 0.04f;
			scriptDFSH1.shootSpeed        = START_SHOOT_SPEED + 4f;
		}
		else if (bossHP <= 35)
		{
			speed					= (System.Single) 15;
			rotationSpeed			= (System.Single) 190;
			
			enemySP_TTL				= (System.Single) 2.6f;
			enemyST2_TTL			= (System.Single) 2.7f;
			
			pGenSP1					= START_SP1_PGEN;
			pGenSP2					= (System.Single) 0.2;
			pGenSP3					= (System.Single) 0.8;
			pGenST2					= START_ST2_PGEN;
			
			scriptDFSH1.attackTimerTTL    = START_SHOOT_TTL - 0.02f;
			scriptDFSH1.shootSpeed        = START_SHOOT_SPEED + 2f;
		}

	}
	
	/// <summary>
	/// Picks at most one special enemy per call with a cumulative roll and spawns it within 5 units
	/// of the core.
	/// </summary>
	private void GenerateSingleSP()
	{
		// CALCULATE 
		Transform tmpPlantSpecialGO = null;
		int tmpSpecialType = 0;
		// Random.value lies in [0, 1], both ends included.
		float tmpProb = Random.value;
		
		// Cumulative bounds: SP1 wins for (0, step1], SP2 for (step1, step2] and SP3 for (step2,
		// step3], and a zero weight skips its type. Weights 0, 0.5 and 0.5 give bounds 0, 0.5 and
		// 1, so a roll of 0.3 picks SP2 and 0.7 picks SP3.
		float step1 = pGenSP1;
		float step2 = step1 + pGenSP2;
		float step3 = step2 + pGenSP3;
		
		// A roll above step3, possible when the weights sum to less than 1, and a roll of exactly
		// 0 both fall through to return and spawn nothing.
		if (pGenSP1 != (System.Single) 0 && !(tmpProb <= 0) && !(tmpProb > step1))
		{
			tmpPlantSpecialGO = enemySP1Prefab;
			tmpSpecialType = EnemySpecial.SP_1;
		}
		else if (pGenSP2 != (System.Single) 0 && !(tmpProb <= step1) && !(tmpProb > step2))
		{
			tmpPlantSpecialGO = enemySP2Prefab;
			tmpSpecialType = EnemySpecial.SP_2;
		}
		else if (pGenSP3 != (System.Single) 0 && !(tmpProb <= step2) && !(tmpProb > step3))
		{
			tmpPlantSpecialGO = enemySP3Prefab;
			tmpSpecialType = EnemySpecial.SP_3;
		}
		else
			return;
		
		// INIT
		Transform tmpEnemyGO;
		EnemySpecial tmpScriptSpecial;
		
		Vector2 tmpOffset = Random.insideUnitCircle * 5;

		// x and y come from the offset core position; z comes from the prefab's own position.
		Vector3 tmpPosSP = new Vector3(bossCoreTransform.position.x + tmpOffset.x, bossCoreTransform.position.y + tmpOffset.y, tmpPlantSpecialGO.position.z);
		
		tmpEnemyGO = (Transform) Instantiate(tmpPlantSpecialGO, tmpPosSP, tmpPlantSpecialGO.rotation);
		tmpEnemyGO.parent = bossParent;
		tmpScriptSpecial = (EnemySpecial) tmpEnemyGO.GetComponent(typeof(EnemySpecial));
		// The spawned enemy receives the player transform and the chosen type.
		tmpScriptSpecial.InitEnemy(playerTransform, tmpSpecialType);
	}
	
	/// <summary>
	/// Spawns a standard enemy of type ST2 with MOVE_TOWARDS when the roll falls in (0, pGenST2],
	/// placed within 9 units of the core.
	/// </summary>
	private void GenerateSingleST()
	{
		// CALCULATE 
		Transform tmpPlantStandardGO = null;
		int tmpStandardType = 0;
		int tmpMovementType = 0;
		
		float tmpProb = Random.value;
		
		if (pGenST2 != (System.Single) 0 && !(tmpProb <= 0) && !(tmpProb > pGenST2))
		{
			tmpPlantStandardGO	= enemyST2Prefab;
			tmpStandardType		= EnemyStandard.ST_2;
			tmpMovementType		= EnemyStandard.MOVE_TOWARDS;
		}
		else
			return;
		
		// INIT
		Transform tmpEnemyGO;
		EnemyStandard tmpScriptStandard;
		
		Vector2 tmpOffset = Random.insideUnitCircle * 9;
		Vector3 tmpPosST = new Vector3(bossCoreTransform.position.x + tmpOffset.x, bossCoreTransform.position.y + tmpOffset.y, tmpPlantStandardGO.position.z);
		
		tmpEnemyGO = (Transform) Instantiate(tmpPlantStandardGO, tmpPosST, tmpPlantStandardGO.rotation);
		tmpEnemyGO.parent = bossParent;
		tmpScriptStandard = (EnemyStandard) tmpEnemyGO.GetComponent(typeof(EnemyStandard));
		tmpScriptStandard.InitEnemy(playerTransform, tmpStandardType, tmpMovementType, false);
	
	}
	
	// OWN Create Delay/Movement efect for boss (bounce)
	private System.Boolean Bounce()
	{
		// Advances t1 and writes the scale; callers poll this every frame until it returns true.
		t1 += Time.deltaTime;
		
		if (t1 < 1f)
		{
			// Taking the absolute value below turns the two cosine periods into four outward
			// bumps, so the boss never shrinks below DEFAULT_SCALE.
			float angle = P1_BOUNCE * t1 + P2_BOUNCE;
			// At t1 = 0.125 the angle is 2π and cos is 1, giving a scale of 3 + 0.7·0.875 ≈ 3.61;
			// the (1 - t1) factor damps each bump, so the wobble dies out by t1 = 1.
			float scale = MAX_SCALE * (1 - t1) * Mathf.Cos(angle);
			
			// GET RID OF NEGATIVE SCALE
			if (scale < 0)
				scale = -scale;
			
			// ADD OFFSET
			scale += DEFAULT_SCALE;
			
			// UPDATE
			tmpVec.x = scale;
			tmpVec.y = scale;
			tmpVec.z = DEFAULT_SCALE;
			bossTransform.localScale = tmpVec;
			
			return false;
		}
		else
		{
			// Resetting t1 and snapping all axes to DEFAULT_SCALE lets the next caller start a
			// fresh bounce; it also overwrites any x scale set by SpeedAnim.
			t1 = (System.Single) 0;
			tmpVec.x = DEFAULT_SCALE;
			tmpVec.y = DEFAULT_SCALE;
			tmpVec.z = DEFAULT_SCALE;
			bossTransform.localScale = tmpVec;
			
			return true;
		}

	}
	
	//////////////// COMMON FUNCTIONS /////////////////////
	/// COMMON ///
	private void SpeedAnim(System.Boolean b)
	{
		// b true (dashing) shrinks x toward MIN_X_SIZE; false (turning) grows it to MAX_X_SIZE and
		// clamps it there. Only the x axis changes.
		if (b)
		{
			// Lower back boss to MIN_SIZE
			if (bossTransform.localScale.x > MIN_X_SIZE)
			{
				float auxScaleX = bossTransform.localScale.x - Time.deltaTime * SCALE_SPEED;
				Vector3 tmpPos = bossTransform.localScale;
				tmpPos.x = auxScaleX;
				bossTransform.localScale = tmpPos;
			}
		}
		else
		{
			// Make boss brigger to MAX_SIZE
			if (bossTransform.localScale.x < MAX_X_SIZE)
			{
				float auxScaleX = bossTransform.localScale.x + Time.deltaTime * SCALE_SPEED;
				Vector3 tmpPos = bossTransform.localScale;
				tmpPos.x = auxScaleX;
				bossTransform.localScale = tmpPos;
			}
			
			if (bossTransform.localScale.x > MAX_X_SIZE)
			{
				float auxScaleX = MAX_X_SIZE;
				Vector3 tmpPos = bossTransform.localScale;
				tmpPos.x = auxScaleX;
				bossTransform.localScale = tmpPos;
			}
		}
	}
	
	/// PHASE_1 and PHASE_2 ///
	private System.Boolean DamageAnim(float minA, float maxA)
	{
		// Two-stage flash driven by damagedAnimState. ANIM_START lowers body alpha by 4 per second
		// to minA; ANIM_STOP raises it to maxA and returns true, setting the flag back to
		// ANIM_START. The caller then sets NONE, after which this returns true at once.
		Color fxColor = new Color();
		
		// Bajamos la alfa del sprite
		if(damagedAnimState == BossCommon.ANIM_START)
		{
			float alpha = bossRenderer.color.a - (Time.deltaTime * 4);
			Color tmpColor = bossRenderer.color;
			tmpColor.a = alpha;
			bossRenderer.color = tmpColor;
			
			if(bossRenderer.color.a <= minA)
			{
				damagedAnimState = BossCommon.ANIM_STOP;
				alpha = minA;
				tmpColor = bossRenderer.color;
				tmpColor.a = alpha;
				bossRenderer.color = tmpColor;
			}
			
			// FX COLOR
			float colorAM = minA * 0.5f;
			// While fading, the tails are held at no less than half of minA: 0.235 in phase 1 and
			// 0.075 in phase 2.
			fxColor = tailRightRenderer.material.GetColor("_TintColor");
			if(fxColor.a < colorAM)
			{
				fxColor.a = colorAM;
				tailRightRenderer.material.SetColor("_TintColor", fxColor);
				tailLeftRenderer.material.SetColor("_TintColor", fxColor);
				tailCenterRenderer.material.SetColor("_TintColor", fxColor);
			}
			else
			{
				fxColor.a -= Time.deltaTime * 4F;
				tailRightRenderer.material.SetColor("_TintColor", fxColor);
				tailLeftRenderer.material.SetColor("_TintColor", fxColor);
				tailCenterRenderer.material.SetColor("_TintColor", fxColor);
			}
			
		}
		// Subimos la alfa del sprite
		else if(damagedAnimState == BossCommon.ANIM_STOP)
		{
			float alpha = bossRenderer.color.a + (Time.deltaTime * 4);
			Color tmpColor = bossRenderer.color;
			tmpColor.a = alpha;
			bossRenderer.color = tmpColor;

			// Returning right after the clamp skips the tail update for this frame.
			if(bossRenderer.color.a >= maxA)
			{
				damagedAnimState = BossCommon.ANIM_START;
				alpha = maxA;
				tmpColor = bossRenderer.color;
				tmpColor.a = alpha;
				bossRenderer.color = tmpColor;
				
				return true;
			}
			
			// FX COLOR
			float colorAM = maxA * 0.5f;
			// While rising, the tails are capped at half of maxA: 0.5 in phase 1 and 0.175 in
			// phase 2.
			fxColor = tailRightRenderer.material.GetColor("_TintColor");
			if(fxColor.a > colorAM)
			{
				fxColor.a = colorAM;
				tailRightRenderer.material.SetColor("_TintColor", fxColor);
				tailLeftRenderer.material.SetColor("_TintColor", fxColor);
				tailCenterRenderer.material.SetColor("_TintColor", fxColor);
			}
			else
			{
				fxColor.a += Time.deltaTime * 4F;
				tailRightRenderer.material.SetColor("_TintColor", fxColor);
				tailLeftRenderer.material.SetColor("_TintColor", fxColor);
				tailCenterRenderer.material.SetColor("_TintColor", fxColor);
			}
		}
		else if(damagedAnimState == BossCommon.NONE)
			return true;
		return false;
	}
	
	// PHASE 2 ONLY
	private System.Boolean ShieldWeakenedAnim(float minA)
	{
		// Fades the body by 1 per second to minA and the tails to half of minA, then sets
		// shieldAnimState to NONE so Update stops calling this. In phase 2, minA 0.35 leaves the
		// body at 0.35 and the tails at 0.175.
		if (shieldAnimState == BossCommon.ANIM_START)
		{
			// FX COLOR
			float colorAM = minA * 0.5F;
			Color tailTintColor = tailRightRenderer.material.GetColor("_TintColor");
			if(tailTintColor.a > colorAM)
			{
				tailTintColor.a -= Time.deltaTime;
				tailRightRenderer.material.SetColor("_TintColor", tailTintColor);
				tailLeftRenderer.material.SetColor("_TintColor", tailTintColor);
				tailCenterRenderer.material.SetColor("_TintColor", tailTintColor);
			}
			else
			{
				tailTintColor.a = colorAM;
				tailRightRenderer.material.SetColor("_TintColor", tailTintColor);
				tailLeftRenderer.material.SetColor("_TintColor", tailTintColor);
				tailCenterRenderer.material.SetColor("_TintColor", tailTintColor);
			}
			
			float alpha = bossRenderer.color.a - Time.deltaTime;
			Color tmpColor = bossRenderer.color;
			tmpColor.a = alpha;
			bossRenderer.color = tmpColor;
			
			if (bossRenderer.color.a <= minA)
			{
				shieldAnimState = BossCommon.NONE;
				alpha = minA;
				tmpColor = bossRenderer.color;
				tmpColor.a = alpha;
				bossRenderer.color = tmpColor;
				
				return true;
			}
		}
		else if (shieldAnimState == BossCommon.ANIM_STOP || shieldAnimState == BossCommon.NONE)
			return true;
		// Update ignores this return value and relies on shieldAnimState instead.
		return false;
	}
	
	/// PHASE_3 ONLY ///
	private System.Boolean ShieldStrengthenAnim()
	{
		// Raises the tails by 0.85 per second and the body by 0.5 per second; completion depends
		// on the body alone, so going from phase 3's 0.15 to 1 takes 1.7 s.
		Color tailTintColor = tailRightRenderer.material.GetColor("_TintColor");
		if (tailTintColor.a < 1F)
		{
			tailTintColor.a += Time.deltaTime * 0.85F;
			tailRightRenderer.material.SetColor("_TintColor", tailTintColor);
			tailLeftRenderer.material.SetColor("_TintColor", tailTintColor);
			tailCenterRenderer.material.SetColor("_TintColor", tailTintColor);
		}
		else
		{
			tailTintColor.a = 1F;
			tailRightRenderer.material.SetColor("_TintColor", tailTintColor);
			tailLeftRenderer.material.SetColor("_TintColor", tailTintColor);
			tailCenterRenderer.material.SetColor("_TintColor", tailTintColor);
		}
		
		float alpha = bossRenderer.color.a + (Time.deltaTime * 0.5F);
		Color tmpColor = bossRenderer.color;
		tmpColor.a = alpha;
		bossRenderer.color = tmpColor;
		// Clamped to exactly 1 so that later fades start from a known alpha.
		if(bossRenderer.color.a >= 1)
		{
			alpha = 1f;
			tmpColor = bossRenderer.color;
			tmpColor.a = alpha;
			bossRenderer.color = tmpColor;
			
			return true;
		}
		return false;
	}
}
