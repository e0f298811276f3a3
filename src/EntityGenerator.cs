/*
 * Spawns bonus pickups, barrier pairs, drones, turrets and weapon pickups as children of this
 * object, each kind on its own timer and chance. Call LoadInGameAssets first, then InitGenerator,
 * which reads the spawn settings through GeneratorLevelUp. Each frame, Update adds elapsed time to
 * every enabled kind's timer. When a timer reaches that kind's interval, Update calls the matching
 * Generate method, which rolls the spawn chance, picks a random point and instantiates only if no
 * entity or laser barrier already overlaps it. Boss levels in arcade mode swap the settings by
 * boss phase, and level changes or ends of arcade blocks clear the spawned children through the
 * Clear methods of their components.
 */
using UnityEngine;

[System.Serializable]
public class EntityGenerator : MonoBehaviour
{
	// dynamically loaded resources
	private Transform entityFTLPrefab      ;
	/// <summary>
	/// Prefab roots for every spawnable kind, filled by LoadInGameAssets and nulled by
	/// UnloadInGameAssets; every Generate method and InitGenerator read them, so they must be
	/// loaded first.
	/// </summary>
	private Transform entityMegaPrefab     ;
	private Transform entityShieldPrefab   ;
	private Transform entityScorePrefab    ;
	private Transform entityBarrierGroupPrefab;
	private Transform entityDronePrefab    ;
	private Transform entityTurretPrefab   ;
	private Transform entityBombPrefab     ;
	private Transform entityLaserPrefab    ;
	private Transform entityGlobePrefab    ;
	private Transform entityCrystalPrefab  ;
	private Transform entityMGunPrefab     ;
	private Transform entityMisslePrefab   ;
	private Transform entityVirusPrefab    ;
	
	/// <summary>
	/// Score value for a pending score pickup, with -1 meaning none is pending; other code sets it,
	/// Update spawns the pickup, and GenerateSingleSCORE sets it back to -1 once one is placed.
	/// </summary>
	public static int needAnEntityBonusScoreOf;
	/// <summary>
	/// The EnemyGenerator.level last applied by GeneratorLevelUp; Update compares it with
	/// EnemyGenerator.level to detect a level change.
	/// </summary>
	private int level;
	/// <summary>
	/// Boss phase seen in the previous frame, so Update can react once per phase change instead of
	/// every frame.
	/// </summary>
	private int lastBossPhase;
	
	//timers & ttls
	private float entityFtlTTL;
	/// <summary>
	/// Seconds between spawn attempts for each kind; -1 turns that kind off in Update.
	/// </summary>
	private float entityMegaTTL;
	private float entityShieldTTL;
	private float entityBarrierTTL;
	private float entityDroneTTL;
	private float entityTurretTTL;
	private float entityBombTTL;
	private float entityLaserTTL;
	private float entityGlobeTTL;
	private float entityCrystalTTL;
	private float entityMGunTTL;
	private float entityMissleTTL;
	private float entityVirusTTL;
	
	/// <summary>
	/// Chance in the range 0 to 1 that a spawn attempt goes ahead; 0 turns the kind off, and a
	/// value of 0.3 lets about three attempts in ten through.
	/// </summary>
	private float entityFtlPGEN;
	private float entityMegaPGEN;
	private float entityShieldPGEN;
	private float entityBarrierPGEN;
	private float entityDronePGEN;
	private float entityTurretPGEN;
	private float entityBombPGEN;
	private float entityLaserPGEN;
	private float entityGlobePGEN;
	private float entityCrystalPGEN;
	private float entityMGunPGEN;
	private float entityMisslePGEN;
	private float entityVirusPGEN;
	
	/// <summary>
	/// Seconds built up towards the next attempt for each kind; Update subtracts the interval on
	/// each attempt, so any remainder carries over.
	/// </summary>
	private float timerFTL;
	private float timerMEGA;
	private float timerSHIELD;
	private float timerBARRIER;
	private float timerDRONE;
	private float timerTURRET;
	private float timerBOMB;
	private float timerLASER;
	private float timerGLOBE;
	private float timerCRYSTAL;
	private float timerMGUN;
	private float timerMISSLE;
	private float timerVIRUS;
	
	//temporal variables
	private Vector3 position1;
	/// <summary>
	/// Scratch values for GenerateGroupBARRIER: the two barrier ends, their midpoint and the offset
	/// between them. InitGenerator gives the points the FTL prefab's z, and only x and y change
	/// later.
	/// </summary>
	private Vector3 position2;
	private Vector3 midPoint;
	private Vector2 direction;
	/// <summary>
	/// Distance between the two ends of a barrier pair; the limits below are computed from it once
	/// when the type is initialized, so changing it later does not move them.
	/// </summary>
	public static float ENTITY_BARRIER_DISTANCE = 10;
	public static float ENTITY_BARRIER_DIAMETER = 2;
	/// <summary>
	/// Outer box that both barrier ends must stay inside: the play limits shrunk by the barrier
	/// diameter.
	/// </summary>
	public static float SECOND_BARRIER_X_LIMIT = InGameHandler.X_LIMIT - ENTITY_BARRIER_DIAMETER;
	public static float SECOND_BARRIER_Y_LIMIT = InGameHandler.Y_LIMIT - ENTITY_BARRIER_DIAMETER;
	/// <summary>
	/// Box for the first barrier end, shrunk by a further barrier distance. Each component of the
	/// unit offset times 10 is at most 10, so the second end always stays within the outer box; if
	/// X_LIMIT were 20, the first end x would lie in ±8 and the second in ±18.
	/// </summary>
	public static float FIRST_BARRIER_X_LIMIT = SECOND_BARRIER_X_LIMIT - ENTITY_BARRIER_DISTANCE;
	public static float FIRST_BARRIER_Y_LIMIT = SECOND_BARRIER_Y_LIMIT - ENTITY_BARRIER_DISTANCE;

	/// <summary>
	/// Player references passed on to each drone and weapon pickup when it is initialized; they
	/// must be assigned before those kinds spawn.
	/// </summary>
	public Transform playerRotTransform;
	public PlayerHandler scriptPlayer;

	/// <summary>
	/// Parent of every spawned entity. The Clear methods find entities through it with
	/// GetComponentsInChildren, and Update tests its childCount.
	/// </summary>
	private Transform entityGeneratorTransform;
	
	/// <summary>
	/// Score pickup placed most recently, cleared before a new one is spawned, so a new score
	/// request replaces the old pickup.
	/// </summary>
	private EntityBonus lastEntityScoreScript;

	//load in game assets
	public virtual void LoadInGameAssets()
	{
		// Each path must name a prefab under a Resources folder. A missing asset comes back as
		// null, and the GetComponent call below then fails.
		GameObject resEntityFTLPrefab      = (GameObject) Resources.Load("Prefabs/Entities/Bonus/entityFTL");
		GameObject resEntityMegaPrefab     = (GameObject) Resources.Load("Prefabs/Entities/Bonus/entityMega");
		GameObject resEntityShieldPrefab   = (GameObject) Resources.Load("Prefabs/Entities/Bonus/entityShield");
		GameObject resEntityScorePrefab    = (GameObject) Resources.Load("Prefabs/Entities/Bonus/entityScore");
		GameObject resEntityBarrierGroupPrefab = (GameObject) Resources.Load("Prefabs/Entities/Barriers/entityBarrierGroup");
		GameObject resEntityDronePrefab    = (GameObject) Resources.Load("Prefabs/Entities/entityDrone");
		GameObject resEntityTurretPrefab   = (GameObject) Resources.Load("Prefabs/Entities/entityTurret");
		GameObject resEntityBombPrefab     = (GameObject) Resources.Load("Prefabs/Entities/Weapons/entityBomb");
		GameObject resEntityLaserPrefab    = (GameObject) Resources.Load("Prefabs/Entities/Weapons/entityLaser");
		GameObject resEntityGlobePrefab    = (GameObject) Resources.Load("Prefabs/Entities/Weapons/entityGlobe");
		GameObject resEntityCrystalPrefab  = (GameObject) Resources.Load("Prefabs/Entities/Weapons/entityCrystal");
		GameObject resEntityMGunPrefab     = (GameObject) Resources.Load("Prefabs/Entities/Weapons/entityMGun");
		GameObject resEntityMisslePrefab   = (GameObject) Resources.Load("Prefabs/Entities/Weapons/entityMissle");
		GameObject resEntityVirusPrefab    = (GameObject) Resources.Load("Prefabs/Entities/Weapons/entityVirus");
		
		//keep the transforms of the loaded prefabs
		entityFTLPrefab      = (Transform) resEntityFTLPrefab.GetComponent(typeof(Transform));
		entityMegaPrefab     = (Transform) resEntityMegaPrefab.GetComponent(typeof(Transform));
		entityShieldPrefab   = (Transform) resEntityShieldPrefab.GetComponent(typeof(Transform));
		entityScorePrefab    = (Transform) resEntityScorePrefab.GetComponent(typeof(Transform));
		entityBarrierGroupPrefab = (Transform) resEntityBarrierGroupPrefab.GetComponent(typeof(Transform));
		entityDronePrefab    = (Transform) resEntityDronePrefab.GetComponent(typeof(Transform));
		entityTurretPrefab   = (Transform) resEntityTurretPrefab.GetComponent(typeof(Transform));
		entityBombPrefab     = (Transform) resEntityBombPrefab.GetComponent(typeof(Transform));
		entityLaserPrefab    = (Transform) resEntityLaserPrefab.GetComponent(typeof(Transform));
		entityGlobePrefab    = (Transform) resEntityGlobePrefab.GetComponent(typeof(Transform));
		entityCrystalPrefab  = (Transform) resEntityCrystalPrefab.GetComponent(typeof(Transform));
		entityMGunPrefab     = (Transform) resEntityMGunPrefab.GetComponent(typeof(Transform));
		entityMisslePrefab   = (Transform) resEntityMisslePrefab.GetComponent(typeof(Transform));
		entityVirusPrefab    = (Transform) resEntityVirusPrefab.GetComponent(typeof(Transform));
	}

