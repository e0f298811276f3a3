public partial class GameConfigurations
{
	/// <summary>
	/// Fills every level table. LoopHandler.Awake calls it once, through the class, before any game
	/// starts. Each table is its own array, so no two tables share storage.
	/// Level tables hold slots LEVEL_TTL to PGEN_SNK_3 (81 values). Boss and mid-boss tables hold
	/// slots LEVEL_TTL to PGEN_ENTITY_TURRET_3 (88 values): the enemy generator still reads the
	/// level slots up to MAX_IN_SPIRAL_EXT_DIM from them, and the entity generator reads the three
	/// pickup blocks by boss phase.
	/// </summary>
	public static void ConfigureLevelsData()
	{
		// Arcade levels, in the order EnemyGenerator.GeneratorLevelUp walks them (1 to 56).
		levelDataArcade1 = ArcadeLevel();
		levelDataArcade2 = ArcadeLevel();
		levelDataArcade3 = ArcadeLevel();
		levelDataArcade4 = ArcadeLevel();
		levelDataArcade5 = ArcadeLevel();
		levelDataArcade7 = ArcadeLevel();
		levelDataArcade8 = ArcadeLevel();
		levelDataArcade9 = ArcadeLevel();
		levelDataArcadeS1 = ArcadeLevel();
		levelDataArcadeS2 = ArcadeLevel();
		levelDataArcadeS3 = ArcadeLevel();
		levelDataArcade11 = ArcadeLevel();
		levelDataArcade12 = ArcadeLevel();
		levelDataArcade13 = ArcadeLevel();
		levelDataArcade14 = ArcadeLevel();
		levelDataArcade15 = ArcadeLevel();
		levelDataArcade17 = ArcadeLevel();
		levelDataArcade18 = ArcadeLevel();
		levelDataArcade19 = ArcadeLevel();
		levelDataArcadeS4 = ArcadeLevel();
		levelDataArcadeS5 = ArcadeLevel();
		levelDataArcadeS6 = ArcadeLevel();
		levelDataArcade21 = ArcadeLevel();
		levelDataArcade22 = ArcadeLevel();
		levelDataArcade23 = ArcadeLevel();
		levelDataArcade24 = ArcadeLevel();
		levelDataArcade25 = ArcadeLevel();
		levelDataArcade27 = ArcadeLevel();
		levelDataArcade28 = ArcadeLevel();
		levelDataArcade29 = ArcadeLevel();
		levelDataArcadeS7 = ArcadeLevel();
		levelDataArcadeS8 = ArcadeLevel();
		levelDataArcadeS9 = ArcadeLevel();
		levelDataArcade31 = ArcadeLevel();
		levelDataArcade32 = ArcadeLevel();
		levelDataArcade33 = ArcadeLevel();
		levelDataArcade34 = ArcadeLevel();
		levelDataArcade35 = ArcadeLevel();
		levelDataArcade37 = ArcadeLevel();
		levelDataArcade38 = ArcadeLevel();
		levelDataArcade39 = ArcadeLevel();
		levelDataArcadeS10 = ArcadeLevel();
		levelDataArcadeS11 = ArcadeLevel();
		levelDataArcadeS12 = ArcadeLevel();

		// Each boss kind must match the prefab that EnemyGenerator.LoadInGameAssets loads for the
		// block: main bosses at levels 14, 28, 42, 56; Mid1Manager at 6, 20, 34, 48; the Mid2
		// prefabs (green, yellow, red, purple) at 10, 24, 38, 52.
		bossDataArcade1 = BossLevel(BOSS_QUEEN_MEDUSA);
		bossDataArcade2 = BossLevel(BOSS_DEMON_FOX);
		bossDataArcade3 = BossLevel(BOSS_COSMIC_HUNTER);
		bossDataArcade4 = BossLevel(BOSS_GALAXY_DEVOURER);
		bossMidDataArcade1 = BossLevel(MIDBOSS_TYPE_1);
		bossMidDataArcade2 = BossLevel(MIDBOSS_TYPE_2);
		bossMidDataArcade3 = BossLevel(MIDBOSS_TYPE_3);
		bossMidDataArcade4 = BossLevel(MIDBOSS_TYPE_4);
		bossMid2DataArcade1 = BossLevel(MIDBOSS2_TYPE_1);
		bossMid2DataArcade2 = BossLevel(MIDBOSS2_TYPE_2);
		bossMid2DataArcade3 = BossLevel(MIDBOSS2_TYPE_3);
		bossMid2DataArcade4 = BossLevel(MIDBOSS2_TYPE_4);

		// Endless mode: five blocks of six. In each block the first four are the random levels,
		// the fifth is the fixed level and the sixth is the boss level, whose boss is a stream of
		// snakes (each kill takes 8 from bossHP 100).
		levelDataInfinity1 = InfinityLevel(false);
		levelDataInfinity2 = InfinityLevel(false);
		levelDataInfinity3 = InfinityLevel(false);
		levelDataInfinity4 = InfinityLevel(false);
		levelDataInfinity5 = InfinityLevel(false);
		levelDataInfinity6 = InfinityLevel(true);
		levelDataInfinity7 = InfinityLevel(false);
		levelDataInfinity8 = InfinityLevel(false);
		levelDataInfinity9 = InfinityLevel(false);
		levelDataInfinity10 = InfinityLevel(false);
		levelDataInfinity11 = InfinityLevel(false);
		levelDataInfinity12 = InfinityLevel(true);
		levelDataInfinity13 = InfinityLevel(false);
		levelDataInfinity14 = InfinityLevel(false);
		levelDataInfinity15 = InfinityLevel(false);
		levelDataInfinity16 = InfinityLevel(false);
		levelDataInfinity17 = InfinityLevel(false);
		levelDataInfinity18 = InfinityLevel(true);
		levelDataInfinity19 = InfinityLevel(false);
		levelDataInfinity20 = InfinityLevel(false);
		levelDataInfinity21 = InfinityLevel(false);
		levelDataInfinity22 = InfinityLevel(false);
		levelDataInfinity23 = InfinityLevel(false);
		levelDataInfinity24 = InfinityLevel(true);
		levelDataInfinity25 = InfinityLevel(false);
		levelDataInfinity26 = InfinityLevel(false);
		levelDataInfinity27 = InfinityLevel(false);
		levelDataInfinity28 = InfinityLevel(false);
		levelDataInfinity29 = InfinityLevel(false);
		levelDataInfinity30 = InfinityLevel(true);

		// Panic mode: no temporal groups and no snakes.
		levelDataPanic1 = PanicLevel();
		levelDataPanic2 = PanicLevel();
		levelDataPanic3 = PanicLevel();
		levelDataPanic4 = PanicLevel();
		levelDataPanic5 = PanicLevel();
		levelDataPanic6 = PanicLevel();
		levelDataPanic7 = PanicLevel();
		levelDataPanic8 = PanicLevel();
		levelDataPanic9 = PanicLevel();
		levelDataPanic10 = PanicLevel();
		levelDataPanic11 = PanicLevel();
		levelDataPanic12 = PanicLevel();
		levelDataPanic13 = PanicLevel();
		levelDataPanic14 = PanicLevel();
		levelDataPanic15 = PanicLevel();
		levelDataPanic16 = PanicLevel();
		levelDataPanic17 = PanicLevel();
		levelDataPanic18 = PanicLevel();
		levelDataPanic19 = PanicLevel();
		levelDataPanic20 = PanicLevel();
	}

	/// <summary>
	/// A level table with every kind of enemy and pickup on. Times are in seconds, PGEN values are
	/// chances and PDIFF values are the chance of a timed (one by one) group. Every set of chances
	/// that the generators pick from adds up to exactly 1 (all are sums of powers of two), so a
	/// roll always picks something. A TTL of -1 turns a spawner off.
	/// </summary>
	private static float[] StandardLevel()
	{
		float[] data = new float[PGEN_SNK_3 + 1];

		data[LEVEL_TTL] = 30;

		// Spawn periods. A single ST comes every 1.5 s from the level start; an ST group comes
		// on a frame with no single ST.
		data[ST_TTL] = 1.5f;
		data[ST_FM_TTL] = 8;
		data[SP_TTL] = 6;
		data[DIM_TTL] = 4;
		data[DIM_FM_TTL] = 12;
		data[TMP_FM_TTL] = 15;

		// Single ST kinds.
		data[PGEN_ST_1] = 0.25f;
		data[PGEN_ST_2] = 0.25f;
		data[PGEN_ST_7] = 0.125f;
		data[PGEN_ST_8] = 0.125f;
		data[PGEN_ST_9] = 0.25f;

		// Single SP kinds.
		data[PGEN_SP_1] = 0.5f;
		data[PGEN_SP_2] = 0.25f;
		data[PGEN_SP_3] = 0.25f;

		// Single DIM kinds.
		data[PGEN_DIM_1] = 0.25f;
		data[PGEN_DIM_2] = 0.25f;
		data[PGEN_DIM_3_INT] = 0.25f;
		data[PGEN_DIM_3_EXT] = 0.25f;

		// ST groups.
		data[PGEN_G_RANDOM_LINEAR_ST] = 0.25f;
		data[PGEN_G_RANDOM_TOWARDS_ST] = 0.25f;
		data[PGEN_G_ROW_ST] = 0.125f;
		data[PGEN_G_COLUMN_ST] = 0.125f;
		data[PGEN_G_SURROUND_ST] = 0.25f;

		// DIM groups.
		data[PGEN_G_ROW_DIM] = 0.25f;
		data[PGEN_G_COLUMN_DIM] = 0.25f;
		data[PGEN_G_RANDOM_ZIGZAG_DIM] = 0.25f;
		data[PGEN_G_SPIRAL_INT_DIM] = 0.125f;
		data[PGEN_G_SPIRAL_EXT_DIM] = 0.125f;

		// TMP groups. Only one lives at a time.
		data[PGEN_G_CIRCLE_TMP] = 0.125f;
		data[PGEN_G_QUAD_TMP] = 0.125f;
		data[PGEN_G_V_TMP] = 0.125f;
		data[PGEN_G_X_TMP] = 0.125f;
		data[PGEN_G_DIAMOND_TMP] = 0.125f;
		data[PGEN_G_Z_TMP] = 0.125f;
		data[PGEN_G_HORI3_TMP] = 0.0625f;
		data[PGEN_G_VERT3_TMP] = 0.0625f;
		data[PGEN_G_C_TMP] = 0.0625f;
		data[PGEN_G_L_TMP] = 0.0625f;

		data[PDIFF_ST] = 0.25f;
		data[PDIFF_DIM] = 0.25f;

		// Group sizes: enemies for the random, surround and spiral groups, rows or columns (of 9
		// to 15 enemies each) for the row and column groups. None is 0.
		data[MAX_IN_RANDOM_LINEAR_ST] = 8;
		data[MAX_IN_RANDOM_TOWARDS_ST] = 6;
		data[MAX_IN_ROW_ST] = 1;
		data[MAX_IN_COLUMN_ST] = 1;
		data[MAX_IN_SURROUND_ST] = 8;
		data[MAX_IN_ROW_DIM] = 1;
		data[MAX_IN_COLUMN_DIM] = 1;
		data[MAX_IN_RANDOM_ZIGZAG_DIM] = 6;
		data[MAX_IN_SPIRAL_INT_DIM] = 6;
		data[MAX_IN_SPIRAL_EXT_DIM] = 4;

		// Pickups: a try every TTL seconds, each try spawning with its chance.
		SetPickup(data, ENTITY_FTL_TTL, PGEN_ENTITY_FTL, 10, 0.5f);
		SetPickup(data, ENTITY_MEGA_TTL, PGEN_ENTITY_MEGA, 20, 0.25f);
		SetPickup(data, ENTITY_SHIELD_TTL, PGEN_ENTITY_SHIELD, 15, 0.25f);
		SetPickup(data, ENTITY_BARRIER_TTL, PGEN_ENTITY_BARRIER, 12, 0.5f);
		SetPickup(data, ENTITY_DRONE_TTL, PGEN_ENTITY_DRONE, 20, 0.25f);
		SetPickup(data, ENTITY_TURRET_TTL, PGEN_ENTITY_TURRET, 20, 0.25f);

		// Weapon pickups.
		SetPickup(data, ENTITY_WPN_BOMB_TTL, PGEN_ENTITY_WPN_BOMB, 12, 0.25f);
		SetPickup(data, ENTITY_WPN_LASER_TTL, PGEN_ENTITY_WPN_LASER, 12, 0.25f);
		SetPickup(data, ENTITY_WPN_GLOBE_TTL, PGEN_ENTITY_WPN_GLOBE, 12, 0.25f);
		SetPickup(data, ENTITY_WPN_CRYSTAL_TTL, PGEN_ENTITY_WPN_CRYSTAL, 12, 0.25f);
		SetPickup(data, ENTITY_WPN_MGUN_TTL, PGEN_ENTITY_WPN_MGUN, 12, 0.25f);
		SetPickup(data, ENTITY_WPN_MISSLE_TTL, PGEN_ENTITY_WPN_MISSLE, 12, 0.25f);
		SetPickup(data, ENTITY_WPN_VIRUS_TTL, PGEN_ENTITY_WPN_VIRUS, 12, 0.25f);

		// Snakes. The enemy generator runs them in endless mode only, and reads their chances
		// only on an endless boss level.
		data[SNK_TTL] = 3;
		data[PGEN_SNK_1] = 0.5f;
		data[PGEN_SNK_2] = 0.25f;
		data[PGEN_SNK_3] = 0.25f;

		return data;
	}

	/// <summary>
	/// Arcade: every kind but snakes.
	/// </summary>
	private static float[] ArcadeLevel()
	{
		float[] data = StandardLevel();
		SetSnakesOff(data);
		return data;
	}

	/// <summary>
	/// Endless: every kind. Snakes only on the boss level of a block: the snake chances are read
	/// only there, and the boss dies only from snake kills.
	/// </summary>
	private static float[] InfinityLevel(bool bossLevel)
	{
		float[] data = StandardLevel();
		if (!bossLevel)
			data[SNK_TTL] = -1;
		return data;
	}

	/// <summary>
	/// Panic: no temporal groups (their prefabs are not loaded in this mode) and no snakes.
	/// </summary>
	private static float[] PanicLevel()
	{
		float[] data = StandardLevel();
		data[TMP_FM_TTL] = -1;
		data[PGEN_G_CIRCLE_TMP] = 0;
		data[PGEN_G_QUAD_TMP] = 0;
		data[PGEN_G_V_TMP] = 0;
		data[PGEN_G_X_TMP] = 0;
		data[PGEN_G_DIAMOND_TMP] = 0;
		data[PGEN_G_Z_TMP] = 0;
		data[PGEN_G_HORI3_TMP] = 0;
		data[PGEN_G_VERT3_TMP] = 0;
		data[PGEN_G_C_TMP] = 0;
		data[PGEN_G_L_TMP] = 0;
		SetSnakesOff(data);
		return data;
	}

	/// <summary>
	/// An arcade boss or mid-boss table. Slots up to MAX_IN_SPIRAL_EXT_DIM are the arcade level's,
	/// with every enemy spawner off, so the boss is allocated as soon as six or fewer enemy
	/// transforms are left. LEVEL_TTL is only used once the boss is dead, to end the level at once.
	/// Then BOSS_TYPE and the three pickup blocks: block 1 for boss phase 1 and for a mid-boss,
	/// blocks 2 and 3 for phases 2 and 3. Weapons are off on boss levels whatever the table says.
	/// </summary>
	private static float[] BossLevel(int bossType)
	{
		float[] level = ArcadeLevel();
		float[] data = new float[PGEN_ENTITY_TURRET_3 + 1];
		System.Array.Copy(level, data, MAX_IN_SPIRAL_EXT_DIM + 1);

		data[ST_TTL] = -1;
		data[ST_FM_TTL] = -1;
		data[SP_TTL] = -1;
		data[DIM_TTL] = -1;
		data[DIM_FM_TTL] = -1;
		data[TMP_FM_TTL] = -1;

		data[BOSS_TYPE] = bossType;

		SetPickup(data, ENTITY_FTL_TTL_1, PGEN_ENTITY_FTL_1, 8, 0.5f);
		SetPickup(data, ENTITY_MEGA_TTL_1, PGEN_ENTITY_MEGA_1, 20, 0.25f);
		SetPickup(data, ENTITY_SHIELD_TTL_1, PGEN_ENTITY_SHIELD_1, 12, 0.5f);
		SetPickup(data, ENTITY_BARRIER_TTL_1, PGEN_ENTITY_BARRIER_1, 15, 0.25f);
		SetPickup(data, ENTITY_DRONE_TTL_1, PGEN_ENTITY_DRONE_1, 15, 0.5f);
		SetPickup(data, ENTITY_TURRET_TTL_1, PGEN_ENTITY_TURRET_1, 15, 0.5f);

		SetPickup(data, ENTITY_FTL_TTL_2, PGEN_ENTITY_FTL_2, 8, 0.5f);
		SetPickup(data, ENTITY_MEGA_TTL_2, PGEN_ENTITY_MEGA_2, 20, 0.25f);
		SetPickup(data, ENTITY_SHIELD_TTL_2, PGEN_ENTITY_SHIELD_2, 12, 0.5f);
		SetPickup(data, ENTITY_BARRIER_TTL_2, PGEN_ENTITY_BARRIER_2, 15, 0.25f);
		SetPickup(data, ENTITY_DRONE_TTL_2, PGEN_ENTITY_DRONE_2, 15, 0.5f);
		SetPickup(data, ENTITY_TURRET_TTL_2, PGEN_ENTITY_TURRET_2, 15, 0.5f);

		SetPickup(data, ENTITY_FTL_TTL_3, PGEN_ENTITY_FTL_3, 8, 0.5f);
		SetPickup(data, ENTITY_MEGA_TTL_3, PGEN_ENTITY_MEGA_3, 20, 0.25f);
		SetPickup(data, ENTITY_SHIELD_TTL_3, PGEN_ENTITY_SHIELD_3, 12, 0.5f);
		SetPickup(data, ENTITY_BARRIER_TTL_3, PGEN_ENTITY_BARRIER_3, 15, 0.25f);
		SetPickup(data, ENTITY_DRONE_TTL_3, PGEN_ENTITY_DRONE_3, 15, 0.5f);
		SetPickup(data, ENTITY_TURRET_TTL_3, PGEN_ENTITY_TURRET_3, 15, 0.5f);

		return data;
	}

	private static void SetSnakesOff(float[] data)
	{
		data[SNK_TTL] = -1;
		data[PGEN_SNK_1] = 0;
		data[PGEN_SNK_2] = 0;
		data[PGEN_SNK_3] = 0;
	}

	private static void SetPickup(float[] data, int ttlSlot, int pgenSlot, float ttl, float pgen)
	{
		data[ttlSlot] = ttl;
		data[pgenSlot] = pgen;
	}
}
