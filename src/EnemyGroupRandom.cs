/*
 * Spawns a group of enemies at random points in the play area, either all at once in InitGroup or
 * one per timeInterval from Update. It destroys its own GameObject once every planned enemy has
 * spawned and currentLiveGenEnemies has dropped to zero. InitGroup must run first: it stores the
 * player and prefab, resets the counters and picks the spawn routine from groupType. Each enemy is
 * parented under this object and handed a reference to it through SetGroupCounterRef, while this
 * class only resets and reads the live count. ClearGroup stops further spawning so the group can
 * end.
 */
using UnityEngine;

[System.Serializable]
public class EnemyGroupRandom : MonoBehaviour {
	public int groupType;
	/// <summary>
	/// Total number of enemies the group spawns; reaching it with eCurrentCount ends spawning.
	/// </summary>
	public int eMaxCount;
	public int eCurrentCount;
	public bool needDiffGen; // Diff. in time
	public float timerDiff;
	public float timeInterval;
	public int currentLiveGenEnemies;
	
	// Private
	private Vector3 position;
	private Vector2 positionCircle;
	private Transform playerTransform;
	private Transform groupTransform;
	private Transform enemyPrefab;

	// Constructor ------------------------------------------------------------
	public EnemyGroupRandom ()
	{
	}
	
	// Function InitGroup -----------------------------------------------------
	public void InitGroup(Transform plt, Transform ety, int gty, int mx, bool df)
	{
		playerTransform = plt;
		enemyPrefab = ety;

		groupType = gty;
		eMaxCount = mx;
		eCurrentCount = 0;
		needDiffGen = df;

		timerDiff = 0f;
		currentLiveGenEnemies = 0;
		// Used as the parent of every spawned enemy, so destroying this GameObject also destroys
		// any enemies still under it.
		groupTransform = (Transform) GetComponent(typeof(Transform));

		position = Vector3.zero;
		positionCircle = Vector2.zero;

		if (!needDiffGen)
		{
			// In the all-at-once path the count is set to the maximum up front, so Update never
			// spawns here and only waits for the live count to reach zero.
			eCurrentCount = eMaxCount;
			for (var i = 0; i < eMaxCount; i++)
			{
				if (groupType == EnemyGenerator.EG_RANDOM_ST_LINEAR)
				{
					GenerateEnemyST1();
				}
				else if (groupType == EnemyGenerator.EG_RANDOM_ST_TOWARDS)
				{
					GenerateEnemyST2();
				}
				else if (groupType == EnemyGenerator.EG_RANDOM_ZIGZAG_DIM)
				{
					GenerateEnemyDIM1();
				}
			}
		}
		else
		{
			// The timed path only chooses the interval here; the first enemy appears in the first
			// Update where timerDiff reaches it. For any other groupType, timeInterval keeps its
			// earlier value and later ticks count up without spawning.
			if (groupType == EnemyGenerator.EG_RANDOM_ST_LINEAR || groupType == EnemyGenerator.EG_RANDOM_ST_TOWARDS)
			{
				timeInterval = 0.1f;
			}
			else if (groupType == EnemyGenerator.EG_RANDOM_ZIGZAG_DIM)
			{
				timeInterval = 0.3f;
			}
		}
	}

	// Function Update --------------------------------------------------------
	public void Update()
	{
		if (LoopHandler.gameInPause) return;

		if (needDiffGen)
		{
			if (eCurrentCount < eMaxCount)
			{
				timerDiff += Time.deltaTime;
				if (timerDiff >= timeInterval)
				{
					eCurrentCount++;
					// Subtracting instead of zeroing keeps the overshoot, yet at most one enemy
					// spawns per frame: with an interval of 0.1 and a 0.25 s frame, one spawns and
					// 0.15 remains, so the next frame spawns again.
					timerDiff -= timeInterval;
					if (groupType == EnemyGenerator.EG_RANDOM_ST_LINEAR)
					{
						GenerateEnemyST1();
					}
					else if (groupType == EnemyGenerator.EG_RANDOM_ST_TOWARDS)
					{
						GenerateEnemyST2();
					}
					else if (groupType == EnemyGenerator.EG_RANDOM_ZIGZAG_DIM)
					{
						GenerateEnemyDIM1();
					}
				}
			}
		}
		
		// Both conditions are required because any enemy still parented here would be destroyed
		// along with the group.
		if (currentLiveGenEnemies <= 0 && eCurrentCount == eMaxCount) Destroy(gameObject);
	}