	//unload in game assets
	public virtual void UnloadInGameAssets()
	{
		// Only drops the references; LoadInGameAssets must run again before InitGenerator,
		// PreallocateAssets or any spawn.
		entityFTLPrefab      = null;
		entityMegaPrefab     = null;
		entityShieldPrefab   = null;
		entityScorePrefab    = null;
		entityBarrierGroupPrefab = null;
		entityDronePrefab    = null;
		entityTurretPrefab   = null;
		entityBombPrefab     = null;
		entityLaserPrefab    = null;
		entityGlobePrefab    = null;
		entityCrystalPrefab  = null;
		entityMGunPrefab     = null;
		entityMisslePrefab   = null;
		entityVirusPrefab    = null;
	}
	/// <summary>
	/// Coroutine, so run it with StartCoroutine after LoadInGameAssets. It makes one copy of each
	/// of the 14 prefabs, strips its behaviour script, waits half a second and then destroys the
	/// copies.
	/// </summary>
	public virtual System.Collections.IEnumerator PreallocateAssets(){
	//preallocate entities
		Transform bonusFTL = (Transform) Object.Instantiate(entityFTLPrefab, new Vector3(0, 0, 350), entityFTLPrefab.rotation);
		Transform bonusMEGA = (Transform) Object.Instantiate(entityMegaPrefab, new Vector3(0, 0, 350), entityMegaPrefab.rotation);
		Transform bonusSHIELD = (Transform) Object.Instantiate(entityShieldPrefab, new Vector3(0, 0, 350), entityShieldPrefab.rotation);
		Transform bonusSCORE = (Transform) Object.Instantiate(entityScorePrefab, new Vector3(0, 0, 350), entityScorePrefab.rotation);
		Transform barrierGROUP = (Transform) Object.Instantiate(entityBarrierGroupPrefab, new Vector3(0, 0, 350), entityBarrierGroupPrefab.rotation);
		
		Transform enemyDRONE = (Transform) Object.Instantiate(entityDronePrefab, new Vector3(0, 0, 350), entityDronePrefab.rotation);
		Transform enemyTURRET = (Transform) Object.Instantiate(entityTurretPrefab, new Vector3(0, 0, 350), entityTurretPrefab.rotation);
		Transform weaponBOMB = (Transform) Object.Instantiate(entityBombPrefab, new Vector3(0, 0, 350), entityBombPrefab.rotation);
		Transform weaponLASER = (Transform) Object.Instantiate(entityLaserPrefab, new Vector3(0, 0, 350), entityLaserPrefab.rotation);
		Transform weaponGLOBE = (Transform) Object.Instantiate(entityGlobePrefab, new Vector3(0, 0, 350), entityGlobePrefab.rotation);
		Transform weaponCRYSTAL = (Transform) Object.Instantiate(entityCrystalPrefab, new Vector3(0, 0, 350), entityCrystalPrefab.rotation);
		Transform weaponMGUN = (Transform) Object.Instantiate(entityMGunPrefab, new Vector3(0, 0, 350), entityMGunPrefab.rotation);
		Transform weaponMISSLE = (Transform) Object.Instantiate(entityMisslePrefab, new Vector3(0, 0, 350), entityMisslePrefab.rotation);
		Transform weaponVIRUS = (Transform) Object.Instantiate(entityVirusPrefab, new Vector3(0, 0, 350), entityVirusPrefab.rotation);
		
		// entityGeneratorTransform is assigned in InitGenerator; if this runs before that, the
		// parent is null and the copies sit at the scene root.
		bonusFTL.parent = entityGeneratorTransform;
		bonusMEGA.parent = entityGeneratorTransform;
		bonusSHIELD.parent = entityGeneratorTransform;
		bonusSCORE.parent = entityGeneratorTransform;
		barrierGROUP.parent = entityGeneratorTransform;
		
		enemyDRONE.parent = entityGeneratorTransform;
		enemyTURRET.parent = entityGeneratorTransform;
		weaponBOMB.parent = entityGeneratorTransform;
		weaponLASER.parent = entityGeneratorTransform;
		weaponGLOBE.parent = entityGeneratorTransform;
		weaponCRYSTAL.parent = entityGeneratorTransform;
		weaponMGUN.parent = entityGeneratorTransform;
		weaponMISSLE.parent = entityGeneratorTransform;
		weaponVIRUS.parent = entityGeneratorTransform;
		
		// Each copy's behaviour component is fetched so it can be removed, leaving a copy that
		// does not run its entity logic.
		EntityBonus sBonusFTL = (EntityBonus) bonusFTL.GetComponent(typeof(EntityBonus));			
		EntityBonus sBonusMEGA = (EntityBonus) bonusMEGA.GetComponent(typeof(EntityBonus));
		EntityBonus sBonusSHIELD = (EntityBonus) bonusSHIELD.GetComponent(typeof(EntityBonus));
		EntityBonus sBonusSCORE = (EntityBonus) bonusSCORE.GetComponent(typeof(EntityBonus));
		EntityBarrierGroup sBarrierGROUP = (EntityBarrierGroup) barrierGROUP.GetComponent(typeof(EntityBarrierGroup));
		
		EntityDrone sEnemyDRONE = (EntityDrone) enemyDRONE.GetComponent(typeof(EntityDrone));
		EntityTurret sEnemyTURRET = (EntityTurret) enemyTURRET.GetComponent(typeof(EntityTurret));
		EntityWeapon sWeaponBOMB = (EntityWeapon) weaponBOMB.GetComponent(typeof(EntityWeapon));
		EntityWeapon sWeaponLASER = (EntityWeapon) weaponLASER.GetComponent(typeof(EntityWeapon));
		EntityWeapon sWeaponGLOBE = (EntityWeapon) weaponGLOBE.GetComponent(typeof(EntityWeapon));
		EntityWeapon sWeaponCRYSTAL = (EntityWeapon) weaponCRYSTAL.GetComponent(typeof(EntityWeapon));
		EntityWeapon sWeaponMGUN = (EntityWeapon) weaponMGUN.GetComponent(typeof(EntityWeapon));
		EntityWeapon sWeaponMISSLE = (EntityWeapon) weaponMISSLE.GetComponent(typeof(EntityWeapon));
		EntityWeapon sWeaponVIRUS = (EntityWeapon) weaponVIRUS.GetComponent(typeof(EntityWeapon));
		
		// Destroying the script components first leaves the copies' objects in place for the wait
		// below.
		Object.Destroy(sBonusFTL);			
		Object.Destroy(sBonusMEGA);
		Object.Destroy(sBonusSHIELD);
		Object.Destroy(sBonusSCORE);
		Object.Destroy(sBarrierGROUP);
		
		Object.Destroy(sEnemyDRONE);
		Object.Destroy(sEnemyTURRET);
		Object.Destroy(sWeaponBOMB);
		Object.Destroy(sWeaponLASER);
		Object.Destroy(sWeaponGLOBE);
		Object.Destroy(sWeaponCRYSTAL);
		Object.Destroy(sWeaponMGUN);
		Object.Destroy(sWeaponMISSLE);
		Object.Destroy(sWeaponVIRUS);
		// Waits half a second of scaled time with the stripped copies present before they are
		// removed.
		yield return new WaitForSeconds (0.5f);
		
		// Removes the copies themselves, so nothing from the warm-up stays under the generator.
		Object.Destroy(bonusFTL.gameObject);			
		Object.Destroy(bonusMEGA.gameObject);
		Object.Destroy(bonusSHIELD.gameObject);
		Object.Destroy(bonusSCORE.gameObject);
		Object.Destroy(barrierGROUP.gameObject);
		
		Object.Destroy(enemyDRONE.gameObject);
		Object.Destroy(enemyTURRET.gameObject);
		Object.Destroy(weaponBOMB.gameObject);
		Object.Destroy(weaponLASER.gameObject);
		Object.Destroy(weaponGLOBE.gameObject);
		Object.Destroy(weaponCRYSTAL.gameObject);
		Object.Destroy(weaponMGUN.gameObject);
		Object.Destroy(weaponMISSLE.gameObject);
		Object.Destroy(weaponVIRUS.gameObject);
	}
	
