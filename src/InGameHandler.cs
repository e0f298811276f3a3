/*
 * Coordinates one play session: it enables the player, background, spiral effect, generators,
 * score and camera components and initialises them, later disables and clears them, and reports
 * when the enemy and entity containers have emptied so the shared game state can be reset. Most
 * game-wide state lives in public static fields, which other classes and the save and leaderboard
 * code read and write directly. Arcade progress is kept per level block: the block's start level
 * picks which stored best score seeds a run, and reaching a block's last level saves that block's
 * best and checkpoint to PlayerPrefs. At game end each mode's best result is saved and can be
 * posted to a remote leaderboard table, and another coroutine fetches the top ten rows; both entry
 * points check and set one shared flag so they don't start a request while another is in flight.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// A MonoBehaviour whose inspector fields link the scene components and containers it drives;
/// enemiesTransform and entitiesTransform are the parents whose child counts decide when a clear
/// has finished.
/// </summary>
[System.Serializable]
public class InGameHandler:MonoBehaviour{
//static variables
static public int NEED_INIT = 0;
/// <summary>
/// NEED_INIT, ARCADE_MODE and INFINITY_1ST_BLOCK all hold 0, so a state of 0, a game mode of 0 and
/// the first share slot carry the same value; only the field being compared tells them apart.
/// </summary>
static public int ARCADE_MODE = 0;
static public int INFINITY_1ST_BLOCK = 0;

//classes and comp
public Transform enemiesTransform;
public Transform entitiesTransform;
public PlayerHandler scriptPlayer;
public BackgroundHandler scriptBG;
public EnemyGenerator scriptEnemyGen;
public EntityGenerator scriptEntityGen;
public ScoreHandler scriptScoreHandler;
public SpiralFXHandler scriptSpiralFX;
public CameraHandler scriptCameraHandler;
//fx-prefab
public Transform explosionFXBoss;
public Transform explosionFXEnemy;
public Transform explosionFXEnemySimple;
public Transform explosionFXMid;
public Transform explosionFXMidSimple;
public Transform explosionFXPlayer;

//READONLY VARIABLES
//-LAYERS
static public int PLAYER_LAYER = 9;
/// <summary>
/// The layer values run 9 to 17 in sequence.
/// </summary>
static public int ENEMIES_LAYER = 10;
static public int ENTITIES_LAYER = 11;
static public int BOSS_LAYER = 12;
static public int WEAPON_FX_LAYER = 13;
static public int LASER_BARRIER_LAYER = 14;
static public int ENEMIES_TRAILS = 15;
static public int SEEKER_SEARCH = 16;
static public int ENEMY_SEEKER_SEARCH = 17;
//-TAGS
static public string PLAYER_TAG = "Player";
static public string LASER_BARRIER_TAG = "LaserBarrier";
static public string WEAPON_TAG = "Weapon";
static public string WEAPON_MGUN_TAG = "Weapon-MGun";
static public string WEAPON_MISSLE_TAG = "Weapon-Missle";
static public string WEAPON_VIRUS_TAG = "Weapon-Virus";
static public string SEEKER_SEARCH_TAG = "SeekerSearch";
static public string ENEMY_SEEKER_SEARCH_TAG = "EnemySeekerSearch";
//-STATES
static public int NONE = -1;
/// <summary>
/// state moves to NEED_UPDATE in InitHandler and back to NEED_INIT in ClearHandler and Awake; this
/// class never sets NEED_UPDATE_LV_UP or NEED_CLEAR itself.
/// </summary>
static public int NEED_UPDATE = 1;
static public int NEED_UPDATE_LV_UP = 2;
static public int NEED_CLEAR = 3;


//VARIABLES
static public int state=NEED_INIT;
/// <summary>
/// NONE (-1) until a mode is chosen; the save and leaderboard methods compare it with ARCADE_MODE
/// 0, INFINITY_MODE 1 and PANIC_MODE 2, and ResetHandler returns it to NONE.
/// </summary>
static public int gameMode = NONE;
/// <summary>
/// Either NONE or one of the sixteen block start levels chosen by RecomputeArcadeStartLevel.
/// </summary>
static public int arcadeStartLevel = NONE;
/// <summary>
/// Highest arcade start level unlocked; SaveUnlockArcadeDifficultyLevels only ever raises it and
/// writes each raise to PlayerPrefs under arcadeLatestCheckPoint.
/// </summary>
static public int arcadeLatestCheckPoint;
static public int arcadeComplete;
static public bool arcadeBlockCompleted = false;
/// <summary>
/// One best score per arcade block in block order; this class reads and writes slots 0 to 15, so
/// the array must hold at least sixteen entries, and SaveBestPlayerData sums every entry it has.
/// </summary>
static public int[] arcadeBestScores;
static public string arcadeBestPlayer;
static public int arcadeBestFinalScore;
static public int playerLife=1;

static public float X_LIMIT=22.5f;
static public float Y_LIMIT=15.0f;
static public float Z_START_POS=40.0f;
//INFINITY_MODE
//-const
static public int INFINITY_MODE = 1;
static public int PANIC_MODE = 2;
static public int INFINITY_2ND_BLOCK = 1;
static public int INFINITY_3RD_BLOCK = 2;
static public int INFINITY_4TH_BLOCK = 3;
static public int INFINITY_5TH_BLOCK = 4;
/// <summary>
/// Allocated with five slots in Awake and addressed by the INFINITY_*_BLOCK constants 0 to 4;
/// ResetHandler puts 1 in the first slot and 0 in the rest.
/// </summary>
static public float[] infinityLevelsShare; //PERCENTAGE
static public int infinityLevelCounter = 0;
static public string infinityBestPlayer;
static public int infinityBestFinalScore;
static public int infinityBestFinalTime;
//PANIC_MODE
static public string panicBestPlayer;
static public int panicBestFinalScore;
static public int panicBestFinalTime;

//awake function
public void Awake(){
	// ResetHandler writes into infinityLevelsShare, which is allocated only here, so Awake must
	// have run before any reset.
	state = NEED_INIT;
	gameMode = NONE;
	arcadeStartLevel = NONE;
	arcadeBlockCompleted = false;
	infinityLevelsShare = new float[5];
	infinityLevelCounter = 0;
}

//load in-game assets function
public void LoadInGameAssets(){
	// Loading is forwarded to four components in a fixed order; the spiral effect, score and
	// camera handlers get no load call here.
	scriptPlayer.LoadInGameAssets();
	scriptEnemyGen.LoadInGameAssets();
	scriptEntityGen.LoadInGameAssets();
	scriptBG.LoadInGameAssets();
}

//unload in-game assets function
public void UnloadInGameAssets(){
	// Mirrors LoadInGameAssets with the same four components in the same order.
	scriptPlayer.UnloadInGameAssets();
	scriptEnemyGen.UnloadInGameAssets();
	scriptEntityGen.UnloadInGameAssets();
	scriptBG.UnloadInGameAssets();
}

//unloading unused game assets function
public void UnloadUnusedGameAssets(){
	// Only the background is asked to drop unused assets.
	scriptBG.UnloadUnusedGameAssets();
}

//PRELOADING PREFAB ASSETS FOR REUSING
public IEnumerator PreallocateAssets(){
	//PRELOAD PREFABS
	GameObject prefabFX1 = (GameObject)Resources.Load("Prefabs/FX/Weapons/bombFX");
	// Warms up eight weapon and shield effect prefabs: each is loaded from Resources, instantiated
	// once at z 350, parented under enemiesTransform, stripped of its handler scripts so their
	// logic never runs, and destroyed a quarter second later. Resources.Load returns null for a
	// missing path, and every later step checks for null, so any subset of these prefabs can be
	// absent.
	GameObject prefabFX2 = (GameObject)Resources.Load("Prefabs/FX/Weapons/crystalFX");
	GameObject prefabFX3 = (GameObject)Resources.Load("Prefabs/FX/Weapons/globeFX");
	GameObject prefabFX4 = (GameObject)Resources.Load("Prefabs/FX/Weapons/laserFX");
	GameObject prefabFX5 = (GameObject)Resources.Load("Prefabs/FX/Weapons/machinegunFX");
	GameObject prefabFX6 = (GameObject)Resources.Load("Prefabs/FX/Weapons/seekerMissleFX");
	GameObject prefabFX7 = (GameObject)Resources.Load("Prefabs/FX/Weapons/virusFX");
	GameObject prefabFX8 = (GameObject)Resources.Load("Prefabs/FX/Weapons/shieldExplosionFX");
	Transform tempTransformObj1 = null;
	Transform tempTransformObj2 = null;
	Transform tempTransformObj3 = null;
	Transform tempTransformObj4 = null;
	Transform tempTransformObj5 = null;
	Transform tempTransformObj6 = null;
	Transform tempTransformObj7 = null;
	Transform tempTransformObj8 = null;
	// Each copy is placed at z 350, far beyond Z_START_POS of 40, and keeps the prefab's own
	// rotation.
	if(prefabFX1 != null)
		tempTransformObj1 = (Transform)Instantiate(prefabFX1.GetComponent<Transform>(), new Vector3(0,0,350.0f),prefabFX1.GetComponent<Transform>().rotation);
	if(prefabFX2 != null)
		tempTransformObj2 = (Transform)Instantiate(prefabFX2.GetComponent<Transform>(), new Vector3(0,0,350.0f),prefabFX2.GetComponent<Transform>().rotation);
	if(prefabFX3 != null)
		tempTransformObj3 = (Transform)Instantiate(prefabFX3.GetComponent<Transform>(), new Vector3(0,0,350.0f),prefabFX3.GetComponent<Transform>().rotation);
	if(prefabFX4 != null)
		tempTransformObj4 = (Transform)Instantiate(prefabFX4.GetComponent<Transform>(), new Vector3(0,0,350.0f),prefabFX4.GetComponent<Transform>().rotation);
	if(prefabFX5 != null)
		tempTransformObj5 = (Transform)Instantiate(prefabFX5.GetComponent<Transform>(), new Vector3(0,0,350.0f),prefabFX5.GetComponent<Transform>().rotation);
	if(prefabFX6 != null)
		tempTransformObj6 = (Transform)Instantiate(prefabFX6.GetComponent<Transform>(), new Vector3(0,0,350.0f),prefabFX6.GetComponent<Transform>().rotation);
	if(prefabFX7 != null)
		tempTransformObj7 = (Transform)Instantiate(prefabFX7.GetComponent<Transform>(), new Vector3(0,0,350.0f),prefabFX7.GetComponent<Transform>().rotation);
	if(prefabFX8 != null)
		tempTransformObj8 = (Transform)Instantiate(prefabFX8.GetComponent<Transform>(), new Vector3(0,0,350.0f),prefabFX8.GetComponent<Transform>().rotation);
	// Parenting under enemiesTransform makes IsClearCompleted report false until these copies are
	// destroyed, because it counts that transform's children.
	if(tempTransformObj1 != null)
		tempTransformObj1.parent = enemiesTransform;
	if(tempTransformObj2 != null)
		tempTransformObj2.parent = enemiesTransform;
	if(tempTransformObj3 != null)
		tempTransformObj3.parent = enemiesTransform;
	if(tempTransformObj4 != null)
		tempTransformObj4.parent = enemiesTransform;
	if(tempTransformObj5 != null)
		tempTransformObj5.parent = enemiesTransform;
	if(tempTransformObj6 != null)
		tempTransformObj6.parent = enemiesTransform;
	if(tempTransformObj7 != null)
		tempTransformObj7.parent = enemiesTransform;
	if(tempTransformObj8 != null)
		tempTransformObj8.parent = enemiesTransform;
	BombFXHandler tempScript1 = null;
	BombFX2Handler tempScript2 = null;
	CrystalFXHandler tempScript3 = null;
	// The bomb effect carries two handler types; GetComponentInChildren searches the object itself
	// first and then its children, returning the first match of each type.
	if(tempTransformObj1 != null){
		tempScript1 = tempTransformObj1.GetComponentInChildren<BombFXHandler>();
		tempScript2 = tempTransformObj1.GetComponentInChildren<BombFX2Handler>();
	}
	if(tempTransformObj2 != null)
		tempScript3 = tempTransformObj2.GetComponent<CrystalFXHandler>();
	GlobeFXHandler tempScript4 = null;
	if(tempTransformObj3 != null)
		tempScript4 = tempTransformObj3.GetComponent<GlobeFXHandler>();
	LaserFXManager tempScript5 = null;
	Component[] laserFXList = null;
	//-MAX INITIAL INITIALIZATION
	if(tempTransformObj4 != null){
		// The laser effect has a manager on its root and LaserFXHandler components on itself or
		// its children; GetComponentsInChildren returns all of them for the destroy step below.
		tempScript5 = tempTransformObj4.GetComponent<LaserFXManager>();
		laserFXList = tempTransformObj4.GetComponentsInChildren(typeof(LaserFXHandler));
	}
	MachineGunFXHandler tempScript6 = null;
	if(tempTransformObj5 != null)
		tempScript6 = tempTransformObj5.GetComponent<MachineGunFXHandler>();
	SeekerMissleFXHandler tempScript7 = null;
	SeekerHandler tempScript8 = null;
	if(tempTransformObj6 != null){
		tempScript7 = tempTransformObj6.GetComponentInChildren<SeekerMissleFXHandler>();
		tempScript8 = tempTransformObj6.GetComponentInChildren<SeekerHandler>();
	}
	VirusFXHandler tempScript9 = null;
	if(tempTransformObj7 != null)
		tempScript9 = tempTransformObj7.GetComponentInChildren<VirusFXHandler>();
	ShieldExplosionFX tempScript10 = null;
	ShieldExplosionFXRing tempScript11 = null;
	if(tempTransformObj8 != null){
		tempScript10 = tempTransformObj8.GetComponentInChildren<ShieldExplosionFX>();
		tempScript11 = tempTransformObj8.GetComponentInChildren<ShieldExplosionFXRing>();
	}
	//-FUNCTION-B
	if(tempScript1 != null)
		Destroy(tempScript1);
	// Only the script components are destroyed, so the objects with their renderers and particles
	// stay in the scene for the wait below while none of their handler logic runs; Unity carries
	// out these destroys at the end of the current frame.
	if(tempScript2 != null)
		Destroy(tempScript2);
	if(tempScript3 != null)
		Destroy(tempScript3);
	if(tempScript4 != null)
		Destroy(tempScript4);
	if(tempScript5 != null)
		Destroy(tempScript5);
	// Slots 0 to 3 are read, so the laser prefab is expected to carry at least four LaserFXHandler
	// components.
	if(laserFXList != null){
		if(laserFXList[0] != null)
			Destroy(laserFXList[0]);
		if(laserFXList[1] != null)
			Destroy(laserFXList[1]);
		if(laserFXList[2] != null)
			Destroy(laserFXList[2]);
		if(laserFXList[3] != null)
			Destroy(laserFXList[3]);
	}
	if(tempScript6 != null)
		Destroy(tempScript6);
	if(tempScript7 != null)
		Destroy(tempScript7);
	if(tempScript8 != null)
		Destroy(tempScript8);
	if(tempScript9 != null)
		Destroy(tempScript9);
	if(tempScript10 != null)
		Destroy(tempScript10);
	if(tempScript11 != null)
		Destroy(tempScript11);
	// Setting enabled to false, as ClearHandler does, doesn't stop a running coroutine, so the
	// copies are still removed after this wait even if a clear happens first.
	yield return new WaitForSeconds(0.25f);
	// Destroying each GameObject also removes its children.
	if(tempTransformObj1 != null)
		Destroy(tempTransformObj1.gameObject);
	if(tempTransformObj2 != null)
		Destroy(tempTransformObj2.gameObject);
	if(tempTransformObj3 != null)
		Destroy(tempTransformObj3.gameObject);
	if(tempTransformObj4 != null)
		Destroy(tempTransformObj4.gameObject);
	if(tempTransformObj5 != null)
		Destroy(tempTransformObj5.gameObject);
	if(tempTransformObj6 != null)
		Destroy(tempTransformObj6.gameObject);
	if(tempTransformObj7 != null)
		Destroy(tempTransformObj7.gameObject);
	if(tempTransformObj8 != null)
		Destroy(tempTransformObj8.gameObject);
}

//communication and handling of each component in-game
public void InitHandler(){
	//handler enable
	enabled = true; 
	// This handler and seven components are enabled first, then initialised in the same order, and
	// the prefab warm-up is started last as a coroutine on this component.
	state = NEED_UPDATE;
	//comp enable
	scriptPlayer.enabled = true;
	scriptSpiralFX.enabled = true;
	scriptBG.enabled = true;
	scriptEnemyGen.enabled = true;
	scriptEntityGen.enabled = true;
	scriptScoreHandler.enabled = true;
	scriptCameraHandler.enabled = true;
	//comp initialize
	scriptPlayer.InitPlayer(true);
	scriptSpiralFX.InitSpiralFXHandler();
	scriptBG.InitHandler();
	scriptEnemyGen.InitGenerator();
	scriptEntityGen.InitGenerator();
	scriptScoreHandler.InitScoreHandler();
	scriptCameraHandler.InitCameraHandler();
	//PRELOADING PREFAB ASSETS FOR REUSING
	StartCoroutine(PreallocateAssets());
}

/// <summary>
/// Disables this handler and six components and clears five of them; the background is not disabled
/// but moved to BackgroundHandler.DISAPPEARING so it keeps updating through that state, and the
/// camera is disabled here but cleared only in ResetHandler. Enemies and entities can take frames
/// to leave, and IsClearCompleted reports when they have.
/// </summary>
public void ClearHandler(){
	//handler disable
	enabled = false;
	state = NEED_INIT;
	//comp disable
	scriptPlayer.enabled = false;
	scriptSpiralFX.enabled = false;
	scriptEnemyGen.enabled = false;
	scriptEntityGen.enabled = false;
	scriptScoreHandler.enabled = false;
	scriptCameraHandler.enabled = false;
	//comp reset
	scriptPlayer.ClearPlayer(true);
	scriptSpiralFX.ClearSpiralFXHandler();
	scriptBG.state = BackgroundHandler.DISAPPEARING;
	scriptEnemyGen.ClearGenerator();
	scriptEntityGen.ClearGenerator();
	scriptScoreHandler.ClearScoreHandler();
}

/// <summary>
/// True only when both containers have no children; the warm-up copies from PreallocateAssets count
/// as enemy children, so this stays false for about 0.25 s after InitHandler even with no enemies
/// present.
/// </summary>
public bool IsClearCompleted(){
	if(enemiesTransform.childCount > 0 || entitiesTransform.childCount > 0)
		return false;
	else
		return true;
}

/// <summary>
/// Returns the mode, start level, infinity block shares, counters, total score and enemy level to
/// their start values, sets arcadeBlockCompleted back to false, hides the universe background
/// renderer and clears the camera.
/// </summary>
public void ResetHandler(){
	gameMode = NONE;
	arcadeStartLevel = NONE;
	infinityLevelsShare[INFINITY_1ST_BLOCK] = 1;
	infinityLevelsShare[INFINITY_2ND_BLOCK] = 0;
	infinityLevelsShare[INFINITY_3RD_BLOCK] = 0;
	infinityLevelsShare[INFINITY_4TH_BLOCK] = 0;
	infinityLevelsShare[INFINITY_5TH_BLOCK] = 0;
	infinityLevelCounter = 0;	
	ScoreHandler.totalScore = 0;
	EnemyGenerator.level = 0;
	arcadeBlockCompleted = false;
	scriptBG.universeBGRender.enabled = false;
	scriptCameraHandler.ClearCameraHandler();
}

/// <summary>
/// Maps the enemy level reached to the first level of its block, then zeroes EnemyGenerator.level.
/// Blocks are 1–6, 7–10, 11–13 and the single level 14, and the pattern repeats with starts 15, 21,
/// 25, 28, then 29, 35, 39, 42, then 43, 49, 53, 56. Example: level 9 gives 7, level 14 gives 14
/// and level 0 gives 1; above 56 no branch matches and arcadeStartLevel keeps its previous value.
/// </summary>
public void RecomputeArcadeStartLevel(){
	int tempLevel = EnemyGenerator.level;
	if(tempLevel <= 6)
		arcadeStartLevel = 1;
	else if(tempLevel <= 10)
		arcadeStartLevel = 7;
	else if(tempLevel <= 13)
		arcadeStartLevel = 11;
	else if(tempLevel == 14)
		arcadeStartLevel = 14;
	else if(tempLevel <= 20)
		arcadeStartLevel = 15;
	else if(tempLevel <= 24)
		arcadeStartLevel = 21;
	else if(tempLevel <= 27)
		arcadeStartLevel = 25;
	else if(tempLevel == 28)
		arcadeStartLevel = 28;
	else if(tempLevel <= 34)
		arcadeStartLevel = 29;
	else if(tempLevel <= 38)
		arcadeStartLevel = 35;
	else if(tempLevel <= 41)
		arcadeStartLevel = 39;
	else if(tempLevel == 42)
		arcadeStartLevel = 42;
	else if(tempLevel <= 48)
		arcadeStartLevel = 43;
	else if(tempLevel <= 52)
		arcadeStartLevel = 49;
	else if(tempLevel <= 55)
		arcadeStartLevel = 53;
	else if(tempLevel == 56)
		arcadeStartLevel = 56;
	// The level was read once into tempLevel, so it can be zeroed here; a second call would then
	// see level 0 and pick start level 1.
	EnemyGenerator.level = 0;
	arcadeBlockCompleted = false;
}

/// <summary>
/// Seeds the running total with the best score stored for the block that begins at
/// arcadeStartLevel: the sixteen start levels map in order to indexes 0 to 15, so start 7 loads
/// arcadeBestScores[1] and start 56 loads [15]. Any other value, such as NONE, leaves totalScore
/// untouched.
/// </summary>
public void AssignArcadeScore(){
	if(arcadeStartLevel == 1)
		ScoreHandler.totalScore = arcadeBestScores[0];
	else if(arcadeStartLevel == 7)
		ScoreHandler.totalScore = arcadeBestScores[1];
	else if(arcadeStartLevel == 11)
		ScoreHandler.totalScore = arcadeBestScores[2];
	else if(arcadeStartLevel == 14)
		ScoreHandler.totalScore = arcadeBestScores[3];
	else if(arcadeStartLevel == 15)
		ScoreHandler.totalScore = arcadeBestScores[4];
	else if(arcadeStartLevel == 21)
		ScoreHandler.totalScore = arcadeBestScores[5];
	else if(arcadeStartLevel == 25)
		ScoreHandler.totalScore = arcadeBestScores[6];
	else if(arcadeStartLevel == 28)
		ScoreHandler.totalScore = arcadeBestScores[7];
	else if(arcadeStartLevel == 29)
		ScoreHandler.totalScore = arcadeBestScores[8];
	else if(arcadeStartLevel == 35)
		ScoreHandler.totalScore = arcadeBestScores[9];
	else if(arcadeStartLevel == 39)
		ScoreHandler.totalScore = arcadeBestScores[10];
	else if(arcadeStartLevel == 42)
		ScoreHandler.totalScore = arcadeBestScores[11];
	else if(arcadeStartLevel == 43)
		ScoreHandler.totalScore = arcadeBestScores[12];
	else if(arcadeStartLevel == 49)
		ScoreHandler.totalScore = arcadeBestScores[13];
	else if(arcadeStartLevel == 53)
		ScoreHandler.totalScore = arcadeBestScores[14];
	else if(arcadeStartLevel == 56)
		ScoreHandler.totalScore = arcadeBestScores[15];
}

/// <summary>
/// Acts only when EnemyGenerator.level is the last level of a block: a total that ties or beats
/// that block's best is stored in arcadeBestScores and PlayerPrefs and may raise the checkpoint,
/// while LoopHandler.lastArcadeStartLevel is set to the next block's start whatever the score. At
/// any other level nothing changes apart from the final PlayerPrefs.Save.
/// </summary>
static public void SaveUnlockArcadeDifficultyLevels(){
	if(EnemyGenerator.level == 6){
		if(ScoreHandler.totalScore >= arcadeBestScores[0]){
			arcadeBestScores[0] = ScoreHandler.totalScore;
			PlayerPrefs.SetInt("arcadeWorld01Block01Score", arcadeBestScores[0]);
			// In the first two blocks of a world the checkpoint moves only when the run began at
			// that block's start. Example: a run started at 1 that reaches level 6 with 5000
			// against a best of 4000 stores 5000 and lifts a checkpoint below 7 to 7, while a run
			// started at 1 that reaches level 10 leaves the checkpoint alone.
			if(arcadeStartLevel == 1 && arcadeLatestCheckPoint < 7){
				arcadeLatestCheckPoint = 7;
				PlayerPrefs.SetInt("arcadeLatestCheckPoint", arcadeLatestCheckPoint);
			}
		}
		LoopHandler.lastArcadeStartLevel = 7;
	}else if(EnemyGenerator.level == 10){
		if(ScoreHandler.totalScore >= arcadeBestScores[1]){
			arcadeBestScores[1] = ScoreHandler.totalScore;
			PlayerPrefs.SetInt("arcadeWorld01Block02Score", arcadeBestScores[1]);
			if(arcadeStartLevel == 7 && arcadeLatestCheckPoint < 11){
				arcadeLatestCheckPoint = 11;
				PlayerPrefs.SetInt("arcadeLatestCheckPoint", arcadeLatestCheckPoint);
			}
		}
		LoopHandler.lastArcadeStartLevel = 11;
	}else if(EnemyGenerator.level == 13){
		if(ScoreHandler.totalScore >= arcadeBestScores[2]){
			arcadeBestScores[2] = ScoreHandler.totalScore;
			PlayerPrefs.SetInt("arcadeWorld01Block03Score", arcadeBestScores[2]);
			// No start-level condition applies here: any run that reaches level 13 with a best
			// score lifts a lower checkpoint straight to 14.
			if(arcadeLatestCheckPoint < 14){//11 but 14 for the following checker
				arcadeLatestCheckPoint = 14;
				PlayerPrefs.SetInt("arcadeLatestCheckPoint", arcadeLatestCheckPoint);
			}
		}
		LoopHandler.lastArcadeStartLevel = 14;
	}else if(EnemyGenerator.level == 14){
		if(ScoreHandler.totalScore >= arcadeBestScores[3]){
			arcadeBestScores[3] = ScoreHandler.totalScore;
			PlayerPrefs.SetInt("arcadeWorld01Block04Score", arcadeBestScores[3]);
			// The single-level block advances the checkpoint only from exactly 14 to 15, so a
			// checkpoint already past 14 is left as it is and one below 14 is not moved ahead.
			if(arcadeLatestCheckPoint == 14){
				arcadeLatestCheckPoint = 15;
				PlayerPrefs.SetInt("arcadeLatestCheckPoint", arcadeLatestCheckPoint);
			}
		}
		LoopHandler.lastArcadeStartLevel = 15;
	}else if(EnemyGenerator.level == 20){
		if(ScoreHandler.totalScore >= arcadeBestScores[4]){
			arcadeBestScores[4] = ScoreHandler.totalScore;
			PlayerPrefs.SetInt("arcadeWorld02Block01Score", arcadeBestScores[4]);
			if(arcadeStartLevel == 15 && arcadeLatestCheckPoint < 21){
				arcadeLatestCheckPoint = 21;
				PlayerPrefs.SetInt("arcadeLatestCheckPoint", arcadeLatestCheckPoint);
			}
		}
		LoopHandler.lastArcadeStartLevel = 21;
	}else if(EnemyGenerator.level == 24){
		if(ScoreHandler.totalScore >= arcadeBestScores[5]){
			arcadeBestScores[5] = ScoreHandler.totalScore;
			PlayerPrefs.SetInt("arcadeWorld02Block02Score", arcadeBestScores[5]);
			if(arcadeStartLevel == 21 && arcadeLatestCheckPoint < 25){
				arcadeLatestCheckPoint = 25;
				PlayerPrefs.SetInt("arcadeLatestCheckPoint", arcadeLatestCheckPoint);
			}
		}
		LoopHandler.lastArcadeStartLevel = 25;
	}else if(EnemyGenerator.level == 27){
		if(ScoreHandler.totalScore >= arcadeBestScores[6]){
			arcadeBestScores[6] = ScoreHandler.totalScore;
			PlayerPrefs.SetInt("arcadeWorld02Block03Score", arcadeBestScores[6]);
			if(arcadeLatestCheckPoint < 28){//25, but 28 for the following checker
				arcadeLatestCheckPoint = 28;
				PlayerPrefs.SetInt("arcadeLatestCheckPoint", arcadeLatestCheckPoint);
			}
		}
		LoopHandler.lastArcadeStartLevel = 28;
	}else if(EnemyGenerator.level == 28){
		if(ScoreHandler.totalScore >= arcadeBestScores[7]){
			arcadeBestScores[7] = ScoreHandler.totalScore;
			PlayerPrefs.SetInt("arcadeWorld02Block04Score", arcadeBestScores[7]);
			if(arcadeLatestCheckPoint == 28){
				arcadeLatestCheckPoint = 29;
				PlayerPrefs.SetInt("arcadeLatestCheckPoint", arcadeLatestCheckPoint);
			}
		}
		LoopHandler.lastArcadeStartLevel = 29;
	}else if(EnemyGenerator.level == 34){
		if(ScoreHandler.totalScore >= arcadeBestScores[8]){
			arcadeBestScores[8] = ScoreHandler.totalScore;
			PlayerPrefs.SetInt("arcadeWorld03Block01Score", arcadeBestScores[8]);
			if(arcadeStartLevel == 29 && arcadeLatestCheckPoint < 35){
				arcadeLatestCheckPoint = 35;
				PlayerPrefs.SetInt("arcadeLatestCheckPoint", arcadeLatestCheckPoint);
			}
		}
		LoopHandler.lastArcadeStartLevel = 35;
	}else if(EnemyGenerator.level == 38){
		if(ScoreHandler.totalScore >= arcadeBestScores[9]){
			arcadeBestScores[9] = ScoreHandler.totalScore;
			PlayerPrefs.SetInt("arcadeWorld03Block02Score", arcadeBestScores[9]);
			if(arcadeStartLevel == 35 && arcadeLatestCheckPoint < 39){
				arcadeLatestCheckPoint = 39;
				PlayerPrefs.SetInt("arcadeLatestCheckPoint", arcadeLatestCheckPoint);
			}
		}
		LoopHandler.lastArcadeStartLevel = 39;
	}else if(EnemyGenerator.level == 41){
		if(ScoreHandler.totalScore >= arcadeBestScores[10]){
			arcadeBestScores[10] = ScoreHandler.totalScore;
			PlayerPrefs.SetInt("arcadeWorld03Block03Score", arcadeBestScores[10]);
			if(arcadeLatestCheckPoint < 42){//39, but 42 for the following checker
				arcadeLatestCheckPoint = 42;
				PlayerPrefs.SetInt("arcadeLatestCheckPoint", arcadeLatestCheckPoint);
			}
		}
		LoopHandler.lastArcadeStartLevel = 42;
	}else if(EnemyGenerator.level == 42){
		if(ScoreHandler.totalScore >= arcadeBestScores[11]){
			arcadeBestScores[11] = ScoreHandler.totalScore;
			PlayerPrefs.SetInt("arcadeWorld03Block04Score", arcadeBestScores[11]);
			if(arcadeLatestCheckPoint == 42){
				arcadeLatestCheckPoint = 43;
				PlayerPrefs.SetInt("arcadeLatestCheckPoint", arcadeLatestCheckPoint);
			}
		}
		LoopHandler.lastArcadeStartLevel = 43;
	}else if(EnemyGenerator.level == 48){
		if(ScoreHandler.totalScore >= arcadeBestScores[12]){
			arcadeBestScores[12] = ScoreHandler.totalScore;
			PlayerPrefs.SetInt("arcadeWorld04Block01Score", arcadeBestScores[12]);
			if(arcadeStartLevel == 43 && arcadeLatestCheckPoint < 49){
				arcadeLatestCheckPoint = 49;
				PlayerPrefs.SetInt("arcadeLatestCheckPoint", arcadeLatestCheckPoint);
			}
		}
		LoopHandler.lastArcadeStartLevel = 49;
	}else if(EnemyGenerator.level == 52){
		if(ScoreHandler.totalScore >= arcadeBestScores[13]){
			arcadeBestScores[13] = ScoreHandler.totalScore;
			PlayerPrefs.SetInt("arcadeWorld04Block02Score", arcadeBestScores[13]);
			if(arcadeStartLevel == 49 && arcadeLatestCheckPoint < 53){
				arcadeLatestCheckPoint = 53;
				PlayerPrefs.SetInt("arcadeLatestCheckPoint", arcadeLatestCheckPoint);
			}
		}
		LoopHandler.lastArcadeStartLevel = 53;
	}else if(EnemyGenerator.level == 55){
		if(ScoreHandler.totalScore >= arcadeBestScores[14]){
			arcadeBestScores[14] = ScoreHandler.totalScore;
			PlayerPrefs.SetInt("arcadeWorld04Block03Score", arcadeBestScores[14]);
			if(arcadeLatestCheckPoint < 56){//53, but 56 for the following checker
				arcadeLatestCheckPoint = 56;
				PlayerPrefs.SetInt("arcadeLatestCheckPoint", arcadeLatestCheckPoint);
			}
		}
		LoopHandler.lastArcadeStartLevel = 56;
	}else if(EnemyGenerator.level == 56){
		//check arcade completion
		if(ScoreHandler.totalScore >= arcadeBestScores[15]){
			// The last block has no checkpoint; a tying or better score marks the arcade complete
			// and writes the flag even when it is already 1.
			arcadeComplete = 1;
			PlayerPrefs.SetInt("arcadeComplete", arcadeComplete);
			arcadeBestScores[15] = ScoreHandler.totalScore;
			PlayerPrefs.SetInt("arcadeWorld04Block04Score", arcadeBestScores[15]);
		}
	}
	// One Save call writes whichever keys were set above to disk.
	PlayerPrefs.Save();
}

/// <summary>
/// Compares the run's result for the current mode with the stored best. If it is lower and the
/// stored best hasn't been submitted yet, the stored best is reloaded from PlayerPrefs and a
/// leaderboard fetch is flagged; if it is higher, the run becomes the new best, its submitted flag
/// returns to 0 and all of it is saved; an equal result changes nothing. In every case PlayerPrefs
/// is saved and an upload is attempted.
/// </summary>
public void SaveBestPlayerData(){
	if(InGameHandler.gameMode == ARCADE_MODE){
		//calculate total score
		int tempFinalScore = 0;
		// Arcade compares the sum of every block's best score, not the run's own total; bests of
		// 100 and 250 with zeros elsewhere give 350.
		int i;//index
		for(i=0;i<arcadeBestScores.Length;i++)
			tempFinalScore = tempFinalScore + arcadeBestScores[i];
		if(tempFinalScore < arcadeBestFinalScore && SocialGaming.arcadeLocalScoreSubmitted == 0){
			// Reloading restores the saved best, falling back to the system user name and 0 when
			// none was saved.
			arcadeBestPlayer = PlayerPrefs.GetString("arcadeBestPlayer",SocialGaming.systemUserName);
			arcadeBestFinalScore = PlayerPrefs.GetInt("arcadeBestFinalScore",0);
			SocialGaming.needFetchingArcadeLeaderboardData = true;
			SocialGaming.needSGUpdate = true;
		}
		else if(tempFinalScore > arcadeBestFinalScore){
			// The player identifier from SocialGaming, not the system user name, is recorded as
			// the new best player.
			arcadeBestPlayer = SocialGaming.playerIdentifier;
			arcadeBestFinalScore = tempFinalScore;
			// A submitted flag of 0 marks the new best as not yet posted; SendData sets it to 1
			// only after a request that returns no error.
			SocialGaming.arcadeLocalScoreSubmitted = 0;
			PlayerPrefs.SetString("arcadeBestPlayer",arcadeBestPlayer);
			PlayerPrefs.SetInt("arcadeBestFinalScore",arcadeBestFinalScore);
			PlayerPrefs.SetInt("arcadeLocalScoreSubmitted",SocialGaming.arcadeLocalScoreSubmitted);
			SocialGaming.needFetchingArcadeLeaderboardData = true;
			SocialGaming.needSGUpdate = true;
		}
	}else if(gameMode == INFINITY_MODE){
		if(ScoreHandler.totalScore < infinityBestFinalScore && SocialGaming.infinityLocalScoreSubmitted == 0){
			infinityBestPlayer = PlayerPrefs.GetString("infinityBestPlayer",SocialGaming.systemUserName);
			infinityBestFinalScore = PlayerPrefs.GetInt("infinityBestFinalScore",0);
			infinityBestFinalTime = PlayerPrefs.GetInt("infinityBestFinalTime",0);
			SocialGaming.needFetchingInfinityLeaderboardData = true;
			SocialGaming.needSGUpdate = true;
		}
		else if(ScoreHandler.totalScore > infinityBestFinalScore){
			infinityBestPlayer = SocialGaming.playerIdentifier;
			infinityBestFinalScore = ScoreHandler.totalScore;
			// The int cast truncates the play time, so 93.8 becomes 93.
			infinityBestFinalTime = (int)ScoreHandler.playTime;
			SocialGaming.infinityLocalScoreSubmitted = 0;
			PlayerPrefs.SetString("infinityBestPlayer",infinityBestPlayer);
			PlayerPrefs.SetInt("infinityBestFinalScore",infinityBestFinalScore);
			PlayerPrefs.SetInt("infinityBestFinalTime",infinityBestFinalTime);
			PlayerPrefs.SetInt("infinityLocalScoreSubmitted",SocialGaming.infinityLocalScoreSubmitted);
			SocialGaming.needFetchingInfinityLeaderboardData = true;
			SocialGaming.needSGUpdate = true;
		}
	}else if(gameMode == PANIC_MODE){
		if(ScoreHandler.totalScore < panicBestFinalScore && SocialGaming.panicLocalScoreSubmitted == 0){
			panicBestPlayer = PlayerPrefs.GetString("panicBestPlayer",SocialGaming.systemUserName);
			panicBestFinalScore = PlayerPrefs.GetInt("panicBestFinalScore",0);
			panicBestFinalTime = PlayerPrefs.GetInt("panicBestFinalTime",0);
			SocialGaming.needFetchingPanicLeaderboardData = true;
			SocialGaming.needSGUpdate = true;
		}
		else if(ScoreHandler.totalScore > panicBestFinalScore){
			panicBestPlayer = SocialGaming.playerIdentifier;
			panicBestFinalScore = ScoreHandler.totalScore;
			panicBestFinalTime = (int)ScoreHandler.playTime;
			SocialGaming.panicLocalScoreSubmitted = 0;
			PlayerPrefs.SetString("panicBestPlayer",panicBestPlayer);
			PlayerPrefs.SetInt("panicBestFinalScore",panicBestFinalScore);
			PlayerPrefs.SetInt("panicBestFinalTime",panicBestFinalTime);
			PlayerPrefs.SetInt("panicLocalScoreSubmitted",SocialGaming.panicLocalScoreSubmitted);
			SocialGaming.needFetchingPanicLeaderboardData = true;
			SocialGaming.needSGUpdate = true;
		}
	}
	PlayerPrefs.Save();
	// The upload is attempted even when nothing changed; its own needSGUpdate check decides
	// whether a request starts.
	UploadLeaderboardData();
}

//Post player's score and username on Azure
private IEnumerator SendData(int scoreType){
	// Posts the stored best of the given mode as one JSON row to that mode's table, then marks
	// that best as submitted when the request succeeds. The waitForHttpRequestToComplete flag
	// taken by UploadLeaderboardData is released whatever the outcome, so the next request can
	// start.
	WWW wwwRequest = null;
	WWWForm form = new WWWForm();
	Dictionary<string,string> headers = form.headers;
	string url = "https://leaderboards.example/tables";
	UTF8Encoding encoding = new System.Text.UTF8Encoding();
	string playerName = null;
	int playerScore = 0;
	int playerTime = 0;
	string uniqueID = "null";
	//param uri and readable format
	if(scoreType == ARCADE_MODE){
		// A scoreType that matches no mode leaves playerName null, which concatenates as empty
		// text, and posts to the bare tables path.
		url = url + "/Arcade_N3DS_Table";
		playerName = arcadeBestPlayer;
		playerScore = arcadeBestFinalScore;
		playerTime = 0;
	}else if(scoreType == INFINITY_MODE){
		url = url + "/Infinity_N3DS_Table";
		playerName = infinityBestPlayer;
		playerScore = infinityBestFinalScore;
		playerTime = infinityBestFinalTime;
	}else if(scoreType == PANIC_MODE){
		url = url + "/Panic_N3DS_Table";
		playerName = panicBestPlayer;
		playerScore = panicBestFinalScore;
		playerTime = panicBestFinalTime;
	}
	// The body is built by string concatenation; name P1, score 1200 and time 95 give
	// {"PlayerName":"P1","PlayerScore":1200,"PlayerTime":95,"UniqueID":"null"}.
	string jsonString = "{\"PlayerName\":\"" + playerName + "\",\"PlayerScore\":" + playerScore + ",\"PlayerTime\":" + playerTime + ",\"UniqueID\":\"" + uniqueID + "\"}";
	// The headers start from the WWWForm's defaults and are extended here; giving WWW a body makes
	// it send a POST.
	headers["ZUMO-API-VERSION"] = "2.0.0";
	headers["Content-Type"] = "application/json";
	// The service token header is added only on this one platform; requests from other platforms
	// go out without it.
	if(LoopHandler.devicePlatform == LoopHandler.PLATFORM_N3DS)
		headers["Service-Token"] = SocialGaming.authTokenN3DS; // MICROSOFT AZURE INPUT
	wwwRequest = new WWW(url, encoding.GetBytes(jsonString), headers);
	// Yielding the WWW object suspends the coroutine until the request has finished.
	yield return wwwRequest; //wait until request is done
	// An empty or null error counts as success; only then is the mode's submitted flag set to 1
	// and stored in PlayerPrefs.
	if(string.IsNullOrEmpty(wwwRequest.error)){
		if(scoreType == ARCADE_MODE){
			SocialGaming.arcadeLocalScoreSubmitted = 1;
			PlayerPrefs.SetInt("arcadeLocalScoreSubmitted",SocialGaming.arcadeLocalScoreSubmitted);
		}else if(scoreType == INFINITY_MODE){
			SocialGaming.infinityLocalScoreSubmitted = 1;
			PlayerPrefs.SetInt("infinityLocalScoreSubmitted",SocialGaming.infinityLocalScoreSubmitted);
		}else if(scoreType == PANIC_MODE){
			SocialGaming.panicLocalScoreSubmitted = 1;
			PlayerPrefs.SetInt("panicLocalScoreSubmitted",SocialGaming.panicLocalScoreSubmitted);
		}
	}
	// Released after the result is handled so FetchLeaderboardsData and UploadLeaderboardData can
	// start a new request; the request is then disposed before LoopHandler.CleanUp runs.
	SocialGaming.waitForHttpRequestToComplete = false;
	wwwRequest.Dispose();
	wwwRequest = null;
	form = null;
	headers = null;
	url = null;
	encoding = null;
	LoopHandler.CleanUp();
}

//Get all the top 10 scores
private IEnumerator ReceiveData(int scoreType){
	// Fetches up to ten rows of the mode's table, filtered to scores above 0 and a UniqueID other
	// than 'null' and ordered by score descending, then cuts names, scores and times out of the
	// response text by string search rather than with a JSON parser. On success the three ten-slot
	// arrays replace that mode's stored leaderboard through SocialGaming.ReplaceLeaderboardData.
	WWW wwwRequest = null;
	WWWForm form = new WWWForm();
	Dictionary<string,string> headers = form.headers;
	string url = "https://leaderboards.example/tables";
	//param uri and readable format
	if(scoreType == ARCADE_MODE){
		url = url + "/Arcade_N3DS_Table?$filter=PlayerScore gt 0 and UniqueID ne 'null'&$orderby=PlayerScore desc&$top=10";
	}else if(scoreType == INFINITY_MODE){
		url = url + "/Infinity_N3DS_Table?$filter=PlayerScore gt 0 and UniqueID ne 'null'&$orderby=PlayerScore desc&$top=10";
	}else if(scoreType == PANIC_MODE){
		url = url + "/Panic_N3DS_Table?$filter=PlayerScore gt 0 and UniqueID ne 'null'&$orderby=PlayerScore desc&$top=10";
	}
	headers["ZUMO-API-VERSION"] = "2.0.0";
	Debug.Log(url); // MICROSOFT AZURE OUTPUT
	// A null body makes WWW send a GET.
	wwwRequest = new WWW(url, null, headers);
	yield return wwwRequest; //wait until request is done
	url = null;
	// On a failed request nothing is parsed, the stored leaderboard stays as it was and the
	// screen is told that the fetch failed. The flag reset and cleanup below still run.
	if(!string.IsNullOrEmpty(wwwRequest.error))
		SocialGaming.needUpdateLeaderboardData = -1;
	else{
		int charPos;
		//store all the names, scores and timers of the leaderboards
		string playerName;
		string playerScore;
		string playerTime = null;
		// Every slot starts as an empty string, so ReplaceLeaderboardData always receives ten
		// entries in each array.
		string[] tempNameArray = new string[]{"","","","","","","","","",""};
		string[] tempScoreArray = new string[]{"","","","","","","","","",""};
		string[] tempTimeArray = new string[]{"","","","","","","","","",""};
		//temporary variables for json data
		charPos = wwwRequest.text.IndexOf("playerName");
		// Each field is cut out as one slice that starts a fixed number of characters after its
		// key and runs for the distance to the next key plus a constant; keys at 2 and 50 give a
		// name slice from 16 with length |20 - (2 - 50)| = 68. The loop below walks this same
		// slice for the later rows.
		playerName = wwwRequest.text.Substring(14+charPos,Mathf.Abs(20-(charPos - wwwRequest.text.IndexOf("playerScore"))));
		charPos = wwwRequest.text.IndexOf("playerScore");
		playerScore = wwwRequest.text.Substring(15+charPos,Mathf.Abs(16-(charPos - wwwRequest.text.IndexOf("playerTime"))));
		// Only the timed modes cut out a time slice; arcade uses 0 for every row.
		if(scoreType == INFINITY_MODE || scoreType == PANIC_MODE){
			charPos = wwwRequest.text.IndexOf("playerTime");
			playerTime = wwwRequest.text.Substring(14+charPos,Mathf.Abs(16-(charPos - wwwRequest.text.IndexOf("uniqueID"))));
		}else if(scoreType == ARCADE_MODE){
			charPos = wwwRequest.text.IndexOf("playerTime");
			playerTime = "0";
		}
		
		//assign player 1 score (index 0)
		string[] s = playerName.Split(',');
		// A row's value is the text before the next comma, with ; turned into , and ] removed, so
		// a piece x;y] becomes x,y.
		tempNameArray[0] = s[0].Replace(";",","); tempNameArray[0] = tempNameArray[0].Replace("]","");
		
		string[] s1 = playerScore.Split(',');
		tempScoreArray[0] = s1[0].Replace(";",","); tempScoreArray[0] = tempScoreArray[0].Replace("]","");
		
		string[] s2 = playerTime.Split(',');
		tempTimeArray[0] = s2[0].Replace(";",","); tempTimeArray[0] = tempTimeArray[0].Replace("]","");
		
		//assign from player 2 onward (index 1)
		for(int x=1;x<10;++x){
			// For each later row the slice is trimmed up to and including the next ,[ and the
			// value is taken the same way; the loop always runs for rows 2 to 10.
			charPos = playerName.IndexOf(",[");
			playerName = playerName.Remove(0,2 + charPos);
			string[] s3 = playerName.Split(',');		
			tempNameArray[x] = s3[0].Replace(";",","); tempNameArray[x] = tempNameArray[x].Replace("]","");
			
			charPos = playerScore.IndexOf(",[");
			playerScore = playerScore.Remove(0,2 + charPos);
			string[] s4 = playerScore.Split(',');		
			tempScoreArray[x] = s4[0].Replace(";",","); tempScoreArray[x] = tempScoreArray[x].Replace("]","");
			
			if(scoreType == INFINITY_MODE || scoreType == PANIC_MODE){
				charPos = playerTime.IndexOf(",[");
				playerTime = playerTime.Remove(0,2 + charPos);
				string[] s5 = playerTime.Split(',');		
				tempTimeArray[x] = s5[0].Replace(";",","); tempTimeArray[x] = tempTimeArray[x].Replace("]","");
			}else if(scoreType == ARCADE_MODE){
				tempTimeArray[x]="0";
			}
		}
		//update leagerboards data
		if(scoreType == ARCADE_MODE){
			SocialGaming.ReplaceLeaderboardData(tempNameArray,tempScoreArray,tempTimeArray,ARCADE_MODE);
		}else if(scoreType == INFINITY_MODE){
			SocialGaming.ReplaceLeaderboardData(tempNameArray,tempScoreArray,tempTimeArray,INFINITY_MODE);
		}else if(scoreType == PANIC_MODE){
			SocialGaming.ReplaceLeaderboardData(tempNameArray,tempScoreArray,tempTimeArray,PANIC_MODE);
		}
	}
	// Both the failed and the parsed paths reach this release of the request flag.
	SocialGaming.waitForHttpRequestToComplete = false;
	wwwRequest.Dispose();
	wwwRequest = null;
	form = null;
	headers = null;
	LoopHandler.CleanUp();
}

/// <summary>
/// Starts one fetch at most: it returns at once while a request is in flight, otherwise takes the
/// flag and starts ReceiveData only when the requested board is flagged for fetching, clearing that
/// board's flag first. If the board isn't flagged, the request flag is released straight away.
/// StartCoroutine by name passes the mode as the coroutine's single argument.
/// </summary>
public void FetchLeaderboardsData(int leaderboard){
	if(SocialGaming.waitForHttpRequestToComplete)
		return;
	else
		SocialGaming.waitForHttpRequestToComplete = true;
	if(SocialGaming.needFetchingArcadeLeaderboardData && leaderboard == ARCADE_MODE){
		SocialGaming.needFetchingArcadeLeaderboardData = false;
		StartCoroutine("ReceiveData",ARCADE_MODE);
	}
	else if(SocialGaming.needFetchingInfinityLeaderboardData && leaderboard == INFINITY_MODE){
		SocialGaming.needFetchingInfinityLeaderboardData = false;
		StartCoroutine("ReceiveData",INFINITY_MODE);
	}
	else if(SocialGaming.needFetchingPanicLeaderboardData && leaderboard == PANIC_MODE){
		SocialGaming.needFetchingPanicLeaderboardData = false;
		StartCoroutine("ReceiveData",PANIC_MODE);
	}
	else
		SocialGaming.waitForHttpRequestToComplete = false;
}

/// <summary>
/// Posts only on the LOCAL social platform with online use enabled, a pending update, some network
/// reachability and no request in flight; the current gameMode selects the table. needSGUpdate is
/// cleared before the post, so a failed post is not retried from here until something sets it
/// again, as SaveBestPlayerData does, and the mode's submitted flag then stays at 0.
/// </summary>
public void UploadLeaderboardData(){
	//only perform when device is connected to the internet
	if(SocialGaming.platform == SocialGaming.LOCAL && SocialGaming.localOnlineEnabled && SocialGaming.needSGUpdate && (Application.internetReachability != NetworkReachability.NotReachable)){
		bool isNetworkExist = true;
		if(!SocialGaming.waitForHttpRequestToComplete){
			if(isNetworkExist){
				SocialGaming.needSGUpdate = false;
				SocialGaming.waitForHttpRequestToComplete = true;
				StartCoroutine("SendData",gameMode);
			}
		}
	}
}
}
