/*
 * Spawns a group of enemies in rows of alternating length, 14 then 15, either all at once in
 * InitGroup or one at a time from Update on a timer. Each enemy is placed at the current x, which
 * then drops by 3, so a row runs leftward from x 20, or from 21.5 for the longer rows. The group
 * object is the parent of every spawned enemy. It destroys itself once its live count is zero and
 * no rows remain to spawn.
 */
using UnityEngine;

public class EnemyGroupColumn : MonoBehaviour 
{
	/// <summary>
	/// Base row length; rows alternate between this and one more.
	/// </summary>
	public static int COLUMN_ST5_COUNT = 14;
	
	public int groupType;
	public int eMaxCount; // How many enemies
	public int eCurrentCount;
	
	public bool needDiffGen;
	public float timerDiff;
	public float timeInterval;
	
	public int currentLiveGenEnemies;
	private int dir; // Which side the column spawn (1 = top, -1 = bottom)
	private float currentPos; // Current column position (x)
	private float stepPos;
	/// <summary>
	/// Rows still to spawn. Zero means spawning is over, which Update and ClearGroup require before
	/// the group can be destroyed.
	/// </summary>
	private int eCountPerColumn;
	
	private Vector3 position;
	private Transform playerTransform;
	private Transform groupTransform;
	private Transform enemyPrefab;
	
	public void InitGroup(Transform plt, Transform ety, int gty, int mx, bool df)
	{
		playerTransform = plt;
		enemyPrefab = ety;
		groupType = gty;
		eMaxCount = COLUMN_ST5_COUNT;
		eCurrentCount = 0;
		eCountPerColumn = mx;
		needDiffGen = df;
		timerDiff = 0;
		
		currentLiveGenEnemies = 0;
		
		groupTransform = (Transform)GetComponent(typeof(Transform));
		
		int tmpDir = Random.Range(0, 2);
		if (tmpDir == 0) dir = -1;
		else dir = 1;
		// A 14-enemy row spans x 20 down to -19 in steps of 3; a 15-enemy row starts at 21.5 and
		// ends at -20.5.
		currentPos = 20;
		stepPos = 3;
		
		position = Vector3.zero;
		
		if (!needDiffGen)
		{
			eCurrentCount = eMaxCount;
			// The first row sits 1.5 inside the vertical limit on the chosen side, and each later
			// row is 3 further from zero in the same sign.
			float y = (InGameHandler.Y_LIMIT - 1.5f) * dir;
			for (int i = 0; i < eCountPerColumn; i ++)
			{
				for (int j = 0; j < eMaxCount; j ++)
				{
					if (groupType == EnemyGenerator.EG_COLUMN_ST) GenerateEnemyST5(y);
					else if (groupType == EnemyGenerator.EG_COLUMN_DIM) GenerateEnemyDIM1(y);
				}
				
				if ((i + 1) % 2 == 0)
				{
					eMaxCount = COLUMN_ST5_COUNT;
					currentPos = 20;
					stepPos = 3;
				}
				else
				{
					eMaxCount = COLUMN_ST5_COUNT + 1;
					currentPos = 21.5f;
					stepPos = 3;
				}
				
				if (dir > 0) y += stepPos;
				else y -= stepPos;
			}
			// Everything is spawned, so no rows are left and Update can destroy the group when the
			// live count reaches zero.
			eCountPerColumn = 0;		
		}
		else
		{
			if (groupType == EnemyGenerator.EG_COLUMN_ST) timeInterval = 0.2f;
			else if (groupType == EnemyGenerator.EG_COLUMN_DIM) timeInterval = 0.50f;
		}
	}
	
	public void Update () 
	{
		if (LoopHandler.gameInPause) return;
		
		if (needDiffGen && eCountPerColumn > 0)
		{
			timerDiff += Time.deltaTime;
			if (timerDiff >= timeInterval)
			{
				eCurrentCount ++;
				// Subtracting keeps the overshoot, so spacing stays near timeInterval; at most one
				// enemy spawns per frame. In this path every row uses the same y.
				timerDiff -= timeInterval;
				
				if (groupType == EnemyGenerator.EG_COLUMN_ST) GenerateEnemyST5 ((InGameHandler.Y_LIMIT - 1.5f) * dir);
				else if (groupType == EnemyGenerator.EG_COLUMN_DIM) GenerateEnemyDIM1 ((InGameHandler.Y_LIMIT - 1.5f) * dir);
				
				if (eCurrentCount == eMaxCount)
				{
					// Swap amount, position, step
					eCurrentCount = 0;
					eCountPerColumn --;
					
					// When a row ends, the next length alternates from the length just finished.
					// With mx 3 the rows are 14, 15, 14, matching the at-once path.
					if (eMaxCount != COLUMN_ST5_COUNT)
					{
						eMaxCount = COLUMN_ST5_COUNT;
						currentPos = 20;
						stepPos = 3;
					}
					else
					{
						eMaxCount = COLUMN_ST5_COUNT + 1;
						currentPos = 21.5f;
						stepPos = 3;
					}
				}
			}
		}
		
		if (currentLiveGenEnemies <= 0 && eCountPerColumn == 0) Destroy(this.gameObject);
	}
	
	public void ClearGroup()
	{
		if (currentLiveGenEnemies <= 0 && eCountPerColumn == 0) Destroy(this.gameObject);
		// Stops any further rows; if enemies are still alive, Update destroys the group once the
		// live count is zero.
		eCountPerColumn = 0;
	}
	
	private void GenerateEnemyST5(float y)
	{
		position.x = currentPos;
		position.y = y;
		position.z = enemyPrefab.position.z;
		// Moves x along for the next enemy in the row; InitGroup and the row switch reset it.
		currentPos -= stepPos;
		
		Transform enemyST5 = (Transform) Instantiate(enemyPrefab, position, enemyPrefab.rotation);
		enemyST5.parent = groupTransform;
		EnemyStandard scriptET = (EnemyStandard) enemyST5.GetComponent(typeof(EnemyStandard));
		scriptET.InitEnemy(playerTransform, EnemyStandard.ST_5, EnemyStandard.MOVE_VERTICAL, true);
		scriptET.SetGroupCounterRef(EnemyGenerator.EG_COLUMN_ST, this);
	}
	
	private void GenerateEnemyDIM1(float y)
	{
		position.x = currentPos;
		position.y = y;
		position.z = enemyPrefab.position.z;
		currentPos -= stepPos;
		
		Transform enemyST5 = (Transform) Instantiate(enemyPrefab, position, enemyPrefab.rotation);
		enemyST5.parent = groupTransform;
		EnemyDimensional scriptET = (EnemyDimensional) enemyST5.GetComponent(typeof(EnemyDimensional));
		scriptET.InitEnemy(playerTransform, EnemyDimensional.DIM_1, EnemyDimensional.MOVE_VERTICAL, 0, true);
		scriptET.SetGroupCounterRef(EnemyGenerator.EG_COLUMN_DIM, this);
	}
}