	/// <summary>
	/// Needs LoadInGameAssets first, because it reads the FTL prefab's z. It resets all state and
	/// then loads the current level's settings.
	/// </summary>
	public virtual void InitGenerator()
	{
		// Setting level to 0 before GeneratorLevelUp means the check in Update will not treat the
		// current level as new.
		level = 0;

		// No score pickup is pending at the start.
		needAnEntityBonusScoreOf = -1;
		lastBossPhase = BossCommon.NONE;
		timerFTL = 0;
		timerMEGA = 0;
		timerSHIELD = 0;
		timerBARRIER = 0;
		timerDRONE = 0;
		timerTURRET = 0;
		
		timerBOMB = 0;
		timerLASER = 0;
		timerGLOBE = 0;
		timerCRYSTAL = 0;
		timerMGUN = 0;
		timerMISSLE = 0;
		timerVIRUS = 0;

		// Barrier scratch points share the FTL prefab's depth so that barrier ends sit on the same
		// plane as other entities.
		position1 = new Vector3(0, 0, entityFTLPrefab.position.z);
		position2 = new Vector3(0, 0, entityFTLPrefab.position.z);
		midPoint = new Vector3(0, 0, entityFTLPrefab.position.z);
		direction = Vector2.zero;
		
		// Cached here and used as the spawn parent, so ClearGenerator and the level-change cleanup
		// only see entities this generator created.
		entityGeneratorTransform = (Transform) GetComponent(typeof(Transform));
		// Fills all intervals and chances from EnemyGenerator.currentLevelData, or turns the
		// weapon kinds off on an arcade boss level.
		GeneratorLevelUp();
	}
	/// <summary>
	/// Runs once per frame. The order is: pause and end-of-block exits, boss-phase settings, timers
	/// for each kind, the pending score pickup, and then the level-change check.
	/// </summary>
	public virtual void Update()
	{		
		// While paused nothing happens, so timers neither build up nor fire.
		if (LoopHandler.gameInPause)
		return;
		
		// When an arcade block is finished and the player is in one of these transition states,
		// spawning stops. Existing children are cleared unless the player is dead, in which case
		// they are kept.
		if (InGameHandler.gameMode == InGameHandler.ARCADE_MODE && InGameHandler.arcadeBlockCompleted) {
			if (PlayerHandler.state == PlayerHandler.ALIGN_PLAYER || PlayerHandler.state == PlayerHandler.REACH_CENTER
			|| PlayerHandler.state == PlayerHandler.START_SPIRAL || PlayerHandler.state == PlayerHandler.EXIT_SCENE
			|| PlayerHandler.state == PlayerHandler.DEAD) {
				// The childCount test skips ClearGenerator once the generator has no children, so
				// the cleanup runs only while entities remain.
				if (entityGeneratorTransform.childCount > 0 && PlayerHandler.state != PlayerHandler.DEAD)
				ClearGenerator();
				return;
			}
		}
		
		
		// Read once so that every timer below advances by the same frame time.
		float deltaTime = Time.deltaTime;
		
		// Boss settings apply only once GeneratorLevelUp has caught up with the boss level; in the
		// frame where level still lags behind, this block is skipped and the level-change branch
		// below runs instead.
		if (InGameHandler.gameMode == InGameHandler.ARCADE_MODE && level == EnemyGenerator.level && EnemyGenerator.isBossLevel) {
			// On entering any phase other than the mid-boss phase, the six non-weapon timers
			// restart from 0, so the new phase waits a full interval before its first attempt.
			if (lastBossPhase != EnemyGenerator.bossPhase && EnemyGenerator.bossPhase != BossCommon.MID_BOSS_LIVE) {
				lastBossPhase = EnemyGenerator.bossPhase;
				timerFTL = 0;
				timerMEGA = 0;
				timerSHIELD = 0;
				timerBARRIER = 0;
				timerDRONE = 0;
				timerTURRET = 0;
			}
			else if (lastBossPhase != EnemyGenerator.bossPhase && EnemyGenerator.bossPhase == BossCommon.MID_BOSS_LIVE) {
				// Entering the mid-boss phase instead places three FTL pickups and one shield
				// right away; passing true skips the chance roll, but each can still be dropped if
				// its spot overlaps something.
				lastBossPhase = EnemyGenerator.bossPhase;
				// The timers are not reset on this path, so normal timed spawns continue alongside
				// these forced ones.
				GenerateSingleFTL(true);
				GenerateSingleFTL(true);
				GenerateSingleFTL(true);				
				GenerateSingleSHIELD(true);
			}
		
			// Intervals and chances are reloaded every frame from the row for the current phase;
			// the mid-boss phase uses the phase 1 values.
			if (EnemyGenerator.bossPhase == BossCommon.LIVE_PHASE_1 || EnemyGenerator.bossPhase == BossCommon.MID_BOSS_LIVE) {
				entityFtlTTL = EnemyGenerator.currentLevelData[GameConfigurations.ENTITY_FTL_TTL_1];
				entityMegaTTL = EnemyGenerator.currentLevelData[GameConfigurations.ENTITY_MEGA_TTL_1];
				entityShieldTTL = EnemyGenerator.currentLevelData[GameConfigurations.ENTITY_SHIELD_TTL_1];
				entityBarrierTTL = EnemyGenerator.currentLevelData[GameConfigurations.ENTITY_BARRIER_TTL_1];
				entityDroneTTL = EnemyGenerator.currentLevelData[GameConfigurations.ENTITY_DRONE_TTL_1];
				entityTurretTTL = EnemyGenerator.currentLevelData[GameConfigurations.ENTITY_TURRET_TTL_1];
				
				entityFtlPGEN = EnemyGenerator.currentLevelData[GameConfigurations.PGEN_ENTITY_FTL_1];
				entityMegaPGEN = EnemyGenerator.currentLevelData[GameConfigurations.PGEN_ENTITY_MEGA_1];
				entityShieldPGEN = EnemyGenerator.currentLevelData[GameConfigurations.PGEN_ENTITY_SHIELD_1];
				entityBarrierPGEN = EnemyGenerator.currentLevelData[GameConfigurations.PGEN_ENTITY_BARRIER_1];
				entityDronePGEN = EnemyGenerator.currentLevelData[GameConfigurations.PGEN_ENTITY_DRONE_1];
				entityTurretPGEN = EnemyGenerator.currentLevelData[GameConfigurations.PGEN_ENTITY_TURRET_1];
			}
			else if (EnemyGenerator.bossPhase == BossCommon.LIVE_PHASE_2) {
				entityFtlTTL = EnemyGenerator.currentLevelData[GameConfigurations.ENTITY_FTL_TTL_2];
				entityMegaTTL = EnemyGenerator.currentLevelData[GameConfigurations.ENTITY_MEGA_TTL_2];
				entityShieldTTL = EnemyGenerator.currentLevelData[GameConfigurations.ENTITY_SHIELD_TTL_2];
				entityBarrierTTL = EnemyGenerator.currentLevelData[GameConfigurations.ENTITY_BARRIER_TTL_2];
				entityDroneTTL = EnemyGenerator.currentLevelData[GameConfigurations.ENTITY_DRONE_TTL_2];
				entityTurretTTL = EnemyGenerator.currentLevelData[GameConfigurations.ENTITY_TURRET_TTL_2];
				
				entityFtlPGEN = EnemyGenerator.currentLevelData[GameConfigurations.PGEN_ENTITY_FTL_2];
				entityMegaPGEN = EnemyGenerator.currentLevelData[GameConfigurations.PGEN_ENTITY_MEGA_2];
				entityShieldPGEN = EnemyGenerator.currentLevelData[GameConfigurations.PGEN_ENTITY_SHIELD_2];
				entityBarrierPGEN = EnemyGenerator.currentLevelData[GameConfigurations.PGEN_ENTITY_BARRIER_2];
				entityDronePGEN = EnemyGenerator.currentLevelData[GameConfigurations.PGEN_ENTITY_DRONE_2];
				entityTurretPGEN = EnemyGenerator.currentLevelData[GameConfigurations.PGEN_ENTITY_TURRET_2];
			}
			else if (EnemyGenerator.bossPhase == BossCommon.LIVE_PHASE_3) {
				entityFtlTTL = EnemyGenerator.currentLevelData[GameConfigurations.ENTITY_FTL_TTL_3];
				entityMegaTTL = EnemyGenerator.currentLevelData[GameConfigurations.ENTITY_MEGA_TTL_3];
				entityShieldTTL = EnemyGenerator.currentLevelData[GameConfigurations.ENTITY_SHIELD_TTL_3];
				entityBarrierTTL = EnemyGenerator.currentLevelData[GameConfigurations.ENTITY_BARRIER_TTL_3];
				entityDroneTTL = EnemyGenerator.currentLevelData[GameConfigurations.ENTITY_DRONE_TTL_3];
				entityTurretTTL = EnemyGenerator.currentLevelData[GameConfigurations.ENTITY_TURRET_TTL_3];
				
				entityFtlPGEN = EnemyGenerator.currentLevelData[GameConfigurations.PGEN_ENTITY_FTL_3];
				entityMegaPGEN = EnemyGenerator.currentLevelData[GameConfigurations.PGEN_ENTITY_MEGA_3];
				entityShieldPGEN = EnemyGenerator.currentLevelData[GameConfigurations.PGEN_ENTITY_SHIELD_3];
				entityBarrierPGEN = EnemyGenerator.currentLevelData[GameConfigurations.PGEN_ENTITY_BARRIER_3];
				entityDronePGEN = EnemyGenerator.currentLevelData[GameConfigurations.PGEN_ENTITY_DRONE_3];
				entityTurretPGEN = EnemyGenerator.currentLevelData[GameConfigurations.PGEN_ENTITY_TURRET_3];
			}
			else {
				// In any other boss phase the six non-weapon kinds are turned off; -1 and 0 both
				// fail the enabled tests below.
				entityFtlTTL = -1;
				entityMegaTTL = -1;
				entityShieldTTL = -1;
				entityBarrierTTL = -1;
				entityDroneTTL = -1;
				entityTurretTTL = -1;
				entityFtlPGEN = 0;
				entityMegaPGEN = 0;
				entityShieldPGEN = 0;
				entityBarrierPGEN = 0;
				entityDronePGEN = 0;
				entityTurretPGEN = 0;
			}
		}

		// Each kind uses the same pattern. It runs only when the interval is not -1 and the chance
		// is not 0, builds up frame time, and makes at most one attempt per frame. With an
		// interval of 5, a timer at 4.99 plus 0.03 reaches 5.02, an attempt follows, and 0.02
		// carries over.
		if (entityFtlTTL != -1 && entityFtlPGEN != 0)
		{
			timerFTL += deltaTime;
			if (timerFTL >= entityFtlTTL)
			{
				// Subtracting the interval instead of resetting to 0 keeps the remainder, so the
				// average rate stays at one attempt per interval whatever the frame times.
				timerFTL -= entityFtlTTL;
				GenerateSingleFTL(false);
			}
		}

		if (entityMegaTTL != -1 && entityMegaPGEN != 0)
		{
			timerMEGA += deltaTime;
			if (timerMEGA >= entityMegaTTL)
			{
				timerMEGA -= entityMegaTTL;
				GenerateSingleMEGA();
			}
		}

		if (entityShieldTTL != -1 && entityShieldPGEN != 0)
		{
			timerSHIELD += deltaTime;
			if (timerSHIELD >= entityShieldTTL)
			{
				timerSHIELD -= entityShieldTTL;
				GenerateSingleSHIELD(false);
			}
		}

		// A pending score is tried every frame until a free spot is found. The previous score
		// pickup is cleared before each try, so it goes away even if this try fails.
		if (needAnEntityBonusScoreOf != -1)
		{
			if (lastEntityScoreScript != null)
				lastEntityScoreScript.ClearEntityBonus();
			
			GenerateSingleSCORE();
		}
		
		// A barrier attempt can fail on its chance roll, and it retries next frame only when the
		// first end overlaps something.
		if (entityBarrierTTL != -1 && entityBarrierPGEN != 0)
		{
			timerBARRIER += deltaTime;
			if (timerBARRIER >= entityBarrierTTL)
			{
				timerBARRIER -= entityBarrierTTL;
				GenerateGroupBARRIER();
			}
		}
		
		if (entityDroneTTL != -1 && entityDronePGEN != 0)
		{
			timerDRONE += deltaTime;
			if (timerDRONE >= entityDroneTTL)
			{
				timerDRONE -= entityDroneTTL;
				GenerateSingleDRONE(false);
			}
		}
		
		if (entityTurretTTL != -1 && entityTurretPGEN != 0)
		{
			timerTURRET += deltaTime;
			if (timerTURRET >= entityTurretTTL)
			{
				timerTURRET -= entityTurretTTL;
				GenerateSingleTURRET(false);
			}
		}
		
		// Weapon pickups follow the same timer pattern. On arcade boss levels GeneratorLevelUp
		// sets their intervals to -1, so these blocks are skipped there.
		if (entityBombTTL != -1 && entityBombPGEN != 0)
		{
			timerBOMB += deltaTime;
			if (timerBOMB >= entityBombTTL)
			{
				timerBOMB -= entityBombTTL;
				GenerateSingleBOMB();
			}
		}
		
		if (entityLaserTTL != -1 && entityLaserPGEN != 0)
		{
			timerLASER += deltaTime;
			if (timerLASER >= entityLaserTTL)
			{
				timerLASER -= entityLaserTTL;
				GenerateSingleLASER();
			}
		}
		
		if (entityGlobeTTL != -1 && entityGlobePGEN != 0)
		{
			timerGLOBE += deltaTime;
			if (timerGLOBE >= entityGlobeTTL)
			{
				timerGLOBE -= entityGlobeTTL;
				GenerateSingleGLOBE();
			}
		}
		
		if (entityCrystalTTL != -1 && entityCrystalPGEN != 0)
		{
			timerCRYSTAL += deltaTime;
			if (timerCRYSTAL >= entityCrystalTTL)
			{
				timerCRYSTAL -= entityCrystalTTL;
				GenerateSingleCRYSTAL();
			}
		}
		
		if (entityMGunTTL != -1 && entityMGunPGEN != 0)
		{
			timerMGUN += deltaTime;
			if (timerMGUN >= entityMGunTTL)
			{
				timerMGUN -= entityMGunTTL;
				GenerateSingleMGUN();
			}
		}
		
		if (entityMissleTTL != -1 && entityMisslePGEN != 0)
		{
			timerMISSLE += deltaTime;
			if (timerMISSLE >= entityMissleTTL)
			{
				timerMISSLE -= entityMissleTTL;
				GenerateSingleMISSLE();
			}
		}
		
		if (entityVirusTTL != -1 && entityVirusPGEN != 0)
		{
			timerVIRUS += deltaTime;
			if (timerVIRUS >= entityVirusTTL)
			{
				timerVIRUS -= entityVirusTTL;
				GenerateSingleVIRUS();
			}
		}
		
		// The level rose since the last GeneratorLevelUp. The cleanup below runs only when the new
		// level is an arcade boss level; all timers restart and settings reload in any case.
		if (level < EnemyGenerator.level) {
			// Resetting lastBossPhase makes the first boss phase count as a change, which triggers
			// the reset or the forced spawns above.
			if (InGameHandler.gameMode == InGameHandler.ARCADE_MODE && EnemyGenerator.isBossLevel) {
				lastBossPhase = BossCommon.NONE;
				
				// Among the bonus pickups only megas are cleared, so FTL, shield and score pickups
				// stay on the field into the boss level.
				Component[] tmpBonuses = GetComponentsInChildren(typeof(EntityBonus));
				foreach (EntityBonus tmp in tmpBonuses) {
					if (tmp.bonusType == EntityBonus.ENTITY_MEGA)
						tmp.ClearEntityBonus();
				}
				
				// Barriers, drones, turrets, weapon pickups and the active weapon effects are all
				// cleared for the boss level.
				Component[] tmpBarriersGroup = GetComponentsInChildren(typeof(EntityBarrierGroup));
				foreach (EntityBarrierGroup tmp in tmpBarriersGroup) {
					tmp.ClearEntityBarrierGroup();
				}
				
				Component[] tmpDrones = GetComponentsInChildren(typeof(EntityDrone));
				foreach (EntityDrone tmp in tmpDrones) {
					tmp.ClearEntityDrone();
				}
				
				Component[] tmpTurrets = GetComponentsInChildren(typeof(EntityTurret));
				foreach (EntityTurret tmp in tmpTurrets) {
					tmp.ClearEntityTurret();
				}
				
				Component[] tmpWeapons = GetComponentsInChildren(typeof(EntityWeapon));
				foreach (EntityWeapon tmp in tmpWeapons) {
					tmp.ClearEntityWeapon();
				}
				
				Component[] tmpBombFXs = GetComponentsInChildren(typeof(BombFXHandler));
				foreach (BombFXHandler tmp in tmpBombFXs) {
					tmp.ClearBombFXHandler();
				}
				
				Component[] tmpLaserFXs = GetComponentsInChildren(typeof(LaserFXHandler));
				foreach (LaserFXHandler tmp in tmpLaserFXs) {
					tmp.ClearLaserFXHandler();
				}
				
				Component[] tmpGlobeFXs = GetComponentsInChildren(typeof(GlobeFXHandler));
				foreach (GlobeFXHandler tmp in tmpGlobeFXs) {
					tmp.ClearGlobeFXHandler();
				}
				
				Component[] tmpCrystalFXs = GetComponentsInChildren(typeof(CrystalFXHandler));
				foreach (CrystalFXHandler tmp in tmpCrystalFXs) {
					tmp.ClearCrystalFXHandler();
				}
				
				Component[] tmpMachineGunFXs = GetComponentsInChildren(typeof(MachineGunFXHandler));
				foreach (MachineGunFXHandler tmp in tmpMachineGunFXs) {
					tmp.ClearMachineGunFXHandler();
				}
				// The machine-gun bullet count is set to 0 along with clearing those effects, a
				// step ClearGenerator does not take.
				MachineGunFXManager.numBullets = 0;
				
				Component[] tmpSeekerMissleFXs = GetComponentsInChildren(typeof(SeekerMissleFXHandler));
				foreach (SeekerMissleFXHandler tmp in tmpSeekerMissleFXs) {
					tmp.ClearSeekerMissleFXHandler();
				}
				
				Component[] tmpVirusFXs = GetComponentsInChildren(typeof(VirusFXHandler));
				foreach (VirusFXHandler tmp in tmpVirusFXs) {
					tmp.ClearVirusFXHandler();
				}
			}
			
			// Every timer restarts so each kind waits a full new interval at the new level.
			timerFTL = 0;
			timerMEGA = 0;
			timerSHIELD = 0;
			timerBARRIER = 0;
			timerDRONE = 0;
			timerTURRET = 0;
			
			timerBOMB = 0;
			timerLASER = 0;
			timerGLOBE = 0;
			timerCRYSTAL = 0;
			timerMGUN = 0;
			timerMISSLE = 0;
			timerVIRUS = 0;
			
			// Sets level to EnemyGenerator.level, so this branch runs once per level change.
			GeneratorLevelUp();
		}
	}

