/*
 * Builds the column formation of one row group. InitGroup picks a random screen side and either
 * spawns every column at once, each further out from the edge, or leaves Update to spawn one enemy
 * per timeInterval at the edge itself. eMaxCount is the size of the current column, eCurrentCount
 * counts the enemies placed in it, and eCountPerRow counts the columns still to spawn. The spawn
 * helpers lower currentPos by stepPos after each enemy. The group destroys itself once no columns
 * remain and the live count is zero, and ClearGroup zeroes the column count to reach that state.
 */
using UnityEngine;

/// <summary>
/// Spawns vertical columns of enemies at one screen edge, alternating 9 and 10 per column and
/// stepping outward by 3 units per column, so that the columns fly in one after another.
/// </summary>
[System.Serializable]
public class EnemyGroupRow : MonoBehaviour {
	[System.NonSerialized]
	public static int ROW_ST4_COUNT = 9;
	
	public int groupType;
	public int eMaxCount;
	public int eCurrentCount;
	public bool needDiffGen; // Diff. in time
	public float timerDiff;
	public float timeInterval;
	public int currentLiveGenEnemies;
	
	// Private
	private int dir;
	/// <summary>
	/// y of the next enemy in the current column; each spawn lowers it by stepPos.
	/// </summary>
	private float currentPos;
	private float stepPos;
	/// <summary>
	/// Despite its name, this counts the columns left to spawn and is taken from the mx argument of
	/// InitGroup.
	/// </summary>
	private int eCountPerRow;
	private Vector3 position;
	private Transform playerTransform;
	private Transform groupTransform;
	private Transform enemyPrefab;
	
	// Constructor ------------------------------------------------------------
	public EnemyGroupRow ()
	{
	}
	
	// Function InitGroup -----------------------------------------------------
	public void InitGroup(Transform plt, Transform ety, int gty, int mx, bool df)
	{
		playerTransform = plt;
		enemyPrefab = ety;

		groupType = gty;
		// The first column always holds ROW_ST4_COUNT enemies, and mx becomes the column count
		// instead.
		eMaxCount = ROW_ST4_COUNT;
		eCountPerRow = mx;
		eCurrentCount = 0;
		needDiffGen = df;
		
		timerDiff = 0f;
		currentLiveGenEnemies = 0;
		groupTransform = (Transform) GetComponent(typeof(Transform));
		
		var dirAux = Random.Range(0, 2); // [0,1]
		// dir is -1 for the negative-x edge and +1 for the positive one; it also signs the outward
		// step between columns.
		if (dirAux == 0) dir = -1; else dir = 1;
		currentPos = 12f;
		stepPos = 3f;
		position = Vector3.zero;

		if (!needDiffGen)
		{
			eCurrentCount = eMaxCount;
			// Columns start 1.5 units inside the chosen edge; for example, x is 8.5 or -8.5 if
			// X_LIMIT is 10.
			var xEnemyPos = (InGameHandler.X_LIMIT - 1.5f) * dir;
			for (var i = 0; i < eCountPerRow; i++)
			{
				for (var j = 0; j < eMaxCount; j++)
				{
					if (groupType == EnemyGenerator.EG_ROW_ST)
					{
						GenerateEnemyST4(xEnemyPos);
					}
					else if (groupType == EnemyGenerator.EG_ROW_DIM)
					{
						GenerateEnemyDIM1(xEnemyPos);
					}
				}
				// Update posX and ySpawnPos
				if ((i+1) % 2 == 0)
				{
					// After column i = 0, 2, … the next column has ROW_ST4_COUNT + 1 enemies
					// starting at 13.5, and after i = 1, 3, … it returns to ROW_ST4_COUNT from 12.
					// Stepping 3 down, 9 enemies span 12 to -12 and 10 span 13.5 to -13.5, both
					// centred on y 0.
					eMaxCount = ROW_ST4_COUNT;
					currentPos = 12f;
					stepPos = 3f;
				}
				else
				{
					eMaxCount = ROW_ST4_COUNT + 1;
					currentPos = 13.5f;
					stepPos = 3f;
				}
				
				// Each later column stands 3 units further out beyond its edge, as EnemyGroupColumn
				// does with its rows.
				if (dir > 0)
				{
					xEnemyPos += stepPos;
				}
				else
				{
					xEnemyPos -= stepPos;
				}
			}
			// Zeroing the column count is what lets Update and ClearGroup destroy the group once
			// its enemies are gone; eCurrentCount plays no part in that check here.
			eCountPerRow = 0;
		}
		else
		{
			if (groupType == EnemyGenerator.EG_ROW_ST)
			{
				timeInterval = 0.3f;
			}
			else if (groupType == EnemyGenerator.EG_ROW_DIM)
			{
				timeInterval = 0.5f;
			}
		}
	}
	
