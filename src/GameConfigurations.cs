/*
 * Holds shared game tuning data as static members of a MonoBehaviour partial class. The float
 * arrays cover 44 arcade levels, bossData, bossMidData and bossMid2Data sets numbered 1 to 4, 30
 * infinity levels and 20 panic levels. Because every member is static, all instances and all other
 * code read and write one copy, and values outlive any single GameObject. None of the arrays is
 * filled here, so other code must assign them before they are read. The integers run 0 to 87, with
 * two name sets sharing 51 to 80, and then 100 to 111 for the boss names.
 */
using UnityEngine;

[System.Serializable]
public partial class GameConfigurations : MonoBehaviour
{
	/// <summary>
	/// None of the arrays has an initializer, so each stays null until code assigns it; indexing
	/// one before that throws a NullReferenceException. NonSerialized keeps them out of Unity's
	/// serialization, so nothing can be set from a scene, prefab or the Inspector, and the values
	/// come only from code.
	/// </summary>
	[System.NonSerialized]
	public static float[] levelDataArcade1;
	[System.NonSerialized]
	public static float[] levelDataArcade2;
	[System.NonSerialized]
	public static float[] levelDataArcade3;
	[System.NonSerialized]
	public static float[] levelDataArcade4;
	[System.NonSerialized]
	public static float[] levelDataArcade5;
    /// <summary>
    /// The arcade numbering has no 6: each run of ten goes 1 to 5, then 7 to 9. Across all four
    /// runs the numbers 6, 10, 16, 20, 26, 30, 36 and 40 have no array, so code that builds a level
    /// number from a counter must skip them.
    /// </summary>
    [System.NonSerialized]
    public static float[] levelDataArcade7;
    [System.NonSerialized]
    public static float[] levelDataArcade8;
    [System.NonSerialized]
    public static float[] levelDataArcade9;
    /// <summary>
    /// Each numbered arcade run is followed by three S arrays. S1 to S3 follow 1 to 9, S4 to S6
    /// follow 11 to 19, S7 to S9 follow 21 to 29, and S10 to S12 follow 31 to 39. That gives eleven
    /// arrays per run and 44 in all.
    /// </summary>
    [System.NonSerialized]
    public static float[] levelDataArcadeS1;
    [System.NonSerialized]
    public static float[] levelDataArcadeS2;
    [System.NonSerialized]
    public static float[] levelDataArcadeS3;
    [System.NonSerialized]
	public static float[] levelDataArcade11;
    [System.NonSerialized]
    public static float[] levelDataArcade12;
    [System.NonSerialized]
    public static float[] levelDataArcade13;
    [System.NonSerialized]
    public static float[] levelDataArcade14;
    [System.NonSerialized]
    public static float[] levelDataArcade15;
    [System.NonSerialized]
    public static float[] levelDataArcade17;
    [System.NonSerialized]
    public static float[] levelDataArcade18;
    [System.NonSerialized]
    public static float[] levelDataArcade19;
    [System.NonSerialized]
    public static float[] levelDataArcadeS4;
    [System.NonSerialized]
    public static float[] levelDataArcadeS5;
    [System.NonSerialized]
    public static float[] levelDataArcadeS6;
    [System.NonSerialized]
	public static float[] levelDataArcade21;
    [System.NonSerialized]
    public static float[] levelDataArcade22;
    [System.NonSerialized]
    public static float[] levelDataArcade23;
    [System.NonSerialized]
    public static float[] levelDataArcade24;
    [System.NonSerialized]
    public static float[] levelDataArcade25;
    [System.NonSerialized]
    public static float[] levelDataArcade27;
    [System.NonSerialized]
    public static float[] levelDataArcade28;
    [System.NonSerialized]
    public static float[] levelDataArcade29;
    [System.NonSerialized]
    public static float[] levelDataArcadeS7;
    [System.NonSerialized]
    public static float[] levelDataArcadeS8;
    [System.NonSerialized]
    public static float[] levelDataArcadeS9;
    [System.NonSerialized]
	public static float[] levelDataArcade31;
    [System.NonSerialized]
    public static float[] levelDataArcade32;
    [System.NonSerialized]
    public static float[] levelDataArcade33;
    [System.NonSerialized]
    public static float[] levelDataArcade34;
    [System.NonSerialized]
    public static float[] levelDataArcade35;
    [System.NonSerialized]
    public static float[] levelDataArcade37;
    [System.NonSerialized]
    public static float[] levelDataArcade38;
    [System.NonSerialized]
    public static float[] levelDataArcade39;
    [System.NonSerialized]
    public static float[] levelDataArcadeS10;
    [System.NonSerialized]
    public static float[] levelDataArcadeS11;
    [System.NonSerialized]
    public static float[] levelDataArcadeS12;
    /// <summary>
    /// The boss arrays come in three parallel sets of four: bossDataArcade, bossMidDataArcade and
    /// bossMid2DataArcade. Their numbers 1 to 4 line up with the four BOSS_ names (100 to 103),
    /// MIDBOSS_TYPE_1 to 4 (104 to 107) and MIDBOSS2_TYPE_1 to 4 (108 to 111) further down.
    /// </summary>
    [System.NonSerialized]
	public static float[] bossDataArcade1;
    [System.NonSerialized]
    public static float[] bossDataArcade2;
    [System.NonSerialized]
    public static float[] bossDataArcade3;
    [System.NonSerialized]
    public static float[] bossDataArcade4;
    /// <summary>
    /// This set, like the other two boss sets, starts null and has no count or length given here.
    /// Any code that picks one by number has to stay within 1 to 4.
    /// </summary>
    [System.NonSerialized]
    public static float[] bossMidDataArcade1;
    [System.NonSerialized]
    public static float[] bossMidDataArcade2;
    [System.NonSerialized]
    public static float[] bossMidDataArcade3;
    [System.NonSerialized]
    public static float[] bossMidDataArcade4;
    [System.NonSerialized]
    public static float[] bossMid2DataArcade1;
    [System.NonSerialized]
    public static float[] bossMid2DataArcade2;
    [System.NonSerialized]
    public static float[] bossMid2DataArcade3;
    [System.NonSerialized]
    public static float[] bossMid2DataArcade4;
    /// <summary>
    /// Infinity arrays are numbered 1 to 30 with no gaps, unlike the arcade arrays. A level number
    /// n maps straight to levelDataInfinity n.
    /// </summary>
    [System.NonSerialized]
    public static float[] levelDataInfinity1;
    [System.NonSerialized]
    public static float[] levelDataInfinity2;
    [System.NonSerialized]
    public static float[] levelDataInfinity3;
    [System.NonSerialized]
    public static float[] levelDataInfinity4;
    [System.NonSerialized]
    public static float[] levelDataInfinity5;
    [System.NonSerialized]
    public static float[] levelDataInfinity6;
    [System.NonSerialized]
    public static float[] levelDataInfinity7;
    [System.NonSerialized]
    public static float[] levelDataInfinity8;
    [System.NonSerialized]
    public static float[] levelDataInfinity9;
    [System.NonSerialized]
    public static float[] levelDataInfinity10;
    [System.NonSerialized]
    public static float[] levelDataInfinity11;
    [System.NonSerialized]
    public static float[] levelDataInfinity12;
    [System.NonSerialized]
    public static float[] levelDataInfinity13;
    [System.NonSerialized]
    public static float[] levelDataInfinity14;
    [System.NonSerialized]
    public static float[] levelDataInfinity15;
    [System.NonSerialized]
    public static float[] levelDataInfinity16;
    [System.NonSerialized]
    public static float[] levelDataInfinity17;
    [System.NonSerialized]
    public static float[] levelDataInfinity18;
    [System.NonSerialized]
    public static float[] levelDataInfinity19;
    [System.NonSerialized]
    public static float[] levelDataInfinity20;
    [System.NonSerialized]
    public static float[] levelDataInfinity21;
    [System.NonSerialized]
    public static float[] levelDataInfinity22;
    [System.NonSerialized]
    public static float[] levelDataInfinity23;
    [System.NonSerialized]
    public static float[] levelDataInfinity24;
    [System.NonSerialized]
    public static float[] levelDataInfinity25;
    [System.NonSerialized]
    public static float[] levelDataInfinity26;
    [System.NonSerialized]
    public static float[] levelDataInfinity27;
    [System.NonSerialized]
    public static float[] levelDataInfinity28;
    [System.NonSerialized]
    public static float[] levelDataInfinity29;
    [System.NonSerialized]
    public static float[] levelDataInfinity30;
    /// <summary>
    /// Panic arrays are numbered 1 to 20 with no gaps.
    /// </summary>
    [System.NonSerialized]
    public static float[] levelDataPanic1;
    [System.NonSerialized]
    public static float[] levelDataPanic2;
    [System.NonSerialized]
    public static float[] levelDataPanic3;
    [System.NonSerialized]
    public static float[] levelDataPanic4;
    [System.NonSerialized]
    public static float[] levelDataPanic5;
    [System.NonSerialized]
    public static float[] levelDataPanic6;
    [System.NonSerialized]
    public static float[] levelDataPanic7;
    [System.NonSerialized]
    public static float[] levelDataPanic8;
    [System.NonSerialized]
    public static float[] levelDataPanic9;
    [System.NonSerialized]
    public static float[] levelDataPanic10;
    [System.NonSerialized]
    public static float[] levelDataPanic11;
    [System.NonSerialized]
    public static float[] levelDataPanic12;
    [System.NonSerialized]
    public static float[] levelDataPanic13;
    [System.NonSerialized]
    public static float[] levelDataPanic14;
    [System.NonSerialized]
    public static float[] levelDataPanic15;
    [System.NonSerialized]
    public static float[] levelDataPanic16;
    [System.NonSerialized]
    public static float[] levelDataPanic17;
    [System.NonSerialized]
    public static float[] levelDataPanic18;
    [System.NonSerialized]
    public static float[] levelDataPanic19;
    [System.NonSerialized]
    public static float[] levelDataPanic20;