	/// <summary>
	/// Clears every child entity and effect this generator owns, including all bonus kinds and
	/// shield explosions, by calling each component's own Clear method; it changes no timers or
	/// settings.
	/// </summary>
	public virtual void ClearGenerator()
	{
		Component[] tmpBonuses = GetComponentsInChildren(typeof(EntityBonus));
		foreach (EntityBonus tmp in tmpBonuses) {
			tmp.ClearEntityBonus();
		}
		
		Component[] tmpBarriersGroup = GetComponentsInChildren(typeof(EntityBarrierGroup));
		foreach (EntityBarrierGroup tmp in tmpBarriersGroup) {
			tmp.ClearEntityBarrierGroup();
		}
		
		Component[] tmpDrones = GetComponentsInChildren(typeof(EntityDrone));
		foreach (EntityDrone tmp in tmpDrones) {
			tmp.ClearEntityDrone();
		}
		
		Component[] tmpTurrets = GetComponentsInChildren(typeof(EntityTurret));
		foreach (EntityTurret tmp in tmpTurrets) {
			tmp.ClearEntityTurret();
		}
		
		Component[] tmpWeapons = GetComponentsInChildren(typeof(EntityWeapon));
		foreach (EntityWeapon tmp in tmpWeapons) {
			tmp.ClearEntityWeapon();
		}
		
		Component[] tmpBombFXs = GetComponentsInChildren(typeof(BombFXHandler));
		foreach (BombFXHandler tmp in tmpBombFXs) {
			tmp.ClearBombFXHandler();
		}
		
		Component[] tmpLaserFXs = GetComponentsInChildren(typeof(LaserFXHandler));
		foreach (LaserFXHandler tmp in tmpLaserFXs) {
			tmp.ClearLaserFXHandler();
		}
		
		Component[] tmpGlobeFXs = GetComponentsInChildren(typeof(GlobeFXHandler));
		foreach (GlobeFXHandler tmp in tmpGlobeFXs) {
			tmp.ClearGlobeFXHandler();
		}
		
		Component[] tmpCrystalFXs = GetComponentsInChildren(typeof(CrystalFXHandler));
		foreach (CrystalFXHandler tmp in tmpCrystalFXs) {
			tmp.ClearCrystalFXHandler();
		}
		
		Component[] tmpMachineGunFXs = GetComponentsInChildren(typeof(MachineGunFXHandler));
		foreach (MachineGunFXHandler tmp in tmpMachineGunFXs) {
			tmp.ClearMachineGunFXHandler();
		}
		
		Component[] tmpSeekerMissleFXs = GetComponentsInChildren(typeof(SeekerMissleFXHandler));
		foreach (SeekerMissleFXHandler tmp in tmpSeekerMissleFXs) {
			tmp.ClearSeekerMissleFXHandler();
		}
		
		Component[] tmpVirusFXs = GetComponentsInChildren(typeof(VirusFXHandler));
		foreach (VirusFXHandler tmp in tmpVirusFXs) {
			tmp.ClearVirusFXHandler();
		}
		
		// Shield explosion effects are cleared only here, not in the level-change cleanup.
		Component[] tmpShieldExplosionFXs = GetComponentsInChildren(typeof(ShieldExplosionFX));
		foreach (ShieldExplosionFX tmp in tmpShieldExplosionFXs) {
			tmp.ClearShieldExplosionFX();
		}
	}