	// Function Update --------------------------------------------------------
	public void Update()
	{
		if (LoopHandler.gameInPause) return;
		
		if (needDiffGen)
		{
			// Timed spawning runs until no columns remain; every enemy in this path uses the same
			// edge x, so successive columns are separated in time rather than in x.
			if (eCountPerRow > 0)
			{
				timerDiff += Time.deltaTime;
				if (timerDiff >= timeInterval)
				{
					eCurrentCount++;
					timerDiff -= timeInterval;
					if (groupType == EnemyGenerator.EG_ROW_ST)
					{
						GenerateEnemyST4((InGameHandler.X_LIMIT - 1.5f) * dir);
					}
					else if (groupType == EnemyGenerator.EG_ROW_DIM)
					{
						GenerateEnemyDIM1((InGameHandler.X_LIMIT - 1.5f) * dir);
					}
					// When a column is full, the next one's size and start y come from the parity
					// of the remaining count plus one: even gives ROW_ST4_COUNT from 12, odd gives
					// one more from 13.5. With mx 3 the columns are 9, 10, 9, and the values set
					// when the last column closes go unused.
					if (eCurrentCount == eMaxCount)
					{
						eCurrentCount = 0;
						eCountPerRow--;

						if ((eCountPerRow+1) % 2 == 0)
						{
							eMaxCount = ROW_ST4_COUNT;
							currentPos = 12f;
							stepPos = 3f;
						}
						else
						{
							eMaxCount = ROW_ST4_COUNT + 1;
							currentPos = 13.5f;
							stepPos = 3f;
						}
					}
				}
			}
		}
		
		// Uses the same end condition as ClearGroup: zero live enemies and zero columns left,
		// since children still parented here would go with the group.
		if (currentLiveGenEnemies <= 0 && eCountPerRow == 0) Destroy(gameObject);
	}
	
	// Function ClearGroup ----------------------------------------------------
	public void ClearGroup()
	{
		// Zeroing the column count stops timed spawning, leaving Update to destroy the group when
		// its live enemies reach zero.
		if (currentLiveGenEnemies <= 0 && eCountPerRow == 0) Destroy(gameObject);
		eCountPerRow = 0;
	}
	
	// Private Functions
	// Function GenerateEnemyST4 ----------------------------------------------
	private void GenerateEnemyST4(float x)
	{
		position.x = x;
		position.y = currentPos;
		position.z = enemyPrefab.position.z;
		// Lowering currentPos after use moves the next enemy of the column 3 units down.
		currentPos -= stepPos;
		
		var enemyTransform = (Transform) Instantiate(enemyPrefab, position, enemyPrefab.rotation);
		enemyTransform.parent = groupTransform;
		var enemyHandler = (EnemyStandard) enemyTransform.GetComponent(typeof(EnemyStandard));

		enemyHandler.InitEnemy(playerTransform, EnemyStandard.ST_4, EnemyStandard.MOVE_HORIZONTAL, true);
		enemyHandler.SetGroupCounterRef(EnemyGenerator.EG_ROW_ST, this);
	}

	// Function GenerateEnemyDIM1 ---------------------------------------------
	private void GenerateEnemyDIM1(float x)
	{
		position.x = x;
		position.y = currentPos;
		position.z = enemyPrefab.position.z;
		currentPos -= stepPos;
		
		var enemyTransform = (Transform) Instantiate(enemyPrefab, position, enemyPrefab.rotation);
		enemyTransform.parent = groupTransform;
		var enemyHandler = (EnemyDimensional) enemyTransform.GetComponent(typeof(EnemyDimensional));

		enemyHandler.InitEnemy(playerTransform, EnemyDimensional.DIM_1, EnemyDimensional.MOVE_HORIZONTAL, 0, true);
		enemyHandler.SetGroupCounterRef(EnemyGenerator.EG_ROW_DIM, this);
	}
}