    /// <summary>
    /// LEVEL_TTL has no initializer, so it takes the int default of 0. That makes it the first
    /// value of a sequence that then runs 1, 2, 3 and so on with one step per field. Like every int
    /// here it is a mutable static rather than a const, so it cannot appear in a switch case label,
    /// and any reassignment is seen by all readers.
    /// </summary>
    [System.NonSerialized]
	public static int LEVEL_TTL;
	/// <summary>
	/// The six TTL values take 1 to 6, and the PGEN values begin straight after at 7. Inserting a
	/// field in the middle without renumbering the rest would leave two names with the same value.
	/// </summary>
	[System.NonSerialized]
	public static int ST_TTL = 1;
	[System.NonSerialized]
	public static int ST_FM_TTL = 2;
	[System.NonSerialized]
	public static int SP_TTL = 3;
	[System.NonSerialized]
	public static int DIM_TTL = 4;
	[System.NonSerialized]
	public static int DIM_FM_TTL = 5;
	[System.NonSerialized]
	public static int TMP_FM_TTL = 6;
	/// <summary>
	/// The PGEN_ST, PGEN_SP and PGEN_DIM values run 7 to 18. The ST set skips 3 to 6 in its names
	/// (1, 2, 7, 8, 9), yet the values stay consecutive (7, 8, 9, 10, 11), so a name suffix is not
	/// its value.
	/// </summary>
	[System.NonSerialized]
	public static int PGEN_ST_1 = 7;
	[System.NonSerialized]
	public static int PGEN_ST_2 = 8;
	[System.NonSerialized]
	public static int PGEN_ST_7 = 9;
	[System.NonSerialized]
	public static int PGEN_ST_8 = 10;
	[System.NonSerialized]
	public static int PGEN_ST_9 = 11;
	[System.NonSerialized]
	public static int PGEN_SP_1 = 12;
	[System.NonSerialized]
	public static int PGEN_SP_2 = 13;
	[System.NonSerialized]
	public static int PGEN_SP_3 = 14;
	[System.NonSerialized]
	public static int PGEN_DIM_1 = 15;
	[System.NonSerialized]
	public static int PGEN_DIM_2 = 16;
	[System.NonSerialized]
	public static int PGEN_DIM_3_INT = 17;
	[System.NonSerialized]
	public static int PGEN_DIM_3_EXT = 18;
	/// <summary>
	/// The PGEN_G names run 19 to 38: five ST variants (19 to 23), five DIM variants (24 to 28) and
	/// ten TMP variants (29 to 38).
	/// </summary>
	[System.NonSerialized]
	public static int PGEN_G_RANDOM_LINEAR_ST = 19;
	[System.NonSerialized]
	public static int PGEN_G_RANDOM_TOWARDS_ST = 20;
	[System.NonSerialized]
	public static int PGEN_G_ROW_ST = 21;
	[System.NonSerialized]
	public static int PGEN_G_COLUMN_ST = 22;
	[System.NonSerialized]
	public static int PGEN_G_SURROUND_ST = 23;
	[System.NonSerialized]
	public static int PGEN_G_ROW_DIM = 24;
	[System.NonSerialized]
	public static int PGEN_G_COLUMN_DIM = 25;
	[System.NonSerialized]
	public static int PGEN_G_RANDOM_ZIGZAG_DIM = 26;
	[System.NonSerialized]
	public static int PGEN_G_SPIRAL_INT_DIM = 27;
	[System.NonSerialized]
	public static int PGEN_G_SPIRAL_EXT_DIM = 28;
    [System.NonSerialized]
    public static int PGEN_G_CIRCLE_TMP = 29;
    [System.NonSerialized]
    public static int PGEN_G_QUAD_TMP = 30;
    [System.NonSerialized]
    public static int PGEN_G_V_TMP = 31;
    [System.NonSerialized]
    public static int PGEN_G_X_TMP = 32;
    [System.NonSerialized]
    public static int PGEN_G_DIAMOND_TMP = 33;
    [System.NonSerialized]
    public static int PGEN_G_Z_TMP = 34;
    [System.NonSerialized]
    public static int PGEN_G_HORI3_TMP = 35;
    [System.NonSerialized]
    public static int PGEN_G_VERT3_TMP = 36;
    [System.NonSerialized]
    public static int PGEN_G_C_TMP = 37;
    [System.NonSerialized]
    public static int PGEN_G_L_TMP = 38;
    /// <summary>
    /// PDIFF_ST and PDIFF_DIM take 39 and 40.
    /// </summary>
    [System.NonSerialized]
	public static int PDIFF_ST = 39;
	[System.NonSerialized]
	public static int PDIFF_DIM = 40;
	/// <summary>
	/// The ten MAX_IN values (41 to 50) follow the order of the first ten PGEN_G names (19 to 28),
	/// so each sits exactly 22 above its match. For example, PGEN_G_ROW_ST is 21 and MAX_IN_ROW_ST
	/// is 43. The TMP shapes have no MAX_IN value.
	/// </summary>
	[System.NonSerialized]
	public static int MAX_IN_RANDOM_LINEAR_ST = 41;
	[System.NonSerialized]
	public static int MAX_IN_RANDOM_TOWARDS_ST = 42;
	[System.NonSerialized]
	public static int MAX_IN_ROW_ST = 43;
	[System.NonSerialized]
	public static int MAX_IN_COLUMN_ST = 44;
	[System.NonSerialized]
	public static int MAX_IN_SURROUND_ST = 45;
	[System.NonSerialized]
	public static int MAX_IN_ROW_DIM = 46;
	[System.NonSerialized]
	public static int MAX_IN_COLUMN_DIM = 47;
	[System.NonSerialized]
	public static int MAX_IN_RANDOM_ZIGZAG_DIM = 48;
	[System.NonSerialized]
	public static int MAX_IN_SPIRAL_INT_DIM = 49;
	[System.NonSerialized]
	public static int MAX_IN_SPIRAL_EXT_DIM = 50;
	/// <summary>
	/// This set has six TTL values (51 to 56), then the six matching PGEN values (57 to 62) in the
	/// same entity order. Each PGEN value is therefore its TTL value plus 6; for example,
	/// ENTITY_DRONE_TTL is 55 and PGEN_ENTITY_DRONE is 61.
	/// </summary>
	[System.NonSerialized]
	public static int ENTITY_FTL_TTL = 51;
	[System.NonSerialized]
	public static int ENTITY_MEGA_TTL = 52;
	[System.NonSerialized]
	public static int ENTITY_SHIELD_TTL = 53;
	[System.NonSerialized]
	public static int ENTITY_BARRIER_TTL = 54;
	[System.NonSerialized]
	public static int ENTITY_DRONE_TTL = 55;
	[System.NonSerialized]
	public static int ENTITY_TURRET_TTL = 56;
	[System.NonSerialized]
	public static int PGEN_ENTITY_FTL = 57;
	[System.NonSerialized]
	public static int PGEN_ENTITY_MEGA = 58;
	[System.NonSerialized]
	public static int PGEN_ENTITY_SHIELD = 59;
	[System.NonSerialized]
	public static int PGEN_ENTITY_BARRIER = 60;
	[System.NonSerialized]
	public static int PGEN_ENTITY_DRONE = 61;
	[System.NonSerialized]
	public static int PGEN_ENTITY_TURRET = 62;
	/// <summary>
	/// The weapon set has seven TTL values (63 to 69) and seven PGEN values (70 to 76) in the same
	/// order, so here the PGEN value is the TTL value plus 7. For example, ENTITY_WPN_LASER_TTL is
	/// 64 and PGEN_ENTITY_WPN_LASER is 71.
	/// </summary>
	[System.NonSerialized]
	public static int ENTITY_WPN_BOMB_TTL = 63;
	[System.NonSerialized]
	public static int ENTITY_WPN_LASER_TTL = 64;
	[System.NonSerialized]
	public static int ENTITY_WPN_GLOBE_TTL = 65;
	[System.NonSerialized]
	public static int ENTITY_WPN_CRYSTAL_TTL = 66;
	[System.NonSerialized]
	public static int ENTITY_WPN_MGUN_TTL = 67;
	[System.NonSerialized]
	public static int ENTITY_WPN_MISSLE_TTL = 68;
	[System.NonSerialized]
	public static int ENTITY_WPN_VIRUS_TTL = 69;
	[System.NonSerialized]
	public static int PGEN_ENTITY_WPN_BOMB = 70;
	[System.NonSerialized]
	public static int PGEN_ENTITY_WPN_LASER = 71;
	[System.NonSerialized]
	public static int PGEN_ENTITY_WPN_GLOBE = 72;
	[System.NonSerialized]
	public static int PGEN_ENTITY_WPN_CRYSTAL = 73;
	[System.NonSerialized]
	public static int PGEN_ENTITY_WPN_MGUN = 74;
	[System.NonSerialized]
	public static int PGEN_ENTITY_WPN_MISSLE = 75;
	[System.NonSerialized]
	public static int PGEN_ENTITY_WPN_VIRUS = 76;
	/// <summary>
	/// SNK_TTL (77) and PGEN_SNK_1 to 3 (78 to 80) close the first numbered set at 80.
	/// </summary>
	[System.NonSerialized]
	public static int SNK_TTL = 77;
	[System.NonSerialized]
	public static int PGEN_SNK_1 = 78;
	[System.NonSerialized]
	public static int PGEN_SNK_2 = 79;
	[System.NonSerialized]
	public static int PGEN_SNK_3 = 80;
	/// <summary>
	/// A second numbered set starts here at 51 and reuses the numbers 51 to 80 already taken above.
	/// For example, 52 is both ENTITY_MEGA_TTL and ENTITY_FTL_TTL_1, and 80 is both PGEN_SNK_3 and
	/// ENTITY_DRONE_TTL_3. A number alone therefore does not tell which name it stands for; code
	/// reading it must already know which set applies.
	/// </summary>
	[System.NonSerialized]
	public static int BOSS_TYPE = 51;
	/// <summary>
	/// Each suffixed group repeats one twelve-value pattern: six entity TTL values, then the six
	/// matching PGEN values, so PGEN is again TTL plus 6. Group 1 covers 52 to 63, group 2 starts
	/// 12 later at 64, and group 3 starts at 76.
	/// </summary>
	[System.NonSerialized]
	public static int ENTITY_FTL_TTL_1 = 52;
	[System.NonSerialized]
	public static int ENTITY_MEGA_TTL_1 = 53;
	[System.NonSerialized]
	public static int ENTITY_SHIELD_TTL_1 = 54;
	[System.NonSerialized]
	public static int ENTITY_BARRIER_TTL_1 = 55;
	[System.NonSerialized]
	public static int ENTITY_DRONE_TTL_1 = 56;
	[System.NonSerialized]
	public static int ENTITY_TURRET_TTL_1 = 57;
	[System.NonSerialized]
	public static int PGEN_ENTITY_FTL_1 = 58;
	[System.NonSerialized]
	public static int PGEN_ENTITY_MEGA_1 = 59;
	[System.NonSerialized]
	public static int PGEN_ENTITY_SHIELD_1 = 60;
	[System.NonSerialized]
	public static int PGEN_ENTITY_BARRIER_1 = 61;
	[System.NonSerialized]
	public static int PGEN_ENTITY_DRONE_1 = 62;
	[System.NonSerialized]
	public static int PGEN_ENTITY_TURRET_1 = 63;
	/// <summary>
	/// Group 2 covers 64 to 75. For example, ENTITY_SHIELD_TTL_2 is 66 and PGEN_ENTITY_SHIELD_2 is
	/// 72.
	/// </summary>
	[System.NonSerialized]
	public static int ENTITY_FTL_TTL_2 = 64;
	[System.NonSerialized]
	public static int ENTITY_MEGA_TTL_2 = 65;
	[System.NonSerialized]
	public static int ENTITY_SHIELD_TTL_2 = 66;
	[System.NonSerialized]
	public static int ENTITY_BARRIER_TTL_2 = 67;
	[System.NonSerialized]
	public static int ENTITY_DRONE_TTL_2 = 68;
	[System.NonSerialized]
	public static int ENTITY_TURRET_TTL_2 = 69;
	[System.NonSerialized]
	public static int PGEN_ENTITY_FTL_2 = 70;
	[System.NonSerialized]
	public static int PGEN_ENTITY_MEGA_2 = 71;
	[System.NonSerialized]
	public static int PGEN_ENTITY_SHIELD_2 = 72;
	[System.NonSerialized]
	public static int PGEN_ENTITY_BARRIER_2 = 73;
	[System.NonSerialized]
	public static int PGEN_ENTITY_DRONE_2 = 74;
	[System.NonSerialized]
	public static int PGEN_ENTITY_TURRET_2 = 75;
	/// <summary>
	/// Group 3 covers 76 to 87, so PGEN_ENTITY_TURRET_3 at 87 is the highest value in either
	/// numbered set.
	/// </summary>
	[System.NonSerialized]
	public static int ENTITY_FTL_TTL_3 = 76;
	[System.NonSerialized]
	public static int ENTITY_MEGA_TTL_3 = 77;
	[System.NonSerialized]
	public static int ENTITY_SHIELD_TTL_3 = 78;
	[System.NonSerialized]
	public static int ENTITY_BARRIER_TTL_3 = 79;
	[System.NonSerialized]
	public static int ENTITY_DRONE_TTL_3 = 80;
	[System.NonSerialized]
	public static int ENTITY_TURRET_TTL_3 = 81;
	[System.NonSerialized]
	public static int PGEN_ENTITY_FTL_3 = 82;
	[System.NonSerialized]
	public static int PGEN_ENTITY_MEGA_3 = 83;
	[System.NonSerialized]
	public static int PGEN_ENTITY_SHIELD_3 = 84;
	[System.NonSerialized]
	public static int PGEN_ENTITY_BARRIER_3 = 85;
	[System.NonSerialized]
	public static int PGEN_ENTITY_DRONE_3 = 86;
	[System.NonSerialized]
	public static int PGEN_ENTITY_TURRET_3 = 87;
	/// <summary>
	/// The boss names start at 100, above 87, so none of them equals a value from the numbered sets
	/// above. Their order (100 to 103) follows bossDataArcade1 to 4.
	/// </summary>
	[System.NonSerialized]
	public static int BOSS_QUEEN_MEDUSA = 100;
	[System.NonSerialized]
	public static int BOSS_DEMON_FOX = 101;
	[System.NonSerialized]
	public static int BOSS_COSMIC_HUNTER = 102;
	[System.NonSerialized]
	public static int BOSS_GALAXY_DEVOURER = 103;
	/// <summary>
	/// The MIDBOSS_TYPE values 104 to 107 continue the run straight after the four main boss
	/// values. Each one is 4 above the BOSS_ value in the same position; for example,
	/// MIDBOSS_TYPE_1 is 104 against 100.
	/// </summary>
	[System.NonSerialized]
	public static int MIDBOSS_TYPE_1 = 104;
	[System.NonSerialized]
	public static int MIDBOSS_TYPE_2 = 105;
	[System.NonSerialized]
	public static int MIDBOSS_TYPE_3 = 106;
	[System.NonSerialized]
	public static int MIDBOSS_TYPE_4 = 107;
    /// <summary>
    /// The MIDBOSS2_TYPE values 108 to 111 continue the same run. Each one is 4 above the matching
    /// MIDBOSS_TYPE value and 8 above the matching BOSS_ value.
    /// </summary>
    [System.NonSerialized]
    public static int MIDBOSS2_TYPE_1 = 108;
    [System.NonSerialized]
    public static int MIDBOSS2_TYPE_2 = 109;
    [System.NonSerialized]
    public static int MIDBOSS2_TYPE_3 = 110;
    [System.NonSerialized]
    public static int MIDBOSS2_TYPE_4 = 111;
}