	// Function ClearGroup ----------------------------------------------------
	public void ClearGroup()
	{
		// Destroys at once if nothing is left; otherwise forcing the count to the maximum stops
		// timed spawns, and Update destroys the group once the live count reaches zero.
		if (currentLiveGenEnemies <= 0 && eCurrentCount == eMaxCount) Destroy(gameObject);
		eCurrentCount = eMaxCount;
	}
	
	// Private Functions
	// Function GenerateEnemyST1 ----------------------------------------------
	private void GenerateEnemyST1()
	{
		var posAux = 2f;
		// Keeps a 2-unit margin inside the play limits on each axis; for example, an X_LIMIT of 10
		// gives x in [-8, 8].
		position.x = Random.Range(-(InGameHandler.X_LIMIT - posAux), (InGameHandler.X_LIMIT - posAux));
		position.y = Random.Range(-(InGameHandler.Y_LIMIT - posAux), (InGameHandler.Y_LIMIT - posAux));
		// Depth is taken from the prefab, so every enemy shares its z.
		position.z = enemyPrefab.position.z;
		
		var enemyTransform = (Transform) Instantiate(enemyPrefab, position, enemyPrefab.rotation);
		enemyTransform.parent = groupTransform;
		var enemyHandler = (EnemyStandard) enemyTransform.GetComponent(typeof(EnemyStandard));

		enemyHandler.InitEnemy(playerTransform, EnemyStandard.ST_1, EnemyStandard.MOVE_LINEAR, true);
		enemyHandler.SetGroupCounterRef(EnemyGenerator.EG_RANDOM_ST_LINEAR, this);
	}

	// Function GenerateEnemyST2 ----------------------------------------------
	private void GenerateEnemyST2()
	{
		var posAux = 2f;
		position.x = Random.Range(-(InGameHandler.X_LIMIT - posAux), (InGameHandler.X_LIMIT - posAux));
		position.y = Random.Range(-(InGameHandler.Y_LIMIT - posAux), (InGameHandler.Y_LIMIT - posAux));
		position.z = enemyPrefab.position.z;
		
		var enemyTransform = (Transform) Instantiate(enemyPrefab, position, enemyPrefab.rotation);
		enemyTransform.parent = groupTransform;
		var enemyHandler = (EnemyStandard) enemyTransform.GetComponent(typeof(EnemyStandard));

		enemyHandler.InitEnemy(playerTransform, EnemyStandard.ST_2, EnemyStandard.MOVE_TOWARDS, true);
		enemyHandler.SetGroupCounterRef(EnemyGenerator.EG_RANDOM_ST_TOWARDS, this);
	}

	// Function GenerateEnemyDIM1 ---------------------------------------------
	private void GenerateEnemyDIM1()
	{
		positionCircle = Random.insideUnitCircle;
		// Scales the unit disc by Y_LIMIT - 3 on both axes, so these enemies land inside a circle
		// around the origin rather than the full rectangle; for example, a Y_LIMIT of 10 gives
		// radius 7.
		positionCircle.x = positionCircle.x * (InGameHandler.Y_LIMIT - 3);
		positionCircle.y = positionCircle.y * (InGameHandler.Y_LIMIT - 3);
		position.x = positionCircle.x;
		position.y = positionCircle.y;
		position.z = enemyPrefab.position.z;
		
		var enemyTransform = (Transform) Instantiate(enemyPrefab, position, enemyPrefab.rotation);
		enemyTransform.parent = groupTransform;
		var enemyHandler = (EnemyDimensional) enemyTransform.GetComponent(typeof(EnemyDimensional));

		enemyHandler.InitEnemy(playerTransform, EnemyDimensional.DIM_1, EnemyDimensional.MOVE_ZIG_ZAG, 0, true);
		enemyHandler.SetGroupCounterRef(EnemyGenerator.EG_RANDOM_ZIGZAG_DIM, this);
	}
}