	/// <summary>
	/// Copies EnemyGenerator.level into level and loads settings. Outside arcade boss levels it
	/// reads the level-wide values for all 13 kinds; on arcade boss levels it turns off only the
	/// seven weapon kinds and leaves the other six to the per-phase block in Update.
	/// </summary>
	private void GeneratorLevelUp()
	{
		level = EnemyGenerator.level;

		// The level-wide row is used in every mode except arcade, and on arcade levels that are
		// not boss levels.
		if (InGameHandler.gameMode != InGameHandler.ARCADE_MODE || !EnemyGenerator.isBossLevel) {
			entityFtlTTL = EnemyGenerator.currentLevelData[GameConfigurations.ENTITY_FTL_TTL];
			entityMegaTTL = EnemyGenerator.currentLevelData[GameConfigurations.ENTITY_MEGA_TTL];
			entityShieldTTL = EnemyGenerator.currentLevelData[GameConfigurations.ENTITY_SHIELD_TTL];
			entityBarrierTTL = EnemyGenerator.currentLevelData[GameConfigurations.ENTITY_BARRIER_TTL];
			entityDroneTTL = EnemyGenerator.currentLevelData[GameConfigurations.ENTITY_DRONE_TTL];
			entityTurretTTL = EnemyGenerator.currentLevelData[GameConfigurations.ENTITY_TURRET_TTL];
			entityBombTTL = EnemyGenerator.currentLevelData[GameConfigurations.ENTITY_WPN_BOMB_TTL];
			entityLaserTTL = EnemyGenerator.currentLevelData[GameConfigurations.ENTITY_WPN_LASER_TTL];
			entityGlobeTTL = EnemyGenerator.currentLevelData[GameConfigurations.ENTITY_WPN_GLOBE_TTL];
			entityCrystalTTL = EnemyGenerator.currentLevelData[GameConfigurations.ENTITY_WPN_CRYSTAL_TTL];
			entityMGunTTL = EnemyGenerator.currentLevelData[GameConfigurations.ENTITY_WPN_MGUN_TTL];
			entityMissleTTL = EnemyGenerator.currentLevelData[GameConfigurations.ENTITY_WPN_MISSLE_TTL];
			entityVirusTTL = EnemyGenerator.currentLevelData[GameConfigurations.ENTITY_WPN_VIRUS_TTL];
			
			entityFtlPGEN = EnemyGenerator.currentLevelData[GameConfigurations.PGEN_ENTITY_FTL];
			entityMegaPGEN = EnemyGenerator.currentLevelData[GameConfigurations.PGEN_ENTITY_MEGA];
			entityShieldPGEN = EnemyGenerator.currentLevelData[GameConfigurations.PGEN_ENTITY_SHIELD];
			entityBarrierPGEN = EnemyGenerator.currentLevelData[GameConfigurations.PGEN_ENTITY_BARRIER];
			entityDronePGEN = EnemyGenerator.currentLevelData[GameConfigurations.PGEN_ENTITY_DRONE];
			entityTurretPGEN = EnemyGenerator.currentLevelData[GameConfigurations.PGEN_ENTITY_TURRET];
			entityBombPGEN = EnemyGenerator.currentLevelData[GameConfigurations.PGEN_ENTITY_WPN_BOMB];
			entityLaserPGEN = EnemyGenerator.currentLevelData[GameConfigurations.PGEN_ENTITY_WPN_LASER];
			entityGlobePGEN = EnemyGenerator.currentLevelData[GameConfigurations.PGEN_ENTITY_WPN_GLOBE];
			entityCrystalPGEN = EnemyGenerator.currentLevelData[GameConfigurations.PGEN_ENTITY_WPN_CRYSTAL];
			entityMGunPGEN = EnemyGenerator.currentLevelData[GameConfigurations.PGEN_ENTITY_WPN_MGUN];
			entityMisslePGEN = EnemyGenerator.currentLevelData[GameConfigurations.PGEN_ENTITY_WPN_MISSLE];
			entityVirusPGEN = EnemyGenerator.currentLevelData[GameConfigurations.PGEN_ENTITY_WPN_VIRUS];
		}
		else {
			// On boss levels the weapon settings stay off until the next call, because the
			// per-phase block in Update never writes them.
			entityBombTTL = -1;
			entityLaserTTL = -1;
			entityGlobeTTL = -1;
			entityCrystalTTL = -1;
			entityMGunTTL = -1;
			entityMissleTTL = -1;
			entityVirusTTL = -1;
			
			entityBombPGEN = 0;
			entityLaserPGEN = 0;
			entityGlobePGEN = 0;
			entityCrystalPGEN = 0;
			entityMGunPGEN = 0;
			entityMisslePGEN = 0;
			entityVirusPGEN = 0;
		}
	}

