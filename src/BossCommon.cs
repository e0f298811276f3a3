/*
 * Shared integer codes for boss state, sub-state and animation direction, plus a startup duration.
 * The live, dead and born values are compared against state; the damaged and explode values are
 * compared against subState.
 */
using UnityEngine;

[System.Serializable]
public class BossCommon : MonoBehaviour
{
	public static int BORN = 0;
	public static int LIVE_PHASE_1 = 1;
	public static int DAMAGED_PHASE_1 = 0;

	public static int LIVE_PHASE_2 = 2;
	public static int DAMAGED_PHASE_2 = 1;

	public static int LIVE_PHASE_3 = 3;
	public static int DAMAGED_PHASE_3 = 2;
		
	public static int MID_BOSS_LIVE = 4;
	public static int INFINITY_BOSS_LIVE = 5;
	public static int DEAD = 6;
	public static int EXPLODE = 3;	
	
	public static int ANIM_START = 0;
	public static int ANIM_STOP = 1;
	
	public static int NONE = -1;
	
	public static float STARTUP_TTL = 3.0f;

}
