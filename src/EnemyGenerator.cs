/*
 * Spawns enemies, enemy groups and bosses under this object's transform, and steps through levels
 * for the arcade, infinity and panic game modes. LoadInGameAssets fills the prefab fields.
 * InitGenerator resets the shared static state, sets enemiesTransform and calls GeneratorLevelUp,
 * which picks the currentLevelData array and copies its spawn weights, group caps and boss type
 * into fields. Each frame, Update advances per-category timers against that array's intervals and
 * calls the Generate methods; each picks a prefab by cumulative weight, instantiates it and
 * parents it under enemiesTransform. The static level and boss fields are shared with other game
 * classes, and ClearGenerator and GetChildrenTotalCount work on whatever sits under
 * enemiesTransform.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class EnemyGenerator : MonoBehaviour
{
	/// <summary>
	/// Group kind codes 0 to 19: GenerateGroupST picks among 0–4, GenerateGroupDIM among 5–9 and
	/// GenerateGroupTMP among 10–19. The chosen code decides which group script is initialised, and
	/// every code except EG_SURROUND_ST is also passed to that script's InitGroup as its type
	/// argument.
	/// </summary>
	[NonSerialized]
	public static int EG_RANDOM_ST_LINEAR = 0;
	[NonSerialized]
	public static int EG_RANDOM_ST_TOWARDS = 1;
	[NonSerialized]
	public static int EG_ROW_ST = 2;
	[NonSerialized]
	public static int EG_COLUMN_ST = 3;
	[NonSerialized]
	public static int EG_SURROUND_ST = 4;
	[NonSerialized]
	public static int EG_ROW_DIM = 5;
	[NonSerialized]
	public static int EG_COLUMN_DIM = 6;
	[NonSerialized]
	public static int EG_RANDOM_ZIGZAG_DIM = 7;
	[NonSerialized]
	public static int EG_SPIRAL_INT_DIM = 8;
	[NonSerialized]
	public static int EG_SPIRAL_EXT_DIM = 9;
	[NonSerialized]
	public static int EG_CIRCLE_TMP = 10;
	[NonSerialized]
	public static int EG_QUAD_TMP = 11;
	[NonSerialized]
	public static int EG_V_TMP = 12;
	[NonSerialized]
	public static int EG_X_TMP = 13;
	[NonSerialized]
	public static int EG_DIAMOND_TMP = 14;
	[NonSerialized]
	public static int EG_Z_TMP = 15;
	[NonSerialized]
	public static int EG_HORI3_TMP = 16;
	[NonSerialized]
	public static int EG_VERT3_TMP = 17;
	[NonSerialized]
	public static int EG_C_TMP = 18;
	[NonSerialized]
	public static int EG_L_TMP = 19;

	/// <summary>
	/// Prefab references set from Resources by LoadInGameAssets and cleared by UnloadInGameAssets;
	/// the Generate methods and PreallocateAssets instantiate copies of them. The nine ST, three SP
	/// and three DIM prefabs are loaded in every mode.
	/// </summary>
	private Transform enemyST1Prefab;
	private Transform enemyST2Prefab;
	private Transform enemyST3Prefab;
	private Transform enemyST4Prefab;
	private Transform enemyST5Prefab;
	private Transform enemyST6Prefab;
	private Transform enemyST7Prefab;
	private Transform enemyST8Prefab;
	private Transform enemyST9Prefab;
	private Transform enemySP1Prefab;
	private Transform enemySP2Prefab;
	private Transform enemySP3Prefab;
	private Transform enemyDIM1Prefab;
	private Transform enemyDIM2Prefab;
	private Transform enemyDIM3Prefab;
	/// <summary>
	/// Loaded only outside panic mode, so it stays null in panic mode; the TMP spawn branch in
	/// Update is skipped in panic mode.
	/// </summary>
	private Transform enemyTMP1Prefab;
	/// <summary>
	/// Loaded only in infinity mode, matching the infinity-only snake spawn check in Update.
	/// </summary>
	private Transform enemySNK1Prefab;
	private Transform enemySNK2Prefab;
	private Transform enemySNK3Prefab;
	/// <summary>
	/// Boss prefabs, loaded only in arcade mode and only for the boss whose block start level
	/// matches arcadeStartLevel (14, 28, 42 or 56). The rest remain null, so only the current
	/// block's boss prefab is available to AllocateArcadeBoss.
	/// </summary>
	private Transform queenMedusaPrefab;
	private Transform demonFoxPrefab;
	private Transform cosmicHunterPrefab;
	private Transform galaxyDevourerPrefab;
	/// <summary>
	/// Mid-boss manager prefabs, also arcade-only: mid1ManagerPrefab for start levels 1, 15, 29 and
	/// 43, and one mid2 prefab each for start levels 7, 21, 35 and 49.
	/// </summary>
	private Transform mid1ManagerPrefab;
	private Transform mid2Manager01Prefab;
	private Transform mid2Manager02Prefab;
	private Transform mid2Manager03Prefab;
	private Transform mid2Manager04Prefab;
	/// <summary>
	/// Group container prefabs. Row, column and random containers serve both ST and DIM groups,
	/// spiral serves DIM only, surround serves ST only, and customs serves every TMP kind.
	/// </summary>
	private Transform groupRandomPrefab;
	private Transform groupRowPrefab;
	private Transform groupColumnPrefab;
	private Transform groupSurroundPrefab;
	private Transform groupCustomsPrefab;
	private Transform groupSpiralPrefab;
	
	/// <summary>
	/// Passed as the target to every InitEnemy, InitGroup, Init and InitBoss call, except the
	/// Galaxy Devourer boss, which gets playerRotTransform instead. ST7 enemies also spawn at this
	/// transform's x and y.
	/// </summary>
	public Transform playerTransform;
	public Transform playerRotTransform;
	/// <summary>
	/// Parent of every spawned object. InitGenerator assigns it this component's own Transform, and
	/// it is the root that ClearGenerator, GetChildrenTotalCount and the end-of-block check in
	/// Update inspect.
	/// </summary>
	private Transform enemiesTransform;

	/// <summary>
	/// Seconds accumulated toward each spawner's interval in currentLevelData. When a timer reaches
	/// its interval, the interval is subtracted rather than the timer zeroed, so overshoot carries
	/// over: with an interval of 1.5 and a timer of 1.52, 0.02 remains for the next cycle.
	/// </summary>
	private float timerST;
	private float timerST_FM;
	private float timerSP;
	private float timerDIM;
	private float timerDIM_FM;
	private float timerTMP_FM;
	private float timerSNK;

	//probabilities
	private float pGenST1;
	/// <summary>
	/// Spawn weights copied from currentLevelData at each level-up. Each Generate method stacks its
	/// weights into consecutive ranges of one random draw. A weight is therefore the chance of that
	/// kind, and any gap left below 1 is the chance that nothing spawns.
	/// </summary>
	private float pGenST2;
	private float pGenST7;
	private float pGenST8;
	private float pGenST9;
	private float pGenSP1;
	private float pGenSP2;
	private float pGenSP3;
	private float pGenDIM1;
	private float pGenDIM2;
	private float pGenDIM3Int;
	private float pGenDIM3Ext;
	private float pGenSNK1;
	private float pGenSNK2;
	private float pGenSNK3;
	
	/// <summary>
	/// Weights for choosing group formations, used the same cumulative way by GenerateGroupST,
	/// GenerateGroupDIM and GenerateGroupTMP.
	/// </summary>
	private float pGenGRandomLinearST;
	private float pGenGRandomTowardsST;
	private float pGenGRowST;
	private float pGenGColumnST;
	private float pGenGSurroundST;
	private float pGenGRowDIM;
	private float pGenGColumnDIM;
	private float pGenGRandomZigZagDIM;
	private float pGenGSpiralIntDIM;
	private float pGenGSpiralExtDIM;
	private float pGenGCircleTMP;
	private float pGenGQuadTMP;
	private float pGenGVTMP;
	private float pGenGXTMP;
	private float pGenGDiamondTMP;
	private float pGenGZTMP;
	private float pGenGHori3TMP;
	private float pGenGVert3TMP;
	private float pGenGCTMP;
	private float pGenGLTMP;
	
	/// <summary>
	/// Chance that a newly made ST or DIM group is told to spawn symmetrically. A value of 0 never
	/// gives true, because the draw must also be above 0.
	/// </summary>
	private float pDiffST;
	private float pDiffDIM;
	
	//max in group
	private int maxInRandomLinearST;
	/// <summary>
	/// Per-formation caps passed to InitGroup, truncated from the float level data, so 4.9 becomes
	/// 4.
	/// </summary>
	private int maxInRandomTowardsST;
	private int maxInRowST;
	private int maxInColumnST;
	private int maxInSurroundST;
	private int maxInRowDIM;
	private int maxInColumnDIM;
	private int maxInRandomZigZagDIM;
	private int maxInSpiralIntDIM;
	private int maxInSpiralExtDIM;
	
	/// <summary>
	/// Seconds spent in the current level, compared with the LEVEL_TTL entry. It is zeroed at each
	/// level-up and jumped straight to LEVEL_TTL when bossPhase reads DEAD, so the level ends on
	/// that frame.
	/// </summary>
	public float timerLevelUp;
	
	/// <summary>
	/// Current level number. Arcade starts it at arcadeStartLevel minus one and the other two modes
	/// at 0, so the level-up inside InitGenerator lands on the first playable level; for example,
	/// start level 7 gives level 7.
	/// </summary>
	[NonSerialized]
	public static int level;
	/// <summary>
	/// Float array indexed by GameConfigurations constants, holding spawn intervals, weights, group
	/// caps, level length and boss type. An interval slot holding -1 switches that spawner and its
	/// timer off.
	/// </summary>
	[NonSerialized]
	public static float[] currentLevelData;
	
	/// <summary>
	/// Set to 1 before a TMP group is made, and must be 0 before the next one. In this class it
	/// returns to 0 only in InitGenerator or when GenerateGroupTMP picks no formation.
	/// </summary>
	[NonSerialized]
	public static int numLiveGroupTMP;
	/// <summary>
	/// Reset to zero by InitGenerator; not read or changed elsewhere in this class.
	/// </summary>
	[NonSerialized]
	public static int numLiveTowardsEnemies;
	[NonSerialized]
	public static float speedLiveTowardsEnemies;
	
	/// <summary>
	/// True while the current level is a boss level. GeneratorLevelUp sets it for arcade boss
	/// levels and ChooseInfinityRandomBlockLevel for the sixth infinity level. While it is true,
	/// Update stops counting level time, and in arcade it leads to boss allocation. This class sets
	/// it back to false only in InitGenerator.
	/// </summary>
	[NonSerialized]
	public static bool isBossLevel;
	/// <summary>
	/// Stays -1 until an arcade boss level reads it from the BOSS_TYPE slot. AllocateArcadeBoss
	/// compares it with the GameConfigurations boss constants to pick the prefab.
	/// </summary>
	[NonSerialized]
	public static int bossType;
	/// <summary>
	/// Set to -1 by InitGenerator. Update reacts to BossCommon.DEAD by switching to BossCommon.NONE
	/// and forcing a level-up, and in arcade it allocates a boss while the value is NONE. Infinity
	/// boss levels set it to INFINITY_BOSS_LIVE.
	/// </summary>
	[NonSerialized]
	public static int bossPhase;
	/// <summary>
	/// Set to -1 by InitGenerator and to 100 when an infinity boss level is chosen.
	/// </summary>
	[NonSerialized]
	public static int bossHP;

	/// <summary>
	/// Resolves each prefab by loading its GameObject from a Resources path and taking its
	/// Transform. Which optional sets load depends on gameMode and, in arcade, on arcadeStartLevel;
	/// UnloadInGameAssets mirrors the same tests. Must run before PreallocateAssets and before any
	/// spawning, since both instantiate the fields set here.
	/// </summary>
	public virtual void LoadInGameAssets()
	{
		GameObject obj1, obj2, obj3, obj4, obj5, obj6, obj7, obj8, obj9, obj10, obj11, obj12, obj13, obj14, obj15;
		
		obj1 = (GameObject)Resources.Load ("Prefabs/Enemies/eST1");
		obj2 = (GameObject)Resources.Load ("Prefabs/Enemies/eST2");
		obj3 = (GameObject)Resources.Load ("Prefabs/Enemies/eST3");
		obj4 = (GameObject)Resources.Load ("Prefabs/Enemies/eST4");
		obj5 = (GameObject)Resources.Load ("Prefabs/Enemies/eST5");
		obj6 = (GameObject)Resources.Load ("Prefabs/Enemies/eST6");
		obj7 = (GameObject)Resources.Load ("Prefabs/Enemies/eST7");
		obj8 = (GameObject)Resources.Load ("Prefabs/Enemies/eST8");
		obj9 = (GameObject)Resources.Load ("Prefabs/Enemies/eST9");
		obj10 = (GameObject)Resources.Load ("Prefabs/Enemies/eSP1");
		obj11 = (GameObject)Resources.Load ("Prefabs/Enemies/eSP2");
		obj12 = (GameObject)Resources.Load ("Prefabs/Enemies/eSP3");
		obj13 = (GameObject)Resources.Load ("Prefabs/Enemies/eDIM1");
		obj14 = (GameObject)Resources.Load ("Prefabs/Enemies/eDIM2");
		obj15 = (GameObject)Resources.Load ("Prefabs/Enemies/eDIM3");
		
		// Panic mode skips the TMP enemy prefab. Update's TMP branch and GeneratorLevelUp's TMP
		// weight copy also check for panic mode.
		if (InGameHandler.gameMode != InGameHandler.PANIC_MODE)
		{
			GameObject obj16;

			obj16 = (GameObject)Resources.Load ("Prefabs/Enemies/eTMP1");

			enemyTMP1Prefab = (Transform)obj16.GetComponent (typeof(Transform));
		}
		
		// Snake prefabs are needed only where GenerateSingleSNK can run, and Update limits that to
		// infinity mode.
		if (InGameHandler.gameMode == InGameHandler.INFINITY_MODE)
		{
			GameObject obj17, obj18, obj19;

			obj17 = (GameObject)Resources.Load ("Prefabs/Enemies/eSNK1");
			obj18 = (GameObject)Resources.Load ("Prefabs/Enemies/eSNK2");
			obj19 = (GameObject)Resources.Load ("Prefabs/Enemies/eSNK3");

			enemySNK1Prefab = (Transform)obj17.GetComponent (typeof(Transform));
			enemySNK2Prefab = (Transform)obj18.GetComponent (typeof(Transform));
			enemySNK3Prefab = (Transform)obj19.GetComponent (typeof(Transform));
		}
		
		enemyST1Prefab = (Transform)obj1.GetComponent (typeof(Transform));
		enemyST2Prefab = (Transform)obj2.GetComponent (typeof(Transform));
		enemyST3Prefab = (Transform)obj3.GetComponent (typeof(Transform));
		enemyST4Prefab = (Transform)obj4.GetComponent (typeof(Transform));
		enemyST5Prefab = (Transform)obj5.GetComponent (typeof(Transform));
		enemyST6Prefab = (Transform)obj6.GetComponent (typeof(Transform));
		enemyST7Prefab = (Transform)obj7.GetComponent (typeof(Transform));
		enemyST8Prefab = (Transform)obj8.GetComponent (typeof(Transform));
		enemyST9Prefab = (Transform)obj9.GetComponent (typeof(Transform));
		enemySP1Prefab = (Transform)obj10.GetComponent (typeof(Transform));
		enemySP2Prefab = (Transform)obj11.GetComponent (typeof(Transform));
		enemySP3Prefab = (Transform)obj12.GetComponent (typeof(Transform));
		enemyDIM1Prefab = (Transform)obj13.GetComponent (typeof(Transform));
		enemyDIM2Prefab = (Transform)obj14.GetComponent (typeof(Transform));
		enemyDIM3Prefab = (Transform)obj15.GetComponent (typeof(Transform));
		
		// Each arcade block loads at most one boss and one mid-boss prefab, chosen by the block's
		// start level. These start levels line up with GeneratorLevelUp. A block starting at 14
		// begins on level 14, the Queen Medusa boss level. Blocks starting at 1, 15, 29 and 43 run
		// up to levels 6, 20, 34 and 48, which use the bossMidDataArcade arrays.
		if (InGameHandler.gameMode == InGameHandler.ARCADE_MODE)
		{
			GameObject bossObj1 = null, bossObj2 = null, bossObj3 = null, bossObj4 = null;
			if (InGameHandler.arcadeStartLevel == 14)
				bossObj1 = (GameObject)Resources.Load ("Prefabs/Boss/QueenMedusa");
			if (InGameHandler.arcadeStartLevel == 28)
				bossObj2 = (GameObject)Resources.Load ("Prefabs/Boss/DemonFoxManager");
			if (InGameHandler.arcadeStartLevel == 42)
				bossObj3 = (GameObject)Resources.Load ("Prefabs/Boss/CosmicHunter");
			if (InGameHandler.arcadeStartLevel == 56)
				bossObj4 = (GameObject)Resources.Load ("Prefabs/Boss/GalaxyDevourer");
			// The null checks are needed because only the boss matching the start level was
			// loaded; for any other start level all four locals stay null.
			if (bossObj1 != null)
				queenMedusaPrefab = (Transform)bossObj1.GetComponent (typeof(Transform));
			if (bossObj2 != null)
				demonFoxPrefab = (Transform)bossObj2.GetComponent (typeof(Transform));
			if (bossObj3 != null)
				cosmicHunterPrefab = (Transform)bossObj3.GetComponent (typeof(Transform));
			if (bossObj4 != null)
				galaxyDevourerPrefab = (Transform)bossObj4.GetComponent (typeof(Transform));
			
			GameObject mid1ManagerObj = null;
			if (InGameHandler.arcadeStartLevel == 1 || InGameHandler.arcadeStartLevel == 15 ||
			    InGameHandler.arcadeStartLevel == 29 || InGameHandler.arcadeStartLevel == 43)
				mid1ManagerObj = (GameObject)Resources.Load ("Prefabs/Boss/Mid/Mid1Manager");
			// Blocks starting at 7, 21, 35 and 49 end at levels 10, 24, 38 and 52, which use
			// bossMid2DataArcade1 to 4, and each block gets its own mid2 prefab.
			GameObject mid2ManagerObj1 = null;
			if (InGameHandler.arcadeStartLevel == 7)
				mid2ManagerObj1 = (GameObject)Resources.Load ("Prefabs/Boss/Mid/Mid2Green");
			GameObject mid2ManagerObj2 = null;
			if (InGameHandler.arcadeStartLevel == 21)
				mid2ManagerObj2 = (GameObject)Resources.Load ("Prefabs/Boss/Mid/Mid2Yellow");
			GameObject mid2ManagerObj3 = null;
			if (InGameHandler.arcadeStartLevel == 35)
				mid2ManagerObj3 = (GameObject)Resources.Load ("Prefabs/Boss/Mid/Mid2Red");
			GameObject mid2ManagerObj4 = null;
			if (InGameHandler.arcadeStartLevel == 49)
				mid2ManagerObj4 = (GameObject)Resources.Load ("Prefabs/Boss/Mid/Mid2Purple");
			
			if (mid1ManagerObj != null)
				mid1ManagerPrefab = (Transform)mid1ManagerObj.GetComponent (typeof(Transform));
			if (mid2ManagerObj1 != null)
				mid2Manager01Prefab = (Transform)mid2ManagerObj1.GetComponent (typeof(Transform));
			if (mid2ManagerObj2 != null)
				mid2Manager02Prefab = (Transform)mid2ManagerObj2.GetComponent (typeof(Transform));
			if (mid2ManagerObj3 != null)
				mid2Manager03Prefab = (Transform)mid2ManagerObj3.GetComponent (typeof(Transform));
			if (mid2ManagerObj4 != null)
				mid2Manager04Prefab = (Transform)mid2ManagerObj4.GetComponent (typeof(Transform));
		}
		
		// Group containers for random, row, column, surround and spiral formations load in every
		// mode. The customs container, used only by TMP groups, is skipped in panic mode.
		GameObject obj27_1, obj27_2, obj27_3, obj27_4, obj27_5;
		obj27_1 = (GameObject)Resources.Load ("Prefabs/Enemies/Groups/eGRandom");
		obj27_2 = (GameObject)Resources.Load ("Prefabs/Enemies/Groups/eGRow");
		obj27_3 = (GameObject)Resources.Load ("Prefabs/Enemies/Groups/eGColumn");
		obj27_4 = (GameObject)Resources.Load ("Prefabs/Enemies/Groups/eGSurround");
		obj27_5 = (GameObject)Resources.Load ("Prefabs/Enemies/Groups/eGSpiral");

		if (InGameHandler.gameMode != InGameHandler.PANIC_MODE)
		{
			GameObject obj27_7;

			obj27_7 = (GameObject)Resources.Load ("Prefabs/Enemies/Groups/eGCustoms");
			groupCustomsPrefab = (Transform)obj27_7.GetComponent (typeof(Transform));
		}
		
		groupRandomPrefab = (Transform)obj27_1.GetComponent (typeof(Transform));
		groupRowPrefab = (Transform)obj27_2.GetComponent (typeof(Transform));
		groupColumnPrefab = (Transform)obj27_3.GetComponent (typeof(Transform));
		groupSurroundPrefab = (Transform)obj27_4.GetComponent (typeof(Transform));
		groupSpiralPrefab = (Transform)obj27_5.GetComponent (typeof(Transform));
	}
	
	/// <summary>
	/// Drops the prefab references using the same gameMode tests as LoadInGameAssets, so the two
	/// calls match only if gameMode is unchanged between them. Arcade nulls every boss and mid-boss
	/// field, whether it was loaded or not.
	/// </summary>
	public virtual void UnloadInGameAssets()
	{
		enemyST1Prefab = null;
		enemyST2Prefab = null;
		enemyST3Prefab = null;
		enemyST4Prefab = null;
		enemyST5Prefab = null;
		enemyST6Prefab = null;
		enemyST7Prefab = null;
		enemyST8Prefab = null;
		enemyST9Prefab = null;
		enemySP1Prefab = null;
		enemySP2Prefab = null;
		enemySP3Prefab = null;
		enemyDIM1Prefab = null;
		enemyDIM2Prefab = null;
		enemyDIM3Prefab = null;
	
		if (InGameHandler.gameMode != InGameHandler.PANIC_MODE)
			enemyTMP1Prefab = null;
		
		if (InGameHandler.gameMode == InGameHandler.INFINITY_MODE)
		{
			enemySNK1Prefab = null;
			enemySNK2Prefab = null;
			enemySNK3Prefab = null;
		}
		
		if (InGameHandler.gameMode == InGameHandler.ARCADE_MODE)
		{
			queenMedusaPrefab = null;
			demonFoxPrefab = null;
			cosmicHunterPrefab = null;
			galaxyDevourerPrefab = null;
			
			mid1ManagerPrefab = null;
			mid2Manager01Prefab = null;
			mid2Manager02Prefab = null;
			mid2Manager03Prefab = null;
			mid2Manager04Prefab = null;
		}
		
		groupRandomPrefab = null;
		groupRowPrefab = null;
		groupColumnPrefab = null;
		groupSurroundPrefab = null;
		groupSpiralPrefab = null;
		
		if(InGameHandler.gameMode != InGameHandler.PANIC_MODE)
			groupCustomsPrefab = null;
	}

	// Preallocate enemies
	public virtual IEnumerator PreallocateAssets()
	{
		// Coroutine, so it does nothing unless started with StartCoroutine. It instantiates one
		// copy of each ST, SP, DIM and TMP prefab at z 350 under enemiesTransform, which
		// InitGenerator sets. It then removes each copy's enemy behaviour component, waits half a
		// second and destroys the copies.
		Transform enemy1, enemy2, enemy3, enemy4, enemy5, enemy6, enemy7, enemy8, enemy9;
		Transform enemy10, enemy11, enemy12, enemy13, enemy14, enemy15, enemy16;

		enemy1 = (Transform)Instantiate(enemyST1Prefab, new Vector3(0, 0, 350), enemyST1Prefab.rotation);
		enemy2 = (Transform)Instantiate(enemyST2Prefab, new Vector3(0, 0, 350), enemyST2Prefab.rotation);
		enemy3 = (Transform)Instantiate(enemyST3Prefab, new Vector3(0, 0, 350), enemyST3Prefab.rotation);
		enemy4 = (Transform)Instantiate(enemyST4Prefab, new Vector3(0, 0, 350), enemyST4Prefab.rotation);
		enemy5 = (Transform)Instantiate(enemyST5Prefab, new Vector3(0, 0, 350), enemyST5Prefab.rotation);
		enemy6 = (Transform)Instantiate(enemyST6Prefab, new Vector3(0, 0, 350), enemyST6Prefab.rotation);
		enemy7 = (Transform)Instantiate(enemyST7Prefab, new Vector3(0, 0, 350), enemyST7Prefab.rotation);
		enemy8 = (Transform)Instantiate(enemyST8Prefab, new Vector3(0, 0, 350), enemyST8Prefab.rotation);
		enemy9 = (Transform)Instantiate(enemyST9Prefab, new Vector3(0, 0, 350), enemyST9Prefab.rotation);
		enemy10 = (Transform)Instantiate(enemySP1Prefab, new Vector3(0, 0, 350), enemySP1Prefab.rotation);
		enemy11 = (Transform)Instantiate(enemySP2Prefab, new Vector3(0, 0, 350), enemySP2Prefab.rotation);
		enemy12 = (Transform)Instantiate(enemySP3Prefab, new Vector3(0, 0, 350), enemySP3Prefab.rotation);
		enemy13 = (Transform)Instantiate(enemyDIM1Prefab, new Vector3(0, 0, 350), enemyDIM1Prefab.rotation);
		enemy14 = (Transform)Instantiate(enemyDIM2Prefab, new Vector3(0, 0, 350), enemyDIM2Prefab.rotation);
		enemy15 = (Transform)Instantiate(enemyDIM3Prefab, new Vector3(0, 0, 350), enemyDIM3Prefab.rotation);
		enemy16 = (Transform)Instantiate(enemyTMP1Prefab, new Vector3(0, 0, 350), enemyTMP1Prefab.rotation);

		enemy1.parent = enemiesTransform;
		enemy2.parent = enemiesTransform;
		enemy3.parent = enemiesTransform;
		enemy4.parent = enemiesTransform;
		enemy5.parent = enemiesTransform;
		enemy6.parent = enemiesTransform;
		enemy7.parent = enemiesTransform;
		enemy8.parent = enemiesTransform;
		enemy9.parent = enemiesTransform;
		enemy10.parent = enemiesTransform;
		enemy11.parent = enemiesTransform;
		enemy12.parent = enemiesTransform;
		enemy13.parent = enemiesTransform;
		enemy14.parent = enemiesTransform;
		enemy15.parent = enemiesTransform;
		enemy16.parent = enemiesTransform;
		
		// Each copy's behaviour script is looked up by type: EnemyStandard on the nine ST copies,
		// EnemySpecial on the SP copies, EnemyDimensional on the DIM copies and EnemyTemporal on
		// the TMP copy.
		EnemyStandard script1 = (EnemyStandard)enemy1.GetComponent (typeof(EnemyStandard));
		EnemyStandard script2 = (EnemyStandard)enemy2.GetComponent (typeof(EnemyStandard));
		EnemyStandard script3 = (EnemyStandard)enemy3.GetComponent (typeof(EnemyStandard));
		EnemyStandard script4 = (EnemyStandard)enemy4.GetComponent (typeof(EnemyStandard));
		EnemyStandard script5 = (EnemyStandard)enemy5.GetComponent (typeof(EnemyStandard));
		EnemyStandard script6 = (EnemyStandard)enemy6.GetComponent (typeof(EnemyStandard));
		EnemyStandard script7 = (EnemyStandard)enemy7.GetComponent (typeof(EnemyStandard));
		EnemyStandard script8 = (EnemyStandard)enemy8.GetComponent (typeof(EnemyStandard));
		EnemyStandard script9 = (EnemyStandard)enemy9.GetComponent (typeof(EnemyStandard));
		EnemySpecial script10 = (EnemySpecial)enemy10.GetComponent (typeof(EnemySpecial));
		EnemySpecial script11 = (EnemySpecial)enemy11.GetComponent (typeof(EnemySpecial));
		EnemySpecial script12 = (EnemySpecial)enemy12.GetComponent (typeof(EnemySpecial));
		EnemyDimensional script13 = (EnemyDimensional)enemy13.GetComponent (typeof(EnemyDimensional));
		EnemyDimensional script14 = (EnemyDimensional)enemy14.GetComponent (typeof(EnemyDimensional));
		EnemyDimensional script15 = (EnemyDimensional)enemy15.GetComponent (typeof(EnemyDimensional));
		EnemyTemporal script16 = (EnemyTemporal)enemy16.GetComponent (typeof(EnemyTemporal));
		
		// Destroy on a component takes effect at the end of the current frame. After that the
		// copies carry no enemy behaviour component until the object Destroy calls below.
		Destroy (script1);
		Destroy (script2);
		Destroy (script3);
		Destroy (script4);
		Destroy (script5);
		Destroy (script6);
		Destroy (script7);
		Destroy (script8);
		Destroy (script9);
		Destroy (script10);
		Destroy (script11);
		Destroy (script12);
		Destroy (script13);
		Destroy (script14);
		Destroy (script15);
		Destroy (script16);
		
		// WaitForSeconds follows scaled time, so a time scale of 0 would hold the copies in place
		// until time resumes.
		yield return new WaitForSeconds(0.5f);
		
		Destroy(enemy1.gameObject);
		Destroy(enemy2.gameObject);
		Destroy(enemy3.gameObject);
		Destroy(enemy4.gameObject);
		Destroy(enemy5.gameObject);
		Destroy(enemy6.gameObject);
		Destroy(enemy7.gameObject);
		Destroy(enemy8.gameObject);
		Destroy(enemy9.gameObject);
		Destroy(enemy10.gameObject);
		Destroy(enemy11.gameObject);
		Destroy(enemy12.gameObject);
		Destroy(enemy13.gameObject);
		Destroy(enemy14.gameObject);
		Destroy(enemy15.gameObject);
		Destroy(enemy16.gameObject);
	}
	
	// Init script with metods to generate enemies.
	public virtual void InitGenerator() 
	{
		// Only arcade, infinity and panic set level here; any other gameMode keeps the previous
		// value going into the level-up below.
		if (InGameHandler.gameMode == InGameHandler.ARCADE_MODE)
			level = InGameHandler.arcadeStartLevel - 1;
		else if (InGameHandler.gameMode == InGameHandler.INFINITY_MODE ||
		         InGameHandler.gameMode == InGameHandler.PANIC_MODE)
			level = 0;
		
		// Timers and the shared boss and counter fields are reset so a new run does not inherit
		// them, since static fields outlive any one instance of this component.
		timerLevelUp = 0;
		
		numLiveGroupTMP = 0;
		numLiveTowardsEnemies = 0;
		speedLiveTowardsEnemies = 0;
		
		isBossLevel = false;
		bossType = -1;
		bossPhase = -1;
		bossHP = -1;

		timerST = 0;
		timerST_FM = 0;
		timerSP = 0;
		timerDIM = 0;
		timerDIM_FM = 0;
		timerTMP_FM = 0;
		timerSNK = 0;
		
		// Must be set before any spawn, since every spawned object is parented to it.
		enemiesTransform = (Transform)GetComponent (typeof(Transform));
		
		// Runs last so currentLevelData and the weight fields are filled before the first Update
		// reads them.
		GeneratorLevelUp();
	}

	/// <summary>
	/// Per-frame driver. In arcade, once the block is completed, it waits for the field to nearly
	/// empty and hands over to the player transition. Otherwise it advances timers, fires due
	/// spawners and handles level-up or boss allocation. InitGenerator must have run first, because
	/// this reads currentLevelData and enemiesTransform.
	/// </summary>
	public virtual void Update () 
	{
		// Nothing advances while paused, while InGameHandler needs a clear, or while the player is
		// dead, so all timers freeze.
		if (LoopHandler.gameInPause || InGameHandler.state == InGameHandler.NEED_CLEAR || PlayerHandler.state == PlayerHandler.DEAD)
			return;
		
		if (InGameHandler.gameMode == InGameHandler.ARCADE_MODE && InGameHandler.arcadeBlockCompleted)
		{
			// End-of-block hand-off waits until at most six transforms remain under
			// enemiesTransform, the level is not a boss level, and the player is not already in a
			// transition state. Setting ALIGN_PLAYER below makes this test fail on the next frame.
			if (GetChildrenTotalCount () <= 6 && !isBossLevel && PlayerHandler.state != PlayerHandler.ALIGN_PLAYER &&
			    PlayerHandler.state != PlayerHandler.REACH_CENTER && PlayerHandler.state != PlayerHandler.START_SPIRAL &&
			    PlayerHandler.state != PlayerHandler.EXIT_SCENE && (PlayerHandler.state != PlayerHandler.DEAD))
			{
				// Leftover enemies are cleared only when any exist.
				if (enemiesTransform.childCount > 0)
					ClearGenerator ();
				
				PlayerHandler.state = PlayerHandler.ALIGN_PLAYER;
				ScoreHandler.FlushCombosStat ();
				
				InGameHandler.SaveUnlockArcadeDifficultyLevels ();
			}
		}
		else
		{
			//update timers
			float tmpDTime;

			// One deltaTime sample is used for every timer this frame. A timer advances only if
			// its interval slot is not -1, and the TMP and snake timers also need a mode that can
			// use them.
			tmpDTime = Time.deltaTime;
		
			if (currentLevelData[GameConfigurations.ST_TTL] != -1)
				timerST += tmpDTime;
			if (currentLevelData[GameConfigurations.ST_FM_TTL] != -1)
				timerST_FM += tmpDTime;
			if (currentLevelData[GameConfigurations.SP_TTL] != -1)
				timerSP += tmpDTime;
			if (currentLevelData[GameConfigurations.DIM_TTL] != -1)
				timerDIM += tmpDTime;
			if (currentLevelData[GameConfigurations.DIM_FM_TTL] != -1)
				timerDIM_FM += tmpDTime;
			if (InGameHandler.gameMode != InGameHandler.PANIC_MODE && currentLevelData[GameConfigurations.TMP_FM_TTL] != -1)
				timerTMP_FM += tmpDTime;
			if (InGameHandler.gameMode == InGameHandler.INFINITY_MODE && currentLevelData[GameConfigurations.SNK_TTL] != -1)
				timerSNK += tmpDTime;
		
			//generate enemies

			//Single ST
			if (currentLevelData[GameConfigurations.ST_TTL] != -1 && !(timerST < currentLevelData[GameConfigurations.ST_TTL]))
			{
				// Single ST and group ST share one if/else chain, so a due group is checked only
				// on a frame when no single ST fires; its timer keeps growing meanwhile. Each
				// chain fires at most one spawn per frame, even when a timer holds several
				// intervals.
				timerST -= currentLevelData[GameConfigurations.ST_TTL];
				GenerateSingleST ();
			}
			//ST Group
			else if (currentLevelData[GameConfigurations.ST_FM_TTL] != -1 && !(timerST_FM < currentLevelData[GameConfigurations.ST_FM_TTL]))
			{
				// Same subtraction as the single spawner, keeping any surplus time.
				timerST_FM -= currentLevelData[GameConfigurations.ST_FM_TTL];
				GenerateGroupST ();
			}
		
			//Single SP
			if (currentLevelData[GameConfigurations.SP_TTL] != -1 && !(timerSP < currentLevelData[GameConfigurations.SP_TTL]))
			{
				// Special enemies have their own timer and are checked apart from the ST chain.
				timerSP -= currentLevelData[GameConfigurations.SP_TTL];
				GenerateSingleSP ();
			}

			//Single DIM
			if (currentLevelData[GameConfigurations.DIM_TTL] != -1 && !(timerDIM < currentLevelData[GameConfigurations.DIM_TTL]))
			{
				// Single DIM and group DIM form a second if/else chain with the same rule: a group
				// DIM is checked only on a frame when no single DIM fires.
				timerDIM -= currentLevelData[GameConfigurations.DIM_TTL];
				GenerateSingleDIM ();
			}
			//DIM Group
			else if (currentLevelData[GameConfigurations.DIM_FM_TTL] != -1 && !(timerDIM_FM < currentLevelData[GameConfigurations.DIM_FM_TTL]))
			{
				timerDIM_FM -= currentLevelData[GameConfigurations.DIM_FM_TTL];
				GenerateGroupDIM ();
			}
		
			//TMP Group
			if (InGameHandler.gameMode != InGameHandler.PANIC_MODE && currentLevelData[GameConfigurations.TMP_FM_TTL] != -1 &&
			    !(timerTMP_FM < currentLevelData[GameConfigurations.TMP_FM_TTL]))
			{
				// The interval is used up even while a TMP group is still live, so missed slots
				// are dropped rather than queued. numLiveGroupTMP is raised before the call so
				// GenerateGroupTMP can lower it again if it picks nothing.
				timerTMP_FM -= currentLevelData[GameConfigurations.TMP_FM_TTL];
				if (numLiveGroupTMP == 0)
				{
					numLiveGroupTMP = 1;
					GenerateGroupTMP ();
				}
			}
		
			//Single SNK
			if (InGameHandler.gameMode == InGameHandler.INFINITY_MODE && currentLevelData[GameConfigurations.SNK_TTL] != -1 &&
			    !(timerSNK < currentLevelData[GameConfigurations.SNK_TTL]))
			{
				// The snake timer is used up like the others. The snake weights keep their
				// previous values and start at 0, and while all three are 0 GenerateSingleSNK
				// spawns nothing.
				timerSNK -= currentLevelData[GameConfigurations.SNK_TTL];
				GenerateSingleSNK ();
			}
		
			//level-up
			if (!isBossLevel)
			{
				// A bossPhase of DEAD is acknowledged by switching to NONE. The level timer is set
				// to the full LEVEL_TTL so the check below levels up on this same frame.
				if (bossPhase == BossCommon.DEAD)
				{
					bossPhase = BossCommon.NONE;
					timerLevelUp = currentLevelData[GameConfigurations.LEVEL_TTL];
				}
				else
					timerLevelUp += tmpDTime;

				if (!(timerLevelUp < currentLevelData[GameConfigurations.LEVEL_TTL]))
				{
					// Spawn timers restart from zero for the new level's intervals. timerSNK is
					// not among them, so it carries across levels.
					timerLevelUp = 0;
		
					timerST = 0;
					timerST_FM = 0;
					timerSP = 0;
					timerDIM = 0;
					timerDIM_FM = 0;
					timerTMP_FM = 0;
				
					GeneratorLevelUp ();
				}
			}
			else if (InGameHandler.gameMode == InGameHandler.ARCADE_MODE && bossPhase == BossCommon.NONE && GetChildrenTotalCount () <= 6)//boss level
			{
				// On arcade boss levels, the boss is allocated when bossPhase is NONE and at most
				// six transforms remain under enemiesTransform, so the remaining enemies must thin
				// out first.
				AllocateArcadeBoss();
			}
		}
	}

	/// <summary>
	/// Asks every enemy, group, snake and boss script under this object to remove itself through
	/// its own ClearEnemy, ClearGroup, ClearSnake or ClearBoss method. Single enemies are handled
	/// before groups, and groups before bosses. GetComponentsInChildren with only a type skips
	/// inactive objects and includes this object itself.
	/// </summary>
	public virtual void ClearGenerator()
	{
		Component[] components;
		
		components = GetComponentsInChildren (typeof(EnemyStandard));
		EnemyStandard enemyStandardScript = null;
		foreach (EnemyStandard i in components)
		{
			enemyStandardScript = (EnemyStandard)i;
			enemyStandardScript.ClearEnemy ();
		}

		components = GetComponentsInChildren (typeof(EnemySpecial));
		EnemySpecial enemySpecialScript = null;
		foreach (EnemySpecial i in components)
		{
			enemySpecialScript = (EnemySpecial)i;
			enemySpecialScript.ClearEnemy ();
		}

		components = GetComponentsInChildren (typeof(EnemyDimensional));
		EnemyDimensional enemyDimensionalScript = null;
		foreach (EnemyDimensional i in components)
		{
			enemyDimensionalScript = (EnemyDimensional)i;
			enemyDimensionalScript.ClearEnemy ();
		}

		components = GetComponentsInChildren (typeof(EnemyTemporal));
		EnemyTemporal enemyTemporalScript = null;
		foreach (EnemyTemporal i in components)
		{
			enemyTemporalScript = (EnemyTemporal)i;
			enemyTemporalScript.ClearEnemy ();
		}

		components = GetComponentsInChildren (typeof(EnemyGroupRandom));
		EnemyGroupRandom enemyRandomScript = null;
		foreach (EnemyGroupRandom i in components)
		{
			enemyRandomScript = (EnemyGroupRandom)i;
			enemyRandomScript.ClearGroup ();
		}

		components = GetComponentsInChildren (typeof(EnemyGroupSpiral));
		EnemyGroupSpiral enemySpiralScript = null;
		foreach (EnemyGroupSpiral i in components)
		{
			enemySpiralScript = (EnemyGroupSpiral)i;
			enemySpiralScript.ClearGroup ();
		}
		
		components = GetComponentsInChildren (typeof(EnemyGroupSurround));
		EnemyGroupSurround enemySurroundScript = null;
		foreach (EnemyGroupSurround i in components)
		{
			enemySurroundScript = (EnemyGroupSurround)i;
			enemySurroundScript.ClearGroup ();
		}

		components = GetComponentsInChildren (typeof(EnemyGroupRow));
		EnemyGroupRow enemyRowScript = null;
		foreach (EnemyGroupRow i in components)
		{
			enemyRowScript = (EnemyGroupRow)i;
			enemyRowScript.ClearGroup ();
		}

		components = GetComponentsInChildren (typeof(EnemyGroupColumn));
		EnemyGroupColumn enemyColumnScript = null;
		foreach (EnemyGroupColumn i in components)
		{
			enemyColumnScript = (EnemyGroupColumn)i;
			enemyColumnScript.ClearGroup ();
		}

		components = GetComponentsInChildren (typeof(EnemyGroupCustoms));
		EnemyGroupCustoms enemyCustomsScript = null;
		foreach (EnemyGroupCustoms i in components)
		{
			enemyCustomsScript = (EnemyGroupCustoms)i;
			enemyCustomsScript.ClearGroup ();
		}

		components = GetComponentsInChildren (typeof(EnemySnakeManager));
		EnemySnakeManager enemySnakeScript = null;
		foreach (EnemySnakeManager i in components)
		{
			enemySnakeScript = (EnemySnakeManager)i;
			enemySnakeScript.ClearSnake ();
		}
		
		// GetComponentInChildren returns only the first match, so each call clears one instance of
		// each boss type. The null checks cover levels with no such boss.
		QueenMedusaHandler queenMedusaScript;
		queenMedusaScript = (QueenMedusaHandler)GetComponentInChildren (typeof(QueenMedusaHandler));
		if (queenMedusaScript != null)
			queenMedusaScript.ClearBoss ();
		
		DemonFoxManager demonFoxScript;
		demonFoxScript = (DemonFoxManager)GetComponentInChildren (typeof(DemonFoxManager));
		if (demonFoxScript != null)
			demonFoxScript.ClearBoss ();
		
		CosmicHunterHandler cosmicHunterScript;
		cosmicHunterScript = (CosmicHunterHandler)GetComponentInChildren (typeof(CosmicHunterHandler));
		if (cosmicHunterScript != null)
			cosmicHunterScript.ClearBoss ();
		
		GalaxyDevourerHandler galaxyDevourerScript;
		galaxyDevourerScript = (GalaxyDevourerHandler)GetComponentInChildren (typeof(GalaxyDevourerHandler));
		if (galaxyDevourerScript != null)
			galaxyDevourerScript.ClearBoss ();
		
		Mid1Manager mid1Script;
		mid1Script = (Mid1Manager)GetComponentInChildren (typeof(Mid1Manager));
		if (mid1Script != null)
			mid1Script.ClearBoss ();
		
		Mid2Manager mid2Script;
		// Mid2Manager is searched at any depth, matching AllocateArcadeBoss, which fetches it from
		// its prefab with GetComponentInChildren.
		mid2Script = (Mid2Manager)GetComponentInChildren (typeof(Mid2Manager));
		if (mid2Script != null)
			mid2Script.ClearBoss ();
	}

	/// <summary>
	/// Spawns one standard enemy. A single random draw picks the kind from the five ST weights, and
	/// the kind fixes both the prefab and the move type passed to InitEnemy.
	/// </summary>
	private void GenerateSingleST()
	{
		Transform goToInstantiate = null;
		int enemyType;
		int moveType;
				
		// Example: weights 0.5, 0.3, 0, 0, 0 give bounds 0.5 and 0.8. A draw of 0.65 picks ST2
		// moving towards the player, while 0.9 falls past every bound and returns with no spawn. A
		// draw of exactly 0 also spawns nothing, because every range needs pTot above 0.
		float pTot = UnityEngine.Random.value;
		float acc = pGenST1;
		float acc2 = acc + pGenST2;
		float acc3 = acc2 + pGenST7;
		float acc4 = acc3 + pGenST8;
		float acc5 = acc4 + pGenST9;
		if (pGenST1 != 0 && pTot > 0 && pTot <= acc) {
			goToInstantiate = enemyST1Prefab;
			enemyType = EnemyStandard.ST_1;
			moveType = EnemyStandard.MOVE_LINEAR;
		} else if (pGenST2 != 0 && pTot > acc && pTot <= acc2) {
			goToInstantiate = enemyST2Prefab;
			enemyType = EnemyStandard.ST_2;
			moveType = EnemyStandard.MOVE_TOWARDS;
		} else if (pGenST7 != 0 && pTot > acc2 && pTot <= acc3) {
			goToInstantiate = enemyST7Prefab;
			enemyType = EnemyStandard.ST_7;
			moveType = EnemyStandard.MOVE_STATIONARY;
		} else if (pGenST8 != 0 && pTot > acc3 && pTot <= acc4) {
			goToInstantiate = enemyST8Prefab;
			enemyType = EnemyStandard.ST_8;
			moveType = EnemyStandard.MOVE_CHASE;
		} else if (pGenST9 != 0 && pTot > acc4 && pTot <= acc5) {
			goToInstantiate = enemyST9Prefab;
			enemyType = EnemyStandard.ST_9;
			moveType = EnemyStandard.MOVE_STATIONARY;
		} else
			return;
				
		// Spawn ranges are ±X_LIMIT and ±Y_LIMIT shrunk by 2 on each side. Stationary ST7 is
		// placed at the player's current x and y. ST9 is also stationary but spawns at a random
		// point like the moving kinds.
		float LIMITY_L = 2;
		Vector3 randomSpawnPosition = new Vector3();
		if (moveType != EnemyStandard.MOVE_STATIONARY || enemyType == EnemyStandard.ST_9)
		{
			float tempX;
			float tempY;
					
			tempX = UnityEngine.Random.Range(-(InGameHandler.X_LIMIT - LIMITY_L), InGameHandler.X_LIMIT - LIMITY_L);
			tempY = UnityEngine.Random.Range(-(InGameHandler.Y_LIMIT - LIMITY_L), InGameHandler.Y_LIMIT - LIMITY_L);
			// Depth comes from the prefab; only x and y are randomised.
			randomSpawnPosition = new Vector3 (tempX, tempY, goToInstantiate.position.z);
		}
		else
		{
			float tempX;
			float tempY;
					
			tempX = playerTransform.position.x;
			tempY = playerTransform.position.y;
			randomSpawnPosition = new Vector3 (tempX, tempY,
			                                   goToInstantiate.position.z);
		}
				
		// Parenting under enemiesTransform lets ClearGenerator and GetChildrenTotalCount find the
		// enemy. InitEnemy receives the player, the chosen kind and move type, and false.
		Transform enemy1 = (Transform)Instantiate(goToInstantiate, randomSpawnPosition, goToInstantiate.rotation);
		enemy1.parent = enemiesTransform;
		EnemyStandard enemy1Script = (EnemyStandard)enemy1.GetComponent (typeof(EnemyStandard));
		enemy1Script.InitEnemy (playerTransform, enemyType, moveType, false);
	}

	/// <summary>
	/// Spawns one ST formation. The first draw picks the formation from the five group weights and
	/// the second decides symmetricalSpawn against pDiffST. The container is created at the
	/// prefab's own position and given the ST prefab that fills it.
	/// </summary>
	private void GenerateGroupST()
	{
		Transform goToInstantiate = null;
		int enemyType;
				
		float pTot = UnityEngine.Random.value;
		float acc = pGenGRandomLinearST;
		float acc2 = acc + pGenGRandomTowardsST;
		float acc3 = acc2 + pGenGRowST;
		float acc4 = acc3 + pGenGColumnST;
		float acc5 = acc4 + pGenGSurroundST;
		if (pGenGRandomLinearST != 0 && pTot > 0 && pTot <= acc) {
			goToInstantiate = groupRandomPrefab;
			enemyType = EG_RANDOM_ST_LINEAR;
		} else if (pGenGRandomTowardsST != 0 && pTot > acc && pTot <= acc2) {
			goToInstantiate = groupRandomPrefab;
			enemyType = EG_RANDOM_ST_TOWARDS;
		} else if (pGenGRowST != 0 && pTot > acc2 && pTot <= acc3) {
			goToInstantiate = groupRowPrefab;
			enemyType = EG_ROW_ST;
		} else if (pGenGColumnST != 0 && pTot > acc3 && pTot <= acc4) {
			goToInstantiate = groupColumnPrefab;
			enemyType = EG_COLUMN_ST;
		} else if (pGenGSurroundST != 0 && pTot > acc4 && pTot <= acc5) {
			goToInstantiate = groupSurroundPrefab;
			enemyType = EG_SURROUND_ST;
		} else
			return;
				
		bool symmetricalSpawn;
		// A fresh draw, so the symmetry choice is independent of the formation choice; with
		// pDiffST at 0.25, about one group in four is symmetrical.
		pTot = UnityEngine.Random.value;
		if (pTot > 0 && pTot <= pDiffST)
			symmetricalSpawn = true;
		else
			symmetricalSpawn = false;
				
		Transform group1 = (Transform)Instantiate(goToInstantiate, goToInstantiate.position, goToInstantiate.rotation);
		group1.parent = enemiesTransform;
		EnemyGroupRandom groupRandomScript = null;
		EnemyGroupRow groupRowScript = null;
		EnemyGroupColumn groupColumnScript = null;
		EnemyGroupSurround groupSurroundScript = null;
		
		// Formation to enemy prefab: random linear uses ST1, random towards ST2, row ST4, column
		// ST5 and surround ST3. The surround script takes no kind code and receives null before
		// the prefab.
		if (enemyType == EG_RANDOM_ST_LINEAR) {
			groupRandomScript = (EnemyGroupRandom)group1.GetComponent (typeof(EnemyGroupRandom));
			groupRandomScript.InitGroup (playerTransform, enemyST1Prefab, enemyType, maxInRandomLinearST, symmetricalSpawn);
		} else if (enemyType == EG_RANDOM_ST_TOWARDS) {
			groupRandomScript = (EnemyGroupRandom)group1.GetComponent (typeof(EnemyGroupRandom));
			groupRandomScript.InitGroup (playerTransform, enemyST2Prefab, enemyType, maxInRandomTowardsST, symmetricalSpawn);
		} else if (enemyType == EG_ROW_ST) {
			groupRowScript = (EnemyGroupRow)group1.GetComponent (typeof(EnemyGroupRow));
			groupRowScript.InitGroup (playerTransform, enemyST4Prefab, enemyType, maxInRowST, symmetricalSpawn);
		} else if (enemyType == EG_COLUMN_ST) {
			groupColumnScript = (EnemyGroupColumn)group1.GetComponent (typeof(EnemyGroupColumn));
			groupColumnScript.InitGroup (playerTransform, enemyST5Prefab, enemyType, maxInColumnST, symmetricalSpawn);
		} else if (enemyType == EG_SURROUND_ST) {
			groupSurroundScript = (EnemyGroupSurround)group1.GetComponent (typeof(EnemyGroupSurround));
			groupSurroundScript.InitGroup (playerTransform, null, enemyST3Prefab, maxInSurroundST, symmetricalSpawn);
		}
	}

	/// <summary>
	/// Spawns one special enemy, chosen from three weights by the same cumulative draw, at a random
	/// point inside ±X_LIMIT and ±Y_LIMIT shrunk by 2.
	/// </summary>
	private void GenerateSingleSP()
	{
		Transform goToInstantiate = null;
		int enemyType;
		
		float pTot = UnityEngine.Random.value;
		float acc = pGenSP1;
		float acc2 = acc + pGenSP2;
		float acc3 = acc2 + pGenSP3;
		if (pGenSP1 != 0 && pTot > 0 && pTot <= acc) {
			goToInstantiate = enemySP1Prefab;
			enemyType = EnemySpecial.SP_1;
		} else if (pGenSP2 != 0 && pTot > acc && pTot <= acc2) {
			goToInstantiate = enemySP2Prefab;
			enemyType = EnemySpecial.SP_2;
		} else if (pGenSP3 != 0 && pTot > acc2 && pTot <= acc3) {
			goToInstantiate = enemySP3Prefab;
			enemyType = EnemySpecial.SP_3;
		} else
			return;
		
		float LIMITY_L = 2;
		float tempX = UnityEngine.Random.Range(-(InGameHandler.X_LIMIT - LIMITY_L), InGameHandler.X_LIMIT - LIMITY_L);
		float tempY = UnityEngine.Random.Range(-(InGameHandler.Y_LIMIT - LIMITY_L), InGameHandler.Y_LIMIT - LIMITY_L);
		Vector3 randomSpawnPosition = new Vector3 (tempX, tempY, goToInstantiate.position.z);
		Transform enemy1 = (Transform)Instantiate(goToInstantiate, randomSpawnPosition, goToInstantiate.rotation);
		enemy1.parent = enemiesTransform;
		EnemySpecial enemy1Script = (EnemySpecial)enemy1.GetComponent (typeof(EnemySpecial));
		enemy1Script.InitEnemy (playerTransform, enemyType);
	}

	/// <summary>
	/// Spawns one dimensional enemy. DIM3 serves both spiral directions, and the move type decides
	/// the spawn area.
	/// </summary>
	private void GenerateSingleDIM()
	{
		Transform goToInstantiate = null;
		int enemyType;
		int moveType;
		
		float pTot = UnityEngine.Random.value;
		float acc = pGenDIM1;
		float acc2 = acc + pGenDIM2;
		float acc3 = acc2 + pGenDIM3Int;
		float acc4 = acc3 + pGenDIM3Ext;
		if (pGenDIM1 != 0 && pTot > 0 && pTot <= acc) {
			goToInstantiate = enemyDIM1Prefab;
			enemyType = EnemyDimensional.DIM_1;
			moveType = EnemyDimensional.MOVE_ZIG_ZAG;
		} else if (pGenDIM2 != 0 && pTot > acc && pTot <= acc2) {
			goToInstantiate = enemyDIM2Prefab;
			enemyType = EnemyDimensional.DIM_2;
			moveType = EnemyDimensional.MOVE_CIRCULAR;
		} else if (pGenDIM3Int != 0 && pTot > acc2 && pTot <= acc3) {
			goToInstantiate = enemyDIM3Prefab;
			enemyType = EnemyDimensional.DIM_3;
			moveType = EnemyDimensional.MOVE_SPIRAL_INT;
		} else if (pGenDIM3Ext != 0 && pTot > acc3 && pTot <= acc4) {
			goToInstantiate = enemyDIM3Prefab;
			enemyType = EnemyDimensional.DIM_3;
			moveType = EnemyDimensional.MOVE_SPIRAL_EXT;
		} else
			return;
		
		Vector2 tempSpawn = new Vector2();
		Vector3 randomSpawnPosition = new Vector3();
		// Zig-zag spawns inside a circle centred on the origin with radius Y_LIMIT minus 3. The
		// other move types use rectangles shrunk by 5 on each side, or, for the inward spiral, by
		// 7 horizontally and 10 vertically.
		if (moveType == EnemyDimensional.MOVE_ZIG_ZAG) {
			tempSpawn = UnityEngine.Random.insideUnitCircle * (InGameHandler.Y_LIMIT - 3);
			float temp1;
			float temp2;
			temp1 = tempSpawn.x;
			temp2 = tempSpawn.y;
			randomSpawnPosition = new Vector3 (temp1, temp2, goToInstantiate.position.z);
		} else if (moveType == EnemyDimensional.MOVE_CIRCULAR) {
			float temp3;
			float temp4;
			temp3 = UnityEngine.Random.Range(-(InGameHandler.X_LIMIT - 5), InGameHandler.X_LIMIT - 5);
			temp4 = UnityEngine.Random.Range(-(InGameHandler.Y_LIMIT - 5), InGameHandler.Y_LIMIT - 5);
			randomSpawnPosition = new Vector3 (temp3, temp4, goToInstantiate.position.z);
		} else if (moveType == EnemyDimensional.MOVE_SPIRAL_INT) {
			float temp5;
			float temp6;
			temp5 = UnityEngine.Random.Range(-(InGameHandler.X_LIMIT - 7), InGameHandler.X_LIMIT - 7);
			temp6 = UnityEngine.Random.Range(-(InGameHandler.Y_LIMIT - 10), InGameHandler.Y_LIMIT - 10);
			randomSpawnPosition = new Vector3 (temp5, temp6, goToInstantiate.position.z);
		} else if (moveType == EnemyDimensional.MOVE_SPIRAL_EXT) {
			float temp7;
			float temp8;
			temp7 = UnityEngine.Random.Range(-(InGameHandler.X_LIMIT - 5), InGameHandler.X_LIMIT - 5);
			temp8 = UnityEngine.Random.Range(-(InGameHandler.Y_LIMIT - 5), InGameHandler.Y_LIMIT - 5);
			randomSpawnPosition = new Vector3 (temp7, temp8, goToInstantiate.position.z);
		}
				
		Transform enemy1 = (Transform)Instantiate(goToInstantiate, randomSpawnPosition, goToInstantiate.rotation);
		enemy1.parent = enemiesTransform;
		EnemyDimensional enemy1Script = (EnemyDimensional)enemy1.GetComponent (typeof(EnemyDimensional));
		enemy1Script.InitEnemy (playerTransform, enemyType, moveType, 0, false);
	}

	/// <summary>
	/// Spawns one DIM formation using the same two draws as GenerateGroupST. Row, column and random
	/// zig-zag groups are filled with DIM1 and take symmetricalSpawn. The two spiral groups use
	/// DIM3, and their InitGroup takes no symmetry flag, so the second draw has no effect on them.
	/// </summary>
	private void GenerateGroupDIM()
	{
		Transform goToInstantiate = null;
		int enemyType;
				
		float pTot = UnityEngine.Random.value;
		float acc = pGenGRowDIM;
		float acc2 = acc + pGenGColumnDIM;
		float acc3 = acc2 + pGenGRandomZigZagDIM;
		float acc4 = acc3 + pGenGSpiralIntDIM;
		float acc5 = acc4 + pGenGSpiralExtDIM;
		if (pGenGRowDIM != 0 && pTot > 0 && pTot <= acc) {
			goToInstantiate = groupRowPrefab;
			enemyType = EG_ROW_DIM;
		} else if (pGenGColumnDIM != 0 && pTot > acc && pTot <= acc2) {
			goToInstantiate = groupColumnPrefab;
			enemyType = EG_COLUMN_DIM;
		} else if (pGenGRandomZigZagDIM != 0 && pTot > acc2 && pTot <= acc3) {
			goToInstantiate = groupRandomPrefab;
			enemyType = EG_RANDOM_ZIGZAG_DIM;
		} else if (pGenGSpiralIntDIM != 0 && pTot > acc3 && pTot <= acc4) {
			goToInstantiate = groupSpiralPrefab;
			enemyType = EG_SPIRAL_INT_DIM;
		} else if (pGenGSpiralExtDIM != 0 && pTot > acc4 && pTot <= acc5) {
			goToInstantiate = groupSpiralPrefab;
			enemyType = EG_SPIRAL_EXT_DIM;
		} else
			return;
				
		bool symmetricalSpawn;
		pTot = UnityEngine.Random.value;
		if (pTot > 0 && pTot <= pDiffDIM)
			symmetricalSpawn = true;
		else
			symmetricalSpawn = false;
				
		Transform group1 = (Transform)Instantiate(goToInstantiate, goToInstantiate.position, goToInstantiate.rotation);
		group1.parent = enemiesTransform;
		EnemyGroupRandom groupRandomScript = null;
		EnemyGroupRow groupRowScript = null;
		EnemyGroupColumn groupColumnScript = null;
		EnemyGroupSpiral groupSpiralScript = null;
		
		if (enemyType == EG_RANDOM_ZIGZAG_DIM) {
			groupRandomScript = (EnemyGroupRandom)group1.GetComponent (typeof(EnemyGroupRandom));
			groupRandomScript.InitGroup (playerTransform, enemyDIM1Prefab, enemyType, maxInRandomZigZagDIM, symmetricalSpawn);
		} else if (enemyType == EG_ROW_DIM) {
			groupRowScript = (EnemyGroupRow)group1.GetComponent (typeof(EnemyGroupRow));
			groupRowScript.InitGroup (playerTransform, enemyDIM1Prefab, enemyType, maxInRowDIM, symmetricalSpawn);
		} else if (enemyType == EG_COLUMN_DIM) {
			groupColumnScript = (EnemyGroupColumn)group1.GetComponent (typeof(EnemyGroupColumn));
			groupColumnScript.InitGroup (playerTransform, enemyDIM1Prefab, enemyType, maxInColumnDIM, symmetricalSpawn);
		} else if (enemyType == EG_SPIRAL_INT_DIM) {
			groupSpiralScript = (EnemyGroupSpiral)group1.GetComponent (typeof(EnemyGroupSpiral));
			groupSpiralScript.InitGroup (playerTransform, enemyDIM3Prefab, enemyType, maxInSpiralIntDIM);
		} else if (enemyType == EG_SPIRAL_EXT_DIM) {
			groupSpiralScript = (EnemyGroupSpiral)group1.GetComponent (typeof(EnemyGroupSpiral));
			groupSpiralScript.InitGroup (playerTransform, enemyDIM3Prefab, enemyType, maxInSpiralExtDIM);
		}
	}

	/// <summary>
	/// Spawns one TMP formation. All ten kinds use the customs container and differ only in the
	/// kind code passed to InitGroup, along with the TMP1 and ST6 prefabs.
	/// </summary>
	private void GenerateGroupTMP()
	{
		Transform goToInstantiate = null;
		int enemyType;
		
		float pTot = UnityEngine.Random.value;
		float acc = pGenGCircleTMP;
		float acc2 = acc + pGenGQuadTMP;
		float acc3 = acc2 + pGenGVTMP;
		float acc4 = acc3 + pGenGXTMP;
		float acc5 = acc4 + pGenGDiamondTMP;
		float acc6 = acc5 + pGenGZTMP;
		float acc7 = acc6 + pGenGHori3TMP;
		float acc8 = acc7 + pGenGVert3TMP;
		float acc9 = acc8 + pGenGCTMP;
		float acc10 = acc9 + pGenGLTMP;
		if (pGenGCircleTMP != 0 && pTot > 0 && pTot <= acc) {
			goToInstantiate = groupCustomsPrefab;
			enemyType = EG_CIRCLE_TMP;
		} else if (pGenGQuadTMP != 0 && pTot > acc && pTot <= acc2) {
			goToInstantiate = groupCustomsPrefab;
			enemyType = EG_QUAD_TMP;
		} else if (pGenGVTMP != 0 && pTot > acc2 && pTot <= acc3) {
			goToInstantiate = groupCustomsPrefab;
			enemyType = EG_V_TMP;
		} else if (pGenGXTMP != 0 && pTot > acc3 && pTot <= acc4) {
			goToInstantiate = groupCustomsPrefab;
			enemyType = EG_X_TMP;
		} else if (pGenGDiamondTMP != 0 && pTot > acc4 && pTot <= acc5) {
			goToInstantiate = groupCustomsPrefab;
			enemyType = EG_DIAMOND_TMP;
		} else if (pGenGZTMP != 0 && pTot > acc5 && pTot <= acc6) {
			goToInstantiate = groupCustomsPrefab;
			enemyType = EG_Z_TMP;
		} else if (pGenGHori3TMP != 0 && pTot > acc6 && pTot <= acc7) {
			goToInstantiate = groupCustomsPrefab;
			enemyType = EG_HORI3_TMP;
		} else if (pGenGVert3TMP != 0 && pTot > acc7 && pTot <= acc8) {
			goToInstantiate = groupCustomsPrefab;
			enemyType = EG_VERT3_TMP;
		} else if (pGenGCTMP != 0 && pTot > acc8 && pTot <= acc9) {
			goToInstantiate = groupCustomsPrefab;
			enemyType = EG_C_TMP;
		} else if (pGenGLTMP != 0 && pTot > acc9 && pTot <= acc10) {
			goToInstantiate = groupCustomsPrefab;
			enemyType = EG_L_TMP;
		} else {
			// When no formation is picked, numLiveGroupTMP is lowered again so Update can try at
			// the next TMP interval instead of waiting on a group that was never made.
			numLiveGroupTMP = 0;
			return;
		}
		
		Transform group1 = (Transform)Instantiate(goToInstantiate, goToInstantiate.position, goToInstantiate.rotation);
		group1.parent = enemiesTransform;
		EnemyGroupCustoms customsScript = (EnemyGroupCustoms)group1.GetComponent (typeof(EnemyGroupCustoms));
		
		customsScript.InitGroup (playerTransform, enemyTMP1Prefab, enemyST6Prefab, enemyType);
	}

	/// <summary>
	/// Spawns one snake manager of the chosen kind at its prefab's own position; only Update's
	/// infinity-mode branch calls it.
	/// </summary>
	private void GenerateSingleSNK()
	{
		Transform goToInstantiate = null;
		int enemyType;
		
		float pTot = UnityEngine.Random.value;
		float acc = pGenSNK1;
		float acc2 = acc + pGenSNK2;
		float acc3 = acc2 + pGenSNK3;
		if (pGenSNK1 != 0 && pTot > 0 && pTot <= acc) {
			goToInstantiate = enemySNK1Prefab;
			enemyType = EnemySnake.SNK_1;
		} else if (pGenSNK2 != 0 && pTot > acc && pTot <= acc2) {
			goToInstantiate = enemySNK2Prefab;
			enemyType = EnemySnake.SNK_2;
		} else if (pGenSNK3 != 0 && pTot > acc2 && pTot <= acc3) {
			goToInstantiate = enemySNK3Prefab;
			enemyType = EnemySnake.SNK_3;
		} else
			return;
		
		Transform snakeManager = (Transform)Instantiate(goToInstantiate, goToInstantiate.position, goToInstantiate.rotation);
		snakeManager.parent = enemiesTransform;
		EnemySnakeManager snakeManagerScript = (EnemySnakeManager)snakeManager.GetComponent (typeof(EnemySnakeManager));
		
		snakeManagerScript.Init (playerTransform, enemyType);
	}

	/// <summary>
	/// Moves to the next level and loads its data. In arcade it first checks whether the current
	/// level already ends the block; if so, it marks the block completed and returns without
	/// changing level or data. Otherwise it increments level, chooses currentLevelData for the
	/// mode, and copies the weights, symmetry chances, group caps and boss type into fields.
	/// </summary>
	private void GeneratorLevelUp()
	{
		//several checks
		if (InGameHandler.gameMode == InGameHandler.ARCADE_MODE && InGameHandler.arcadeBlockCompleted)
			return;
		else if (InGameHandler.gameMode == InGameHandler.ARCADE_MODE && !InGameHandler.arcadeBlockCompleted)
		{
			// Each pair is a block's start level and its final level. For example, a block
			// starting at 7 plays 7, 8, 9 and the mid-boss level 10, and the call made at level 10
			// completes it. The four single-level blocks start and end on their boss level.
			if ((InGameHandler.arcadeStartLevel == 1 && level == 6) ||
			    (InGameHandler.arcadeStartLevel == 7 && level == 10) ||
			    (InGameHandler.arcadeStartLevel == 11 && level == 13) ||
			    (InGameHandler.arcadeStartLevel == 14 && level == 14) ||
			    (InGameHandler.arcadeStartLevel == 15 && level == 20) ||
			    (InGameHandler.arcadeStartLevel == 21 && level == 24) ||
			    (InGameHandler.arcadeStartLevel == 25 && level == 27) ||
			    (InGameHandler.arcadeStartLevel == 28 && level == 28) ||
			    (InGameHandler.arcadeStartLevel == 29 && level == 34) ||
			    (InGameHandler.arcadeStartLevel == 35 && level == 38) ||
			    (InGameHandler.arcadeStartLevel == 39 && level == 41) ||
			    (InGameHandler.arcadeStartLevel == 42 && level == 42) ||
			    (InGameHandler.arcadeStartLevel == 43 && level == 48) ||
			    (InGameHandler.arcadeStartLevel == 49 && level == 52) ||
			    (InGameHandler.arcadeStartLevel == 53 && level == 55) ||
			    (InGameHandler.arcadeStartLevel == 56 && level == 56))
			{
				// The completed flag switches Update to its end-of-block branch on the next frame,
				// and later calls here return at once.
				InGameHandler.arcadeBlockCompleted = true;
				return;
			}
		}
		
		// The arcade and panic maps below see the new level number.
		level++;
		
		// A universe refresh is requested only above low graphics quality.
		if (LoopHandler.gameGfxQuality > LoopHandler.LOW_GFX)
			BackgroundHandler.needUniverseRefresh = true;

		if (InGameHandler.gameMode == InGameHandler.ARCADE_MODE)
		{
			// Arcade level map: levels 6, 20, 34 and 48 use mid-boss data, 10, 24, 38 and 52 the
			// second mid-boss data, and 14, 28, 42 and 56 the main bosses, each setting
			// isBossLevel. The data array numbers do not follow the level numbers; for example,
			// level 15 loads levelDataArcade11.
			InGameHandler.state = InGameHandler.NEED_UPDATE_LV_UP;
			
			//standard levels and mid boss blocks
			if (level == 1)
				currentLevelData = GameConfigurations.levelDataArcade1;
			else if (level == 2)
				currentLevelData = GameConfigurations.levelDataArcade2;
			else if (level == 3)
				currentLevelData = GameConfigurations.levelDataArcade3;
			else if (level == 4)
				currentLevelData = GameConfigurations.levelDataArcade4;
			else if (level == 5)
				currentLevelData = GameConfigurations.levelDataArcade5;
			else if (level == 6)
			{
				isBossLevel = true;
				currentLevelData = GameConfigurations.bossMidDataArcade1;
			}
			else if (level == 7)
				currentLevelData = GameConfigurations.levelDataArcade7;
			else if (level == 8)
				currentLevelData = GameConfigurations.levelDataArcade8;
			else if (level == 9)
				currentLevelData = GameConfigurations.levelDataArcade9;
			else if (level == 10)
			{
				isBossLevel = true;
				currentLevelData = GameConfigurations.bossMid2DataArcade1;
			}
			else if (level == 11)
				currentLevelData = GameConfigurations.levelDataArcadeS1;
			else if (level == 12)
				currentLevelData = GameConfigurations.levelDataArcadeS2;
			else if (level == 13)
				currentLevelData = GameConfigurations.levelDataArcadeS3;
			else if (level == 14)
			{
				isBossLevel = true;
				currentLevelData = GameConfigurations.bossDataArcade1;
			}
			else if (level == 15)
				currentLevelData = GameConfigurations.levelDataArcade11;
			else if (level == 16)
				currentLevelData = GameConfigurations.levelDataArcade12;
			else if (level == 17)
				currentLevelData = GameConfigurations.levelDataArcade13;
			else if (level == 18)
				currentLevelData = GameConfigurations.levelDataArcade14;
			else if (level == 19)
				currentLevelData = GameConfigurations.levelDataArcade15;
			else if (level == 20)
			{
				isBossLevel = true;
				currentLevelData = GameConfigurations.bossMidDataArcade2;
			}
			else if (level == 21)
				currentLevelData = GameConfigurations.levelDataArcade17;
			else if (level == 22)
				currentLevelData = GameConfigurations.levelDataArcade18;
			else if (level == 23)
				currentLevelData = GameConfigurations.levelDataArcade19;
			else if (level == 24)
			{
				isBossLevel = true;
				currentLevelData = GameConfigurations.bossMid2DataArcade2;
			}
			else if (level == 25)
				currentLevelData = GameConfigurations.levelDataArcadeS4;
			else if (level == 26)
				currentLevelData = GameConfigurations.levelDataArcadeS5;
			else if (level == 27)
				currentLevelData = GameConfigurations.levelDataArcadeS6;
			else if (level == 28)
			{
				isBossLevel = true;
				currentLevelData = GameConfigurations.bossDataArcade2;
			}
			else if (level == 29)
				currentLevelData = GameConfigurations.levelDataArcade21;
			else if (level == 30)
				currentLevelData = GameConfigurations.levelDataArcade22;
			else if (level == 31)
				currentLevelData = GameConfigurations.levelDataArcade23;
			else if (level == 32)
				currentLevelData = GameConfigurations.levelDataArcade24;
			else if (level == 33)
				currentLevelData = GameConfigurations.levelDataArcade25;
			else if (level == 34)
			{
				isBossLevel = true;
				currentLevelData = GameConfigurations.bossMidDataArcade3;
			}
			else if (level == 35)
				currentLevelData = GameConfigurations.levelDataArcade27;
			else if (level == 36)
				currentLevelData = GameConfigurations.levelDataArcade28;
			else if (level == 37)
				currentLevelData = GameConfigurations.levelDataArcade29;
			else if (level == 38)
			{
				isBossLevel = true;
				currentLevelData = GameConfigurations.bossMid2DataArcade3;
			}
			else if (level == 39)
				currentLevelData = GameConfigurations.levelDataArcadeS7;
			else if (level == 40)
				currentLevelData = GameConfigurations.levelDataArcadeS8;
			else if (level == 41)
				currentLevelData = GameConfigurations.levelDataArcadeS9;
			else if (level == 42)
			{
				isBossLevel = true;
				currentLevelData = GameConfigurations.bossDataArcade3;
			}
			else if (level == 43)
				currentLevelData = GameConfigurations.levelDataArcade31;
			else if (level == 44)
				currentLevelData = GameConfigurations.levelDataArcade32;
			else if (level == 45)
				currentLevelData = GameConfigurations.levelDataArcade33;
			else if (level == 46)
				currentLevelData = GameConfigurations.levelDataArcade34;
			else if (level == 47)
				currentLevelData = GameConfigurations.levelDataArcade35;
			else if (level == 48)
			{
				isBossLevel = true;
				currentLevelData = GameConfigurations.bossMidDataArcade4;
			}
			else if (level == 49)
				currentLevelData = GameConfigurations.levelDataArcade37;
			else if (level == 50)
				currentLevelData = GameConfigurations.levelDataArcade38;
			else if (level == 51)
				currentLevelData = GameConfigurations.levelDataArcade39;
			else if (level == 52)
			{
				isBossLevel = true;
				currentLevelData = GameConfigurations.bossMid2DataArcade4;
			}
			else if (level == 53)
				currentLevelData = GameConfigurations.levelDataArcadeS10;
			else if (level == 54)
				currentLevelData = GameConfigurations.levelDataArcadeS11;
			else if (level == 55)
				currentLevelData = GameConfigurations.levelDataArcadeS12;
			else if (level == 56)
			{
				isBossLevel = true;
				currentLevelData = GameConfigurations.bossDataArcade4;
			}
		}
		//infinity mode
		else if (InGameHandler.gameMode == InGameHandler.INFINITY_MODE)
		{
			// The counter cycles from 1 to 6. ChooseInfinityRandomBlockLevel uses 5 for the chosen
			// block's fixed level and 6 for its boss level.
			InGameHandler.infinityLevelCounter++;
			if (InGameHandler.infinityLevelCounter > 6)
				InGameHandler.infinityLevelCounter = 1;
			
			InGameHandler.state = InGameHandler.NEED_UPDATE_LV_UP;
			
			// Level bands set how likely each of the five infinity blocks is, shifting toward
			// later blocks as level rises, and each row of shares adds up to 1. Example for levels
			// 7 to 12, with shares 0.1, 0.8, 0.1: a draw of 0.05 picks block 1, 0.5 picks block 2
			// and 0.95 picks block 3.
			if (level >= 1 && level <= 6)
			{
				InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_1ST_BLOCK] = 0.8f;
				InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_2ND_BLOCK] = 0.2f;
				InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_3RD_BLOCK] = 0;
				InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_4TH_BLOCK] = 0;
				InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_5TH_BLOCK] = 0;
				
				ChooseInfinityRandomBlockLevel ();
			}
			else if (level >= 7 && level <= 12)
			{
				InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_1ST_BLOCK] = 0.1f;
				InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_2ND_BLOCK] = 0.8f;
				InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_3RD_BLOCK] = 0.1f;
				InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_4TH_BLOCK] = 0;
				InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_5TH_BLOCK] = 0;
				
				ChooseInfinityRandomBlockLevel ();
			}
			else if (level >= 13 && level <= 18)
			{
				InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_1ST_BLOCK] = 0;
				InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_2ND_BLOCK] = 0.1f;
				InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_3RD_BLOCK] = 0.8f;
				InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_4TH_BLOCK] = 0.1f;
				InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_5TH_BLOCK] = 0;
				
				ChooseInfinityRandomBlockLevel ();
			}
			else if (level >= 19 && level <= 24)
			{
				InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_1ST_BLOCK] = 0;
				InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_2ND_BLOCK] = 0;
				InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_3RD_BLOCK] = 0.2f;
				InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_4TH_BLOCK] = 0.7f;
				InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_5TH_BLOCK] = 0.1f;
				
				ChooseInfinityRandomBlockLevel ();
			}
			else if (level >= 25 && level <= 30)
			{
				InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_1ST_BLOCK] = 0;
				InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_2ND_BLOCK] = 0;
				InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_3RD_BLOCK] = 0.1f;
				InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_4TH_BLOCK] = 0.4f;
				InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_5TH_BLOCK] = 0.5f;
				
				ChooseInfinityRandomBlockLevel ();
			}
			else if (level >= 31)
			{
				InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_1ST_BLOCK] = 0;
				InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_2ND_BLOCK] = 0;
				InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_3RD_BLOCK] = 0.1f;
				InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_4TH_BLOCK] = 0.3f;
				InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_5TH_BLOCK] = 0.6f;
				
				ChooseInfinityRandomBlockLevel ();
			}
		}
		//panic mode
		else if (InGameHandler.gameMode == InGameHandler.PANIC_MODE)
		{
			// Panic levels 1 to 15 are fixed. After that, each level is drawn at random, and
			// isBossLevel is never set in panic mode.
			if (level == 1)
				currentLevelData = GameConfigurations.levelDataPanic1;
			else if (level == 2)
				currentLevelData = GameConfigurations.levelDataPanic2;
			else if (level == 3)
				currentLevelData = GameConfigurations.levelDataPanic3;
			else if (level == 4)
				currentLevelData = GameConfigurations.levelDataPanic4;
			else if (level == 5)
				currentLevelData = GameConfigurations.levelDataPanic5;
			else if (level == 6)
				currentLevelData = GameConfigurations.levelDataPanic6;
			else if (level == 7)
				currentLevelData = GameConfigurations.levelDataPanic7;
			else if (level == 8)
				currentLevelData = GameConfigurations.levelDataPanic8;
			else if (level == 9)
				currentLevelData = GameConfigurations.levelDataPanic9;
			else if (level == 10)
				currentLevelData = GameConfigurations.levelDataPanic10;
			else if (level == 11)
				currentLevelData = GameConfigurations.levelDataPanic11;
			else if (level == 12)
				currentLevelData = GameConfigurations.levelDataPanic12;
			else if (level == 13)
				currentLevelData = GameConfigurations.levelDataPanic13;
			else if (level == 14)
				currentLevelData = GameConfigurations.levelDataPanic14;
			else if (level == 15)
				currentLevelData = GameConfigurations.levelDataPanic15;
			else
			{
				int rngBlock;
				int rngLevel;
				// Random.Range with int arguments excludes the upper bound, so both values run
				// from 0 to 99 and the final "<= 100" branches catch everything left. Block odds:
				// 0–10 is 11 percent for panic 1–5, 11–35 is 25 percent for 6–10, 36–80 is 45
				// percent for 11–15, and 81–99 is 19 percent for 16–20.
				rngBlock = UnityEngine.Random.Range(0, 100);
				rngLevel = UnityEngine.Random.Range(0, 100);
				if (rngBlock <= 10)
				{
					// Within the first block the odds rise toward panic 5: 6, 10, 20, 30 and 34
					// percent. The other blocks use steps of 20, giving 21, 20, 20, 20 and 19
					// percent.
					if (rngLevel <= 5)
						currentLevelData = GameConfigurations.levelDataPanic1;
					else if (rngLevel <= 15)
						currentLevelData = GameConfigurations.levelDataPanic2;
					else if (rngLevel <= 35)
						currentLevelData = GameConfigurations.levelDataPanic3;
					else if (rngLevel <= 65)
						currentLevelData = GameConfigurations.levelDataPanic4;
					else if (rngLevel <= 100)
						currentLevelData = GameConfigurations.levelDataPanic5;
				}
				else if (rngBlock <= 35)
				{
					if (rngLevel <= 20)
						currentLevelData = GameConfigurations.levelDataPanic6;
					else if (rngLevel <= 40)
						currentLevelData = GameConfigurations.levelDataPanic7;
					else if (rngLevel <= 60)
						currentLevelData = GameConfigurations.levelDataPanic8;
					else if (rngLevel <= 80)
						currentLevelData = GameConfigurations.levelDataPanic9;
					else if (rngLevel <= 100)
						currentLevelData = GameConfigurations.levelDataPanic10;
				}
				else if (rngBlock <= 80)
				{
					if (rngLevel <= 20)
						currentLevelData = GameConfigurations.levelDataPanic11;
					else if (rngLevel <= 40)
						currentLevelData = GameConfigurations.levelDataPanic12;
					else if (rngLevel <= 60)
						currentLevelData = GameConfigurations.levelDataPanic13;
					else if (rngLevel <= 80)
						currentLevelData = GameConfigurations.levelDataPanic14;
					else if (rngLevel <= 100)
						currentLevelData = GameConfigurations.levelDataPanic15;
				}
				else if (rngBlock <= 100)
				{
					if (rngLevel <= 20)
						currentLevelData = GameConfigurations.levelDataPanic16;
					else if (rngLevel <= 40)
						currentLevelData = GameConfigurations.levelDataPanic17;
					else if (rngLevel <= 60)
						currentLevelData = GameConfigurations.levelDataPanic18;
					else if (rngLevel <= 80)
						currentLevelData = GameConfigurations.levelDataPanic19;
					else if (rngLevel <= 100)
						currentLevelData = GameConfigurations.levelDataPanic20;
				}
			}
		}
		
		//update probabilities
		
		//ST		
		pGenST1 = currentLevelData[GameConfigurations.PGEN_ST_1];
		// Copied at every level-up so the Generate methods use the current level's numbers; each
		// value stays in effect until the next level-up.
		pGenST2 = currentLevelData[GameConfigurations.PGEN_ST_2];
		pGenST7 = currentLevelData[GameConfigurations.PGEN_ST_7];
		pGenST8 = currentLevelData[GameConfigurations.PGEN_ST_8];
		pGenST9 = currentLevelData[GameConfigurations.PGEN_ST_9];

		pGenGRandomLinearST = currentLevelData[GameConfigurations.PGEN_G_RANDOM_LINEAR_ST];
		pGenGRandomTowardsST = currentLevelData[GameConfigurations.PGEN_G_RANDOM_TOWARDS_ST];
		pGenGRowST = currentLevelData[GameConfigurations.PGEN_G_ROW_ST];
		pGenGColumnST = currentLevelData[GameConfigurations.PGEN_G_COLUMN_ST];
		pGenGSurroundST = currentLevelData[GameConfigurations.PGEN_G_SURROUND_ST];
		
		pDiffST = currentLevelData[GameConfigurations.PDIFF_ST];
		
		maxInRandomLinearST = (int)currentLevelData[GameConfigurations.MAX_IN_RANDOM_LINEAR_ST];
		maxInRandomTowardsST = (int)currentLevelData[GameConfigurations.MAX_IN_RANDOM_TOWARDS_ST];
		maxInRowST = (int)currentLevelData[GameConfigurations.MAX_IN_ROW_ST];
		maxInColumnST = (int)currentLevelData[GameConfigurations.MAX_IN_COLUMN_ST];
		maxInSurroundST = (int)currentLevelData[GameConfigurations.MAX_IN_SURROUND_ST];
		
		//SP
		pGenSP1 = currentLevelData[GameConfigurations.PGEN_SP_1];
		pGenSP2 = currentLevelData[GameConfigurations.PGEN_SP_2];
		pGenSP3 = currentLevelData[GameConfigurations.PGEN_SP_3];
		
		//DIM
		pGenDIM1 = currentLevelData[GameConfigurations.PGEN_DIM_1];
		pGenDIM2 = currentLevelData[GameConfigurations.PGEN_DIM_2];
		pGenDIM3Int = currentLevelData[GameConfigurations.PGEN_DIM_3_INT];
		pGenDIM3Ext = currentLevelData[GameConfigurations.PGEN_DIM_3_EXT];
		
		pGenGRowDIM = currentLevelData[GameConfigurations.PGEN_G_ROW_DIM];
		pGenGColumnDIM = currentLevelData[GameConfigurations.PGEN_G_COLUMN_DIM];
		pGenGRandomZigZagDIM = currentLevelData[GameConfigurations.PGEN_G_RANDOM_ZIGZAG_DIM];
		pGenGSpiralIntDIM = currentLevelData[GameConfigurations.PGEN_G_SPIRAL_INT_DIM];
		pGenGSpiralExtDIM = currentLevelData[GameConfigurations.PGEN_G_SPIRAL_EXT_DIM];
		
		pDiffDIM = currentLevelData[GameConfigurations.PDIFF_DIM];
		
		maxInRowDIM = (int)currentLevelData[GameConfigurations.MAX_IN_ROW_DIM];
		maxInColumnDIM = (int)currentLevelData[GameConfigurations.MAX_IN_COLUMN_DIM];
		maxInRandomZigZagDIM = (int)currentLevelData[GameConfigurations.MAX_IN_RANDOM_ZIGZAG_DIM];
		maxInSpiralIntDIM = (int)currentLevelData[GameConfigurations.MAX_IN_SPIRAL_INT_DIM];
		maxInSpiralExtDIM = (int)currentLevelData[GameConfigurations.MAX_IN_SPIRAL_EXT_DIM];
		
		//TMP
		if (InGameHandler.gameMode != InGameHandler.PANIC_MODE)
		{
			// TMP weights are left untouched in panic mode, where the TMP branch of Update never
			// runs.
			pGenGCircleTMP = currentLevelData[GameConfigurations.PGEN_G_CIRCLE_TMP];
			pGenGQuadTMP = currentLevelData[GameConfigurations.PGEN_G_QUAD_TMP];
			pGenGVTMP = currentLevelData[GameConfigurations.PGEN_G_V_TMP];
			pGenGXTMP = currentLevelData[GameConfigurations.PGEN_G_X_TMP];
			pGenGDiamondTMP = currentLevelData[GameConfigurations.PGEN_G_DIAMOND_TMP];
			pGenGZTMP = currentLevelData[GameConfigurations.PGEN_G_Z_TMP];
			pGenGHori3TMP = currentLevelData[GameConfigurations.PGEN_G_HORI3_TMP];
			pGenGVert3TMP = currentLevelData[GameConfigurations.PGEN_G_VERT3_TMP];
			pGenGCTMP = currentLevelData[GameConfigurations.PGEN_G_C_TMP];
			pGenGLTMP = currentLevelData[GameConfigurations.PGEN_G_L_TMP];
		}
		
		//SNK
		if (InGameHandler.gameMode == InGameHandler.INFINITY_MODE && isBossLevel)
		{
			// Snake weights are copied only on infinity boss levels; on other infinity levels the
			// previous values, initially 0, remain. In arcade, a boss level instead reads bossType
			// from the BOSS_TYPE slot.
			pGenSNK1 = currentLevelData[GameConfigurations.PGEN_SNK_1];
			pGenSNK2 = currentLevelData[GameConfigurations.PGEN_SNK_2];
			pGenSNK3 = currentLevelData[GameConfigurations.PGEN_SNK_3];
		}
		
		//BOSS TYPE
		else if (InGameHandler.gameMode == InGameHandler.ARCADE_MODE && isBossLevel)
			bossType = (int)currentLevelData[GameConfigurations.BOSS_TYPE];
	}

	/// <summary>
	/// Clears everything under enemiesTransform, then instantiates and initialises the prefab
	/// matching bossType. The four mid-boss types share mid1ManagerPrefab and differ only in their
	/// InitManager numbers and colour. The four second mid-boss types each use their own prefab,
	/// with the same numbers and only the colour changing. A bossType matching none of the
	/// constants only clears the field.
	/// </summary>
	private void AllocateArcadeBoss()
	{
		ClearGenerator ();
		
		if (bossType == GameConfigurations.BOSS_QUEEN_MEDUSA)
		{
			Transform boss = (Transform)Instantiate(queenMedusaPrefab,queenMedusaPrefab.position, queenMedusaPrefab.rotation);
			boss.parent = enemiesTransform;
			QueenMedusaHandler script = (QueenMedusaHandler)boss.GetComponent (typeof(QueenMedusaHandler));
			script.InitBoss (playerTransform);
		}
		else if (bossType == GameConfigurations.BOSS_DEMON_FOX)
		{
			Transform boss = (Transform)Instantiate(demonFoxPrefab,demonFoxPrefab.position, demonFoxPrefab.rotation);
			boss.parent = enemiesTransform;
			DemonFoxManager script = (DemonFoxManager)boss.GetComponent (typeof(DemonFoxManager));
			script.InitBoss (playerTransform);
		}
		else if (bossType == GameConfigurations.BOSS_COSMIC_HUNTER)
		{
			Transform boss = (Transform)Instantiate(cosmicHunterPrefab,cosmicHunterPrefab.position, cosmicHunterPrefab.rotation);
			boss.parent = enemiesTransform;
			CosmicHunterHandler script = (CosmicHunterHandler)boss.GetComponent (typeof(CosmicHunterHandler));
			script.InitBoss (playerTransform);
		}
		else if (bossType == GameConfigurations.BOSS_GALAXY_DEVOURER)
		{
			Transform boss = (Transform)Instantiate(galaxyDevourerPrefab,galaxyDevourerPrefab.position, galaxyDevourerPrefab.rotation);
			boss.parent = enemiesTransform;
			GalaxyDevourerHandler script = (GalaxyDevourerHandler)boss.GetComponent (typeof(GalaxyDevourerHandler));
			// Galaxy Devourer is the one boss given playerRotTransform rather than
			// playerTransform.
			script.InitBoss (playerRotTransform);
		}
		else if (bossType == GameConfigurations.MIDBOSS_TYPE_1)
		{
			Transform boss = (Transform)Instantiate(mid1ManagerPrefab,mid1ManagerPrefab.position, mid1ManagerPrefab.rotation);
			boss.parent = enemiesTransform;
			Mid1Manager script = (Mid1Manager)boss.GetComponent (typeof(Mid1Manager));
			script.InitManager (playerTransform, 3, 5.0f, 2.0f, 10.0f, Color.green);
		}
		else if (bossType == GameConfigurations.MIDBOSS_TYPE_2)
		{
			Transform boss = (Transform)Instantiate(mid1ManagerPrefab,mid1ManagerPrefab.position, mid1ManagerPrefab.rotation);
			boss.parent = enemiesTransform;
			Mid1Manager script = (Mid1Manager)boss.GetComponent (typeof(Mid1Manager));
			script.InitManager (playerTransform, 5, 5.5f, 1.75f, 11.0f, Color.yellow);
		}
		else if (bossType == GameConfigurations.MIDBOSS_TYPE_3)
		{
			Transform boss = (Transform)Instantiate(mid1ManagerPrefab,mid1ManagerPrefab.position, mid1ManagerPrefab.rotation);
			boss.parent = enemiesTransform;
			Mid1Manager script = (Mid1Manager)boss.GetComponent (typeof(Mid1Manager));
			script.InitManager (playerTransform, 7, 6.0f, 1.5f, 12.0f, Color.red);
		}
		else if (bossType == GameConfigurations.MIDBOSS_TYPE_4)
		{
			Transform boss = (Transform)Instantiate(mid1ManagerPrefab,mid1ManagerPrefab.position, mid1ManagerPrefab.rotation);
			boss.parent = enemiesTransform;
			Mid1Manager script = (Mid1Manager)boss.GetComponent (typeof(Mid1Manager));
			script.InitManager (playerTransform, 9, 6.5f, 1.50f, 12.0f, Color.magenta);
		}
		else if (bossType == GameConfigurations.MIDBOSS2_TYPE_1)
		{
			Transform boss = (Transform)Instantiate(mid2Manager01Prefab,mid2Manager01Prefab.position, mid2Manager01Prefab.rotation);
			boss.parent = enemiesTransform;
			// The Mid2Manager component is fetched with GetComponentInChildren, which finds it
			// either on the instantiated root or on any of its children.
			Mid2Manager script = (Mid2Manager)boss.GetComponentInChildren (typeof(Mid2Manager));
			script.InitManager (playerTransform, 3, 5.0f, 2.0f, 10.0f, Color.green);
		}
		else if (bossType == GameConfigurations.MIDBOSS2_TYPE_2)
		{
			Transform boss = (Transform)Instantiate(mid2Manager02Prefab,mid2Manager02Prefab.position, mid2Manager02Prefab.rotation);
			boss.parent = enemiesTransform;
			Mid2Manager script = (Mid2Manager)boss.GetComponentInChildren (typeof(Mid2Manager));
			script.InitManager (playerTransform, 3, 5.0f, 2.0f, 10.0f, Color.yellow);
		}
		else if (bossType == GameConfigurations.MIDBOSS2_TYPE_3)
		{
			Transform boss = (Transform)Instantiate(mid2Manager03Prefab,mid2Manager03Prefab.position, mid2Manager03Prefab.rotation);
			boss.parent = enemiesTransform;
			Mid2Manager script = (Mid2Manager)boss.GetComponentInChildren (typeof(Mid2Manager));
			script.InitManager (playerTransform, 3, 5.0f, 2.0f, 10.0f, Color.red);
		}
		else if (bossType == GameConfigurations.MIDBOSS2_TYPE_4)
		{
			Transform boss = (Transform)Instantiate(mid2Manager04Prefab,mid2Manager04Prefab.position, mid2Manager04Prefab.rotation);
			boss.parent = enemiesTransform;
			Mid2Manager script = (Mid2Manager)boss.GetComponentInChildren (typeof(Mid2Manager));
			script.InitManager (playerTransform, 3, 5.0f, 2.0f, 10.0f, Color.magenta);
		}
	}

	//Infinity: pick a random block level
	private bool ChooseInfinityRandomBlockLevel()
	{
		// Picks infinity level data. One draw chooses a block by the cumulative shares, and
		// infinityLevelCounter then selects within it: 5 gives the block's fixed level, 6 its boss
		// level, and 1 to 4 one of four levels chosen uniformly. Block n uses levelDataInfinity
		// 6n-5 to 6n; for example, block 3 uses 13 to 18. Returns false when the draw falls in no
		// block, leaving currentLevelData unchanged, and GeneratorLevelUp ignores the result.
		bool success = true;
		
		float pTot = UnityEngine.Random.value;
		// Random.value can return 0, which would fail every pTot > 0 test; raising it to 0.01 lets
		// that draw fall in the first nonempty range instead of none.
		if (pTot == 0)
			pTot = 0.01f;
		// The int overload excludes 4, so the choice is 0 to 3, each equally likely.
		int rngLVChoice = UnityEngine.Random.Range(0, 4); //0 1 2 3
		float acc = InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_1ST_BLOCK];
		float acc2 = acc + InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_2ND_BLOCK];
		float acc3 = acc2 + InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_3RD_BLOCK];
		float acc4 = acc3 + InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_4TH_BLOCK];
		float acc5 = acc4 + InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_5TH_BLOCK];

		//block 1
		if (InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_1ST_BLOCK] != 0 && pTot > 0 && pTot <= acc)
		{
			if (InGameHandler.infinityLevelCounter == 5)
				currentLevelData = GameConfigurations.levelDataInfinity5;
			else if (InGameHandler.infinityLevelCounter == 6)
			{
				// Counter 6 marks a boss level: isBossLevel stops Update's level timer, bossHP
				// starts at 100, and bossPhase goes live. Because isBossLevel is now true,
				// GeneratorLevelUp then copies the snake weights.
				currentLevelData = GameConfigurations.levelDataInfinity6;
				isBossLevel = true;
				bossHP = 100;
				bossPhase = BossCommon.INFINITY_BOSS_LIVE;
			}
			else
			{
				if (rngLVChoice == 0)
					currentLevelData = GameConfigurations.levelDataInfinity1;
				else if (rngLVChoice == 1)
					currentLevelData = GameConfigurations.levelDataInfinity2;
				else if (rngLVChoice == 2)
					currentLevelData = GameConfigurations.levelDataInfinity3;
				else if (rngLVChoice == 3)
					currentLevelData = GameConfigurations.levelDataInfinity4;
			}
		}
		//block 2
		else if (InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_2ND_BLOCK] != 0 && pTot > acc && pTot <= acc2)
		{
			if (InGameHandler.infinityLevelCounter == 5)
				currentLevelData = GameConfigurations.levelDataInfinity11;
			else if (InGameHandler.infinityLevelCounter == 6)
			{
				currentLevelData = GameConfigurations.levelDataInfinity12;
				isBossLevel = true;
				bossHP = 100;
				bossPhase = BossCommon.INFINITY_BOSS_LIVE;
			}
			else
			{
				if (rngLVChoice == 0)
					currentLevelData = GameConfigurations.levelDataInfinity7;
				else if (rngLVChoice == 1)
					currentLevelData = GameConfigurations.levelDataInfinity8;
				else if (rngLVChoice == 2)
					currentLevelData = GameConfigurations.levelDataInfinity9;
				else if (rngLVChoice == 3)
					currentLevelData = GameConfigurations.levelDataInfinity10;
			}
		}
		//block 3
		else if (InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_3RD_BLOCK] != 0 && pTot > acc2 && pTot <= acc3)
		{
			if (InGameHandler.infinityLevelCounter == 5)
				currentLevelData = GameConfigurations.levelDataInfinity17;
			else if (InGameHandler.infinityLevelCounter == 6)
			{
				currentLevelData = GameConfigurations.levelDataInfinity18;
				isBossLevel = true;
				bossHP = 100;
				bossPhase = BossCommon.INFINITY_BOSS_LIVE;
			}
			else
			{
				if (rngLVChoice == 0)
					currentLevelData = GameConfigurations.levelDataInfinity13;
				else if (rngLVChoice == 1)
					currentLevelData = GameConfigurations.levelDataInfinity14;
				else if (rngLVChoice == 2)
					currentLevelData = GameConfigurations.levelDataInfinity15;
				else if (rngLVChoice == 3)
					currentLevelData = GameConfigurations.levelDataInfinity16;
			}
		}
		//block 4
		else if (InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_4TH_BLOCK] != 0 && pTot > acc3 && pTot <= acc4)
		{
			if (InGameHandler.infinityLevelCounter == 5)
				currentLevelData = GameConfigurations.levelDataInfinity23;
			else if (InGameHandler.infinityLevelCounter == 6)
			{
				currentLevelData = GameConfigurations.levelDataInfinity24;
				isBossLevel = true;
				bossHP = 100;
				bossPhase = BossCommon.INFINITY_BOSS_LIVE;
			}
			else
			{
				if (rngLVChoice == 0)
					currentLevelData = GameConfigurations.levelDataInfinity19;
				else if (rngLVChoice == 1)
					currentLevelData = GameConfigurations.levelDataInfinity20;
				else if (rngLVChoice == 2)
					currentLevelData = GameConfigurations.levelDataInfinity21;
				else if (rngLVChoice == 3)
					currentLevelData = GameConfigurations.levelDataInfinity22;
			}
		}
		//block 5
		else if (InGameHandler.infinityLevelsShare[InGameHandler.INFINITY_5TH_BLOCK] != 0 && pTot > acc4 && pTot <= acc5)
		{
			if (InGameHandler.infinityLevelCounter == 5)
				currentLevelData = GameConfigurations.levelDataInfinity29;
			else if (InGameHandler.infinityLevelCounter == 6)
			{
				currentLevelData = GameConfigurations.levelDataInfinity30;
				isBossLevel = true;
				bossHP = 100;
				bossPhase = BossCommon.INFINITY_BOSS_LIVE;
			}
			else
			{
				if (rngLVChoice == 0)
					currentLevelData = GameConfigurations.levelDataInfinity25;
				else if (rngLVChoice == 1)
					currentLevelData = GameConfigurations.levelDataInfinity26;
				else if (rngLVChoice == 2)
					currentLevelData = GameConfigurations.levelDataInfinity27;
				else if (rngLVChoice == 3)
					currentLevelData = GameConfigurations.levelDataInfinity28;
			}
		}
		else
			success = false;
		
		return success;
	}

	//enemy counter
	private int GetChildrenTotalCount()
	{
		// Counts every Transform below enemiesTransform at any depth, excluding enemiesTransform
		// itself; the array from GetComponentsInChildren includes the root, hence the minus one.
		// For example, one child holding three children of its own gives 4. Inactive objects are
		// not counted.
		int count;
		if (enemiesTransform.childCount == 0)
			count = 0;
		else
		{
			Component[] children = enemiesTransform.GetComponentsInChildren(typeof(Transform));
			int temp = children.Length - 1;
			count = temp;
		}
		
		return count;
	}

	public virtual void Main () {}
}