	/// <summary>
	/// Spawns one FTL bonus. Passing true skips the chance roll, as for the mid-boss forced spawns,
	/// but the overlap test still applies.
	/// </summary>
	private void GenerateSingleFTL(bool b)
	{
		//pgen
		float p = Random.value;
		float pgen = entityFtlPGEN;
		// Random.value is in 0 to 1 inclusive; the spawn goes ahead only when 0 < p ≤ pgen. A
		// failed roll does not refund the timer, so the next try comes a full interval later.
		if (!b && (p == 0 || p > pgen))
			return;

		//entities local variables
		float entitiesMaxRadius = 2 /* radius */;

		//start
		float x = Random.Range( -(InGameHandler.X_LIMIT - 2 - entitiesMaxRadius), (InGameHandler.X_LIMIT - 2 - entitiesMaxRadius) );
		float y = Random.Range( -(InGameHandler.Y_LIMIT - 3 - entitiesMaxRadius), (InGameHandler.Y_LIMIT - 3 - entitiesMaxRadius) );
		
		// x was drawn within ±(X_LIMIT − 4) and y within ±(Y_LIMIT − 5), keeping a pickup of
		// radius 2 clear of the play edges; with X_LIMIT 20 that is x in ±16.
		Vector3 pos = new Vector3(x, y, entityFTLPrefab.position.z);
		// The layer mask has one bit for the entities layer and one for the laser barrier layer;
		// the & 31 keeps each shift within the 32 bits of an int, and << applies before |.
		var mask = 1 << (InGameHandler.ENTITIES_LAYER & 31) | 1 << (InGameHandler.LASER_BARRIER_LAYER & 31);
		// Any collider on those layers within radius 2 of the spot blocks this spawn.
		if (Physics2D.OverlapCircle(pos, entitiesMaxRadius, mask)){
			// Adding the interval back undoes the subtraction in Update, so the timer is above the
			// interval again and the next frame tries a new spot. For example, 5.02 minus 5 plus 5
			// gives 5.02, and the next frame makes another attempt.
			timerFTL += entityFtlTTL; //update the ellapsed time, entity can't be generated at this time
		}else{
			//create the final entity
			Transform child = (Transform) Object.Instantiate(entityFTLPrefab, pos, entityFTLPrefab.rotation);
			// Parenting under the generator is what lets ClearGenerator and the level-change
			// cleanup find this entity.
			child.parent = entityGeneratorTransform;
			EntityBonus entity = (EntityBonus) child.GetComponent(typeof(EntityBonus));
			// The -1 is the same value that needAnEntityBonusScoreOf uses for none; only score
			// pickups get a real value here.
			entity.InitEntityBonus(EntityBonus.ENTITY_FTL, -1);
		}
	}

	/// <summary>
	/// Spawns one mega bonus through the same chance, spot and overlap steps as FTL, with no forced
	/// path, so a failed roll always returns.
	/// </summary>
	private void GenerateSingleMEGA()
	{
		//pgen
		float p = Random.value;
		float pgen = entityMegaPGEN;
		if (p == 0 || p > pgen)
			return;

		//entities local variables
		float entitiesMaxRadius = 2 /* radius */;

		//start
		float x = Random.Range( -(InGameHandler.X_LIMIT - 2 - entitiesMaxRadius), (InGameHandler.X_LIMIT - 2 - entitiesMaxRadius) );
		float y = Random.Range( -(InGameHandler.Y_LIMIT - 3 - entitiesMaxRadius), (InGameHandler.Y_LIMIT - 3 - entitiesMaxRadius) );
		
		Vector3 pos = new Vector3(x, y, entityMegaPrefab.position.z);
		var mask = 1 << (InGameHandler.ENTITIES_LAYER & 31) | 1 << (InGameHandler.LASER_BARRIER_LAYER & 31);
		if (Physics2D.OverlapCircle(pos, entitiesMaxRadius, mask)){
			timerMEGA += entityMegaTTL; //update the ellapsed time, entity can't be generated at this time
		}else{
			//create the final entity
			Transform child = (Transform) Object.Instantiate(entityMegaPrefab, pos, entityMegaPrefab.rotation);
			child.parent = entityGeneratorTransform;
			EntityBonus entity = (EntityBonus) child.GetComponent(typeof(EntityBonus));
			entity.InitEntityBonus(EntityBonus.ENTITY_MEGA, -1);
		}
	}

	/// <summary>
	/// Spawns one shield bonus; like FTL it takes a flag that skips the chance roll, used when the
	/// mid-boss phase begins.
	/// </summary>
	private void GenerateSingleSHIELD(bool b)
	{
		//pgen
		float p = Random.value;
		float pgen = entityShieldPGEN;
		if (!b && (p == 0 || p > pgen))
			return;

		//entities local variables
		float entitiesMaxRadius = 2 /* radius */;

		//start
		float x = Random.Range( -(InGameHandler.X_LIMIT - 2 - entitiesMaxRadius), (InGameHandler.X_LIMIT - 2 - entitiesMaxRadius) );
		float y = Random.Range( -(InGameHandler.Y_LIMIT - 3 - entitiesMaxRadius), (InGameHandler.Y_LIMIT - 3 - entitiesMaxRadius) );
		
		Vector3 pos = new Vector3(x, y, entityShieldPrefab.position.z);
		var mask = 1 << (InGameHandler.ENTITIES_LAYER & 31) | 1 << (InGameHandler.LASER_BARRIER_LAYER & 31);
		if (Physics2D.OverlapCircle(pos, entitiesMaxRadius, mask)){
			timerSHIELD += entityShieldTTL; //update the ellapsed time, entity can't be generated at this time
		}else{
			//create the final entity
			Transform child = (Transform) Object.Instantiate(entityShieldPrefab, pos, entityShieldPrefab.rotation);
			child.parent = entityGeneratorTransform;
			EntityBonus entity = (EntityBonus) child.GetComponent(typeof(EntityBonus));
			entity.InitEntityBonus(EntityBonus.ENTITY_SHIELD, -1);
		}
	}

	/// <summary>
	/// Spawns the pending score pickup with no chance roll. On overlap it returns without touching
	/// the pending value, so Update tries again next frame.
	/// </summary>
	private void GenerateSingleSCORE()
	{
		//entities local variables
		float entitiesMaxRadius = 2 /* radius */;

		//start
		float x = Random.Range( -(InGameHandler.X_LIMIT - 2 - entitiesMaxRadius), (InGameHandler.X_LIMIT - 2 - entitiesMaxRadius) );
		float y = Random.Range( -(InGameHandler.Y_LIMIT - 3 - entitiesMaxRadius), (InGameHandler.Y_LIMIT - 3 - entitiesMaxRadius) );
		
		Vector3 pos = new Vector3(x, y, entityScorePrefab.position.z);
		var mask = 1 << (InGameHandler.ENTITIES_LAYER & 31) | 1 << (InGameHandler.LASER_BARRIER_LAYER & 31);
		if (Physics2D.OverlapCircle(pos, entitiesMaxRadius, mask)){
			return; // the score can't be generated at this time
		}else{
			//create the final entity
			Transform child = (Transform) Object.Instantiate(entityScorePrefab, pos, entityScorePrefab.rotation);
			child.parent = entityGeneratorTransform;
			EntityBonus entity = (EntityBonus) child.GetComponent(typeof(EntityBonus));
			// The pending value becomes the pickup's score, and the pickup is kept so the next
			// request can clear it first.
			entity.InitEntityBonus(EntityBonus.ENTITY_SCORE, needAnEntityBonusScoreOf);
			lastEntityScoreScript = entity;
			
			// Clearing the request only after a successful spawn keeps Update from spawning it
			// again.
			needAnEntityBonusScoreOf = -1;
		}
	}

