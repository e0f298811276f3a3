/*
 * Spawns a group of Mid1Handler units on the 3×3 grid and tracks their pooled HP in the static
 * totalHP, which each unit decrements when hit. When totalHP reaches zero, the manager drives
 * every surviving unit through ClearMid each frame. Once all of them are destroyed, it ends the
 * boss phase in EnemyGenerator and destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class Mid1Manager : MonoBehaviour
{
	[System.NonSerialized]
	public static int LIVE;
	[System.NonSerialized]
	public static int DEAD = 1;

	private int state;
	[System.NonSerialized]
	public static int totalHP;

	private Vector3[] positions;
	private Mid1Handler[] mid1Handlers;

	private Transform mid1ManagerTransform;
	private Transform mid1ParentTo;

	public Transform mid1Prefab;

	public virtual void InitManager(Transform plt, int numEnemies, float spd, float atkttl, float shootSpd, Color color)
	{
		state = LIVE;
		// The pool is five HP per unit, matching Mid1Handler.BOSS_HP, for the supported counts of
		// 3, 5, 7 and 9.
		if (numEnemies == 3)
		{
			totalHP = 15;
		}
		if (numEnemies == 5)
		{
			totalHP = 25;
		}
		if (numEnemies == 7)
		{
			totalHP = 35;
		}
		if (numEnemies == 9)
		{
			totalHP = 45;
		}
		mid1Handlers = new Mid1Handler[numEnemies];
		// Index order sets the layouts. Three units take the middle row. Five add UP_MID and
		// DOWN_MID, which makes a cross. Seven take the middle and top rows plus DOWN_MID. Nine
		// fill the grid.
		positions = new Vector3[9];
		positions[0] = Mid1Handler.MID_MID;
		positions[1] = Mid1Handler.MID_LEFT;
		positions[2] = Mid1Handler.MID_RIGHT;
		positions[3] = Mid1Handler.UP_LEFT;
		positions[4] = Mid1Handler.UP_MID;
		positions[5] = Mid1Handler.UP_RIGHT;
		positions[6] = Mid1Handler.DOWN_LEFT;
		positions[7] = Mid1Handler.DOWN_MID;
		positions[8] = Mid1Handler.DOWN_RIGHT;
		mid1ManagerTransform = (Transform)GetComponent(typeof(Transform));
		mid1ParentTo = mid1ManagerTransform.parent;
		int j = 0;
		for (int i = 0; i < numEnemies; i++)
		{
			if (numEnemies == 3 || numEnemies == 9)
			{
				j = i;
			}
			else{
				if (numEnemies == 5)
				{
					if (i == 3)
					{
						j = 4;
					}
					else{
						if (i == 4)
						{
							j = 7;
						}
						else{
							j = i;
						}
					}
				}
				else{
					if (numEnemies == 7)
					{
						if (i == 6)
						{
							j = 7;
						}
						else{
							j = i;
						}
					}
				}
			}
			Transform tr = (Transform)Instantiate(mid1Prefab, positions[j], mid1Prefab.rotation);
			tr.parent = (Transform)mid1ParentTo;
			Mid1Handler mm = (Mid1Handler)tr.GetComponent(typeof(Mid1Handler));
			mm.InitBoss(plt, spd, atkttl, shootSpd, color);
			mid1Handlers[i] = mm;
		}
		EnemyGenerator.bossPhase = BossCommon.MID_BOSS_LIVE;
	}

	public virtual void Update()
	{
		if (LoopHandler.gameInPause)
		{
			return;
		}
		if (state == LIVE)
		{
			if (totalHP == 0)
			{
				state = DEAD;
			}
		}
		else
		{
			if (state == DEAD)
			{
				ClearBoss();
			}
		}
	}

	public virtual void ClearBoss()
	{
		if (state != DEAD)
		{
			state = DEAD;
		}
		Mid1Handler mm = null;
		bool killManager = true;
		foreach (Mid1Handler loopVar_mm in mid1Handlers)
		{
			mm = loopVar_mm;
			if ((mm != null))
			{
				mm.ClearMid();
				killManager = false;
			}
		}
		if (killManager)
		{
			EnemyGenerator.isBossLevel = false;
			EnemyGenerator.bossPhase = BossCommon.DEAD;
			Destroy(gameObject);
			if (LoopHandler.gameSoundsFXOn == 1)
			{
				AudioManager.PlaySoundFX(AudioManager.BOSS_ROAR);
			}
		}
	}

	public virtual void Main(){}
	
}
