/*
 * Releases a timed stream of spiral-moving enemies from one fixed random point, one per
 * timeInterval, until eMaxCount have appeared. InitGroup picks the variant from groupType, which
 * sets the interval, the range for the origin and the movement passed to each enemy. It also picks
 * a random direction of ±1 that every enemy of the group shares. Update does the spawning and
 * destroys the group once all enemies have spawned and the live count is zero, and ClearGroup ends
 * spawning early.
 */
using UnityEngine;

[System.Serializable]
public class EnemyGroupSpiral : MonoBehaviour {
	public int groupType;
	public int eMaxCount;
	public int eCurrentCount;
	public float timerDiff;
	public float timeInterval;
	public int currentLiveGenEnemies;
	
	// Private
	private int dir;
	private Vector3 position;
	private Transform playerTransform;
	private Transform groupTransform;
	private Transform enemyPrefab;
	
	// Constructor ------------------------------------------------------------
	public EnemyGroupSpiral ()
	{
	}
	
	// Function InitGroup -----------------------------------------------------
	public void InitGroup(Transform plt, Transform ety, int gty, int mx)
	{
		playerTransform = plt;
		enemyPrefab = ety;

		groupType = gty;
		eMaxCount = mx;
		eCurrentCount = 0;

		timerDiff = 0f;
		currentLiveGenEnemies = 0;
		groupTransform = (Transform) GetComponent(typeof(Transform));

		// The integer overload of Random.Range excludes its upper bound, so this yields 0 or 1,
		// and 0 is turned into -1.
		dir = Random.Range(0, 2); // [0,1]
		if (dir == 0) dir = -1;
		
		if (groupType == EnemyGenerator.EG_SPIRAL_INT_DIM)
		{
			// The inner spiral spawns every second from an origin kept 7 units inside the x limits
			// and 10 inside the y limits, with z fixed at 40.
			timeInterval = 1;
			position = new Vector3(Random.Range(-(InGameHandler.X_LIMIT - 7), InGameHandler.X_LIMIT - 7),
				Random.Range(-(InGameHandler.Y_LIMIT - 10), InGameHandler.Y_LIMIT - 10),
				40f);			
		}
		else if (groupType == EnemyGenerator.EG_SPIRAL_EXT_DIM)
		{
			// The outer spiral spawns every 2 seconds with 5-unit margins. Any other groupType
			// leaves timeInterval and position unchanged.
			timeInterval = 2;
			position = new Vector3(Random.Range(-(InGameHandler.X_LIMIT - 5), InGameHandler.X_LIMIT - 5),
				Random.Range(-(InGameHandler.Y_LIMIT - 5), InGameHandler.Y_LIMIT - 5),
				40f);
		}
	}
	
	// Function Update --------------------------------------------------------
	public void Update()
	{
		if (LoopHandler.gameInPause) return;
		
		if (eCurrentCount < eMaxCount)
		{
			timerDiff += Time.deltaTime;
			if (timerDiff >= timeInterval)
			{
				eCurrentCount++;
				// Subtracting keeps the leftover time so the rhythm does not drift, but at most
				// one enemy spawns per frame.
				timerDiff -= timeInterval;
				
				if (groupType == EnemyGenerator.EG_SPIRAL_INT_DIM)
				{
					GenerateEnemyDIM3Int();
				}
				else if (groupType == EnemyGenerator.EG_SPIRAL_EXT_DIM)
				{
					GenerateEnemyDIM3Ext();
				}
			}
		}
		
		// With eMaxCount 0 and no live enemies, the group is destroyed on its first unpaused
		// frame.
		if (currentLiveGenEnemies <= 0 && eCurrentCount == eMaxCount) Destroy(gameObject);
	}
	
	// Function ClearGroup ----------------------------------------------------
	public void ClearGroup()
	{
		// If enemies remain, forcing the count to the maximum stops spawning, and Update destroys
		// the group once they are gone.
		if (currentLiveGenEnemies <= 0 && eCurrentCount == eMaxCount) Destroy(gameObject);
		eCurrentCount = eMaxCount;
	}
	
	// Private Functions
	// Function GenerateEnemyDIM3Int -------------------------------------------
	private void GenerateEnemyDIM3Int()
	{
		// The prefab offset is added to the shared origin once per spawn, so every enemy starts
		// from the same point.
		Vector3 spawnPosition = position + enemyPrefab.position;
		
		var enemyTransform = (Transform) Instantiate(enemyPrefab, spawnPosition, enemyPrefab.rotation);
		enemyTransform.parent = groupTransform;
		var enemyHandler = (EnemyDimensional) enemyTransform.GetComponent(typeof(EnemyDimensional));

		enemyHandler.InitEnemy(playerTransform, EnemyDimensional.DIM_3, EnemyDimensional.MOVE_SPIRAL_INT, dir, true);
		enemyHandler.SetGroupCounterRef(EnemyGenerator.EG_SPIRAL_INT_DIM, this);
	}
	
	// Function GenerateEnemyDIM3Ext -------------------------------------------
	private void GenerateEnemyDIM3Ext()
	{
		Vector3 spawnPosition = position + enemyPrefab.position;
		
		var enemyTransform = (Transform) Instantiate(enemyPrefab, spawnPosition, enemyPrefab.rotation);
		enemyTransform.parent = groupTransform;
		var enemyHandler = (EnemyDimensional) enemyTransform.GetComponent(typeof(EnemyDimensional));

		// Differs from the inner variant only in the movement constant and the group type passed
		// on.
		enemyHandler.InitEnemy(playerTransform, EnemyDimensional.DIM_3, EnemyDimensional.MOVE_SPIRAL_EXT, dir, true);
		enemyHandler.SetGroupCounterRef(EnemyGenerator.EG_SPIRAL_EXT_DIM, this);
	}
}