	/// <summary>
	/// Spawns a pair of barrier ends a barrier distance apart, joined through one group object,
	/// after the usual chance roll.
	/// </summary>
	private void GenerateGroupBARRIER()
	{
		//pgen
		float p = Random.value;
		float pgen = entityBarrierPGEN;
		if (p == 0 || p > pgen)
			return;

		//start
		if (InGameHandler.gameMode != InGameHandler.ARCADE_MODE || InGameHandler.arcadeStartLevel != 56) {
			// In most cases the first end may fall anywhere in the inner box; the arcade start
			// level 56 case below instead draws it from the outer 40 percent on the left or right
			// side.
			position1.x = Random.Range( -FIRST_BARRIER_X_LIMIT, FIRST_BARRIER_X_LIMIT );
			position1.y = Random.Range( -FIRST_BARRIER_Y_LIMIT, FIRST_BARRIER_Y_LIMIT );
		}
		else if (Random.Range(0, 2) == 0) {
			// Random.Range(0, 2) with int arguments returns 0 or 1, so each side is picked half
			// the time. With an inner x limit of 8, the left band is x from -8 to -4.8.
			position1.x = Random.Range( -FIRST_BARRIER_X_LIMIT, -FIRST_BARRIER_X_LIMIT * 0.6f );
			position1.y = Random.Range( -FIRST_BARRIER_Y_LIMIT, FIRST_BARRIER_Y_LIMIT );
		}
		else {
			position1.x = Random.Range( FIRST_BARRIER_X_LIMIT * 0.6f, FIRST_BARRIER_X_LIMIT );
			position1.y = Random.Range( -FIRST_BARRIER_Y_LIMIT, FIRST_BARRIER_Y_LIMIT );
		}
		
		// Random offset direction with each part in -1 to 1, which is then scaled to the barrier
		// distance.
		direction.x = Random.Range(-1.0f,1.0f);
		direction.y = Random.Range(-1.0f,1.0f);
		// An all-zero direction would normalize to zero and put both ends on one point, so x is
		// nudged to keep the length nonzero.
		if(direction.x == 0 && direction.y == 0)
			direction.x = 0.1f;
		// After normalizing and scaling by 10, the offset is exactly 10 long; for example (0.6,
		// 0.8) becomes (6, 8).
		direction = direction.normalized;
		direction.x = direction.x * ENTITY_BARRIER_DISTANCE;
		direction.y = direction.y * ENTITY_BARRIER_DISTANCE;
		
		// The second end is the first plus the offset, so the ends are always a barrier distance
		// apart and inside the outer box.
		position2.x = position1.x + direction.x;
		position2.y = position1.y + direction.y;
		
		// The midpoint is the average of the two ends; ends at (2, 3) and (8, 11) give (5, 7).
		midPoint.x = 0.5f * (position1.x + position2.x);
		midPoint.y = 0.5f * (position1.y + position2.y);

		// The same two-layer mask as the pickups; only the first end is tested, with a radius of
		// 2.
		var mask = 1 << (InGameHandler.ENTITIES_LAYER & 31) | 1 << (InGameHandler.LASER_BARRIER_LAYER & 31);
		//avoid the generation when there is a collision (will generate "non good" border artifacts that glitch the game)
		if (Physics2D.OverlapCircle(position1, 2, mask))
		{
			// Adding the interval back makes the next frame retry with fresh ends, as with the
			// single pickups.
			timerBARRIER += entityBarrierTTL; //update the ellapsed time, entity can't be generated at this time
		}
		else
		{
			// The group is instantiated at the generator's own pose. Its position comes from the
			// three points passed to InitEntityBarrierGroup, not from this transform.
			Transform child = (Transform) Object.Instantiate(entityBarrierGroupPrefab, entityGeneratorTransform.position, entityGeneratorTransform.rotation);
			child.parent = entityGeneratorTransform;
			EntityBarrierGroup entity = (EntityBarrierGroup) child.GetComponent(typeof(EntityBarrierGroup));
			entity.InitEntityBarrierGroup(midPoint, position1, position2);
		}
	}
	
	/// <summary>
	/// Spawns one drone. Its flag skips the chance roll, though every call here passes false, and
	/// the drone receives the player rotation transform.
	/// </summary>
	private void GenerateSingleDRONE(bool b)
	{
		//pgen
		float p = Random.value;
		float pgen = entityDronePGEN;
		if (!b && (p == 0 || p > pgen))
			return;

		//entities local variables
		float entitiesMaxRadius = 2 /* radius */;

		//start
		float x = Random.Range( -(InGameHandler.X_LIMIT - 2 - entitiesMaxRadius), (InGameHandler.X_LIMIT - 2 - entitiesMaxRadius) );
		float y = Random.Range( -(InGameHandler.Y_LIMIT - 3 - entitiesMaxRadius), (InGameHandler.Y_LIMIT - 3 - entitiesMaxRadius) );
		
		Vector3 pos = new Vector3(x, y, entityDronePrefab.position.z);
		var mask = 1 << (InGameHandler.ENTITIES_LAYER & 31) | 1 << (InGameHandler.LASER_BARRIER_LAYER & 31);
		if (Physics2D.OverlapCircle(pos, entitiesMaxRadius, mask)){
			timerDRONE += entityDroneTTL; //update the ellapsed time, entity can't be generated at this time
		}else{
			//create the final entity
			Transform child = (Transform) Object.Instantiate(entityDronePrefab, pos, entityDronePrefab.rotation);
			child.parent = entityGeneratorTransform;
			EntityDrone entity = (EntityDrone) child.GetComponent(typeof(EntityDrone));
			// The drone is given playerRotTransform, which must already be assigned.
			entity.InitEntityDrone(playerRotTransform);
		}
	}
	
	/// <summary>
	/// Spawns one turret through the usual chance, spot and overlap steps; the flag skips the roll,
	/// but the only call passes false.
	/// </summary>
	private void GenerateSingleTURRET(bool b)
	{
		//pgen
		float p = Random.value;
		float pgen = entityTurretPGEN;
		if (!b && (p == 0 || p > pgen))
			return;

		//entities local variables
		float entitiesMaxRadius = 2 /* radius */;

		//start
		float x = Random.Range( -(InGameHandler.X_LIMIT - 2 - entitiesMaxRadius), (InGameHandler.X_LIMIT - 2 - entitiesMaxRadius) );
		float y = Random.Range( -(InGameHandler.Y_LIMIT - 3 - entitiesMaxRadius), (InGameHandler.Y_LIMIT - 3 - entitiesMaxRadius) );
		
		Vector3 pos = new Vector3(x, y, entityTurretPrefab.position.z);
		var mask = 1 << (InGameHandler.ENTITIES_LAYER & 31) | 1 << (InGameHandler.LASER_BARRIER_LAYER & 31);
		if (Physics2D.OverlapCircle(pos, entitiesMaxRadius, mask)){
			timerTURRET += entityTurretTTL; //update the ellapsed time, entity can't be generated at this time
		}else{
			//create the final entity
			Transform child = (Transform) Object.Instantiate(entityTurretPrefab, pos, entityTurretPrefab.rotation);
			child.parent = entityGeneratorTransform;
			EntityTurret entity = (EntityTurret) child.GetComponent(typeof(EntityTurret));
			// Turrets are initialized with no arguments, unlike drones and weapon pickups.
			entity.InitEntityTurret();
		}
	}
	
	/// <summary>
	/// Spawns one bomb weapon pickup; each weapon generator below differs only in prefab, timer,
	/// chance and weapon type.
	/// </summary>
	private void GenerateSingleBOMB()
	{
		//pgen
		float p = Random.value;
		float pgen = entityBombPGEN;
		if (p == 0 || p > pgen)
			return;

		//entities local variables
		float entitiesMaxRadius = 2 /* radius */;

		//start
		float x = Random.Range( -(InGameHandler.X_LIMIT - 2 - entitiesMaxRadius), (InGameHandler.X_LIMIT - 2 - entitiesMaxRadius) );
		float y = Random.Range( -(InGameHandler.Y_LIMIT - 3 - entitiesMaxRadius), (InGameHandler.Y_LIMIT - 3 - entitiesMaxRadius) );
		
		Vector3 pos = new Vector3(x, y, entityBombPrefab.position.z);
		var mask = 1 << (InGameHandler.ENTITIES_LAYER & 31) | 1 << (InGameHandler.LASER_BARRIER_LAYER & 31);
		if (Physics2D.OverlapCircle(pos, entitiesMaxRadius, mask)){
			timerBOMB += entityBombTTL; //update the ellapsed time, entity can't be generated at this time
		}else{
			//create the final entity
			Transform child = (Transform) Object.Instantiate(entityBombPrefab, pos, entityBombPrefab.rotation);
			child.parent = entityGeneratorTransform;
			EntityWeapon entity = (EntityWeapon) child.GetComponent(typeof(EntityWeapon));
			// Weapon pickups get the weapon type plus both player references, which must be
			// assigned before any weapon kind is enabled.
			entity.InitEntityWeapon(EntityWeapon.ENTITY_BOMB, playerRotTransform, scriptPlayer);
		}
	}

	/// <summary>
	/// Spawns one laser weapon pickup using the shared chance, spot and overlap steps.
	/// </summary>
	private void GenerateSingleLASER()
	{
		//pgen
		float p = Random.value;
		float pgen = entityLaserPGEN;
		if (p == 0 || p > pgen)
			return;

		//entities local variables
		float entitiesMaxRadius = 2 /* radius */;

		//start
		float x = Random.Range( -(InGameHandler.X_LIMIT - 2 - entitiesMaxRadius), (InGameHandler.X_LIMIT - 2 - entitiesMaxRadius) );
		float y = Random.Range( -(InGameHandler.Y_LIMIT - 3 - entitiesMaxRadius), (InGameHandler.Y_LIMIT - 3 - entitiesMaxRadius) );
		
		Vector3 pos = new Vector3(x, y, entityLaserPrefab.position.z);
		var mask = 1 << (InGameHandler.ENTITIES_LAYER & 31) | 1 << (InGameHandler.LASER_BARRIER_LAYER & 31);
		if (Physics2D.OverlapCircle(pos, entitiesMaxRadius, mask)){
			timerLASER += entityLaserTTL; //update the ellapsed time, entity can't be generated at this time
		}else{
			//create the final entity
			Transform child = (Transform) Object.Instantiate(entityLaserPrefab, pos, entityLaserPrefab.rotation);
			child.parent = entityGeneratorTransform;
			EntityWeapon entity = (EntityWeapon) child.GetComponent(typeof(EntityWeapon));
			entity.InitEntityWeapon(EntityWeapon.ENTITY_LASER, playerRotTransform, scriptPlayer);
		}
	}

	/// <summary>
	/// Spawns one globe weapon pickup; when the spot overlaps, its timer is refilled for a retry
	/// next frame.
	/// </summary>
	private void GenerateSingleGLOBE()
	{
		//pgen
		float p = Random.value;
		float pgen = entityGlobePGEN;
		if (p == 0 || p > pgen)
			return;

		//entities local variables
		float entitiesMaxRadius = 2 /* radius */;

		//start
		float x = Random.Range( -(InGameHandler.X_LIMIT - 2 - entitiesMaxRadius), (InGameHandler.X_LIMIT - 2 - entitiesMaxRadius) );
		float y = Random.Range( -(InGameHandler.Y_LIMIT - 3 - entitiesMaxRadius), (InGameHandler.Y_LIMIT - 3 - entitiesMaxRadius) );
		
		Vector3 pos = new Vector3(x, y, entityGlobePrefab.position.z);
		var mask = 1 << (InGameHandler.ENTITIES_LAYER & 31) | 1 << (InGameHandler.LASER_BARRIER_LAYER & 31);
		if (Physics2D.OverlapCircle(pos, entitiesMaxRadius, mask)){
			timerGLOBE += entityGlobeTTL; //update the ellapsed time, entity can't be generated at this time
		}else{
			//create the final entity
			Transform child = (Transform) Object.Instantiate(entityGlobePrefab, pos, entityGlobePrefab.rotation);
			child.parent = entityGeneratorTransform;
			EntityWeapon entity = (EntityWeapon) child.GetComponent(typeof(EntityWeapon));
			entity.InitEntityWeapon(EntityWeapon.ENTITY_GLOBE, playerRotTransform, scriptPlayer);
		}
	}
	
	/// <summary>
	/// Spawns one crystal weapon pickup, following the same steps as the other weapons.
	/// </summary>
	private void GenerateSingleCRYSTAL()
	{
		//pgen
		float p = Random.value;
		float pgen = entityCrystalPGEN;
		if (p == 0 || p > pgen)
			return;

		//entities local variables
		float entitiesMaxRadius = 2 /* radius */;

		//start
		float x = Random.Range( -(InGameHandler.X_LIMIT - 2 - entitiesMaxRadius), (InGameHandler.X_LIMIT - 2 - entitiesMaxRadius) );
		float y = Random.Range( -(InGameHandler.Y_LIMIT - 3 - entitiesMaxRadius), (InGameHandler.Y_LIMIT - 3 - entitiesMaxRadius) );
		
		Vector3 pos = new Vector3(x, y, entityCrystalPrefab.position.z);
		var mask = 1 << (InGameHandler.ENTITIES_LAYER & 31) | 1 << (InGameHandler.LASER_BARRIER_LAYER & 31);
		if (Physics2D.OverlapCircle(pos, entitiesMaxRadius, mask)){
			timerCRYSTAL += entityCrystalTTL; //update the ellapsed time, entity can't be generated at this time
		}else{
			//create the final entity
			Transform child = (Transform) Object.Instantiate(entityCrystalPrefab, pos, entityCrystalPrefab.rotation);
			child.parent = entityGeneratorTransform;
			EntityWeapon entity = (EntityWeapon) child.GetComponent(typeof(EntityWeapon));
			entity.InitEntityWeapon(EntityWeapon.ENTITY_CRYSTAL, playerRotTransform, scriptPlayer);
		}
	}
	
	/// <summary>
	/// Spawns one machine-gun weapon pickup, following the same steps as the other weapons.
	/// </summary>
	private void GenerateSingleMGUN()
	{
		//pgen
		float p = Random.value;
		float pgen = entityMGunPGEN;
		if (p == 0 || p > pgen)
			return;

		//entities local variables
		float entitiesMaxRadius = 2 /* radius */;

		//start
		float x = Random.Range( -(InGameHandler.X_LIMIT - 2 - entitiesMaxRadius), (InGameHandler.X_LIMIT - 2 - entitiesMaxRadius) );
		float y = Random.Range( -(InGameHandler.Y_LIMIT - 3 - entitiesMaxRadius), (InGameHandler.Y_LIMIT - 3 - entitiesMaxRadius) );
		
		Vector3 pos = new Vector3(x, y, entityMGunPrefab.position.z);
		var mask = 1 << (InGameHandler.ENTITIES_LAYER & 31) | 1 << (InGameHandler.LASER_BARRIER_LAYER & 31);
		if (Physics2D.OverlapCircle(pos, entitiesMaxRadius, mask)){
			timerMGUN += entityMGunTTL; //update the ellapsed time, entity can't be generated at this time
		}else{
			//create the final entity
			Transform child = (Transform) Object.Instantiate(entityMGunPrefab, pos, entityMGunPrefab.rotation);
			child.parent = entityGeneratorTransform;
			EntityWeapon entity = (EntityWeapon) child.GetComponent(typeof(EntityWeapon));
			entity.InitEntityWeapon(EntityWeapon.ENTITY_MGUN, playerRotTransform, scriptPlayer);
		}
	}
	
	/// <summary>
	/// Spawns one missile weapon pickup; a failed chance roll waits a full interval, while an
	/// overlap retries next frame.
	/// </summary>
	private void GenerateSingleMISSLE()
	{
		//pgen
		float p = Random.value;
		float pgen = entityMisslePGEN;
		if (p == 0 || p > pgen)
			return;

		//entities local variables
		float entitiesMaxRadius = 2 /* radius */;

		//start
		float x = Random.Range( -(InGameHandler.X_LIMIT - 2 - entitiesMaxRadius), (InGameHandler.X_LIMIT - 2 - entitiesMaxRadius) );
		float y = Random.Range( -(InGameHandler.Y_LIMIT - 3 - entitiesMaxRadius), (InGameHandler.Y_LIMIT - 3 - entitiesMaxRadius) );
		
		Vector3 pos = new Vector3(x, y, entityMisslePrefab.position.z);
		var mask = 1 << (InGameHandler.ENTITIES_LAYER & 31) | 1 << (InGameHandler.LASER_BARRIER_LAYER & 31);
		if (Physics2D.OverlapCircle(pos, entitiesMaxRadius, mask)){
			timerMISSLE += entityMissleTTL; //update the ellapsed time, entity can't be generated at this time
		}else{
			//create the final entity
			Transform child = (Transform) Object.Instantiate(entityMisslePrefab, pos, entityMisslePrefab.rotation);
			child.parent = entityGeneratorTransform;
			EntityWeapon entity = (EntityWeapon) child.GetComponent(typeof(EntityWeapon));
			entity.InitEntityWeapon(EntityWeapon.ENTITY_MISSLE, playerRotTransform, scriptPlayer);
		}
	}
	
	/// <summary>
	/// Spawns one virus weapon pickup, the last of the seven weapon kinds that arcade boss levels
	/// turn off.
	/// </summary>
	private void GenerateSingleVIRUS()
	{
		//pgen
		float p = Random.value;
		float pgen = entityVirusPGEN;
		if (p == 0 || p > pgen)
			return;

		//entities local variables
		float entitiesMaxRadius = 2 /* radius */;

		//start
		float x = Random.Range( -(InGameHandler.X_LIMIT - 2 - entitiesMaxRadius), (InGameHandler.X_LIMIT - 2 - entitiesMaxRadius) );
		float y = Random.Range( -(InGameHandler.Y_LIMIT - 3 - entitiesMaxRadius), (InGameHandler.Y_LIMIT - 3 - entitiesMaxRadius) );
		
		Vector3 pos = new Vector3(x, y, entityVirusPrefab.position.z);
		var mask = 1 << (InGameHandler.ENTITIES_LAYER & 31) | 1 << (InGameHandler.LASER_BARRIER_LAYER & 31);
		if (Physics2D.OverlapCircle(pos, entitiesMaxRadius, mask)){
			timerVIRUS += entityVirusTTL; //update the ellapsed time, entity can't be generated at this time
		}else{
			//create the final entity
			Transform child = (Transform) Object.Instantiate(entityVirusPrefab, pos, entityVirusPrefab.rotation);
			child.parent = entityGeneratorTransform;
			EntityWeapon entity = (EntityWeapon) child.GetComponent(typeof(EntityWeapon));
			// Like every weapon pickup, the virus pickup is parented under the generator, so the
			// Clear methods can reach it.
			entity.InitEntityWeapon(EntityWeapon.ENTITY_VIRUS, playerRotTransform, scriptPlayer);
		}
	}
	
	public virtual void Main(){}
}
