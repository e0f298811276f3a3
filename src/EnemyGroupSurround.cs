/*
 * Places standard enemies on a circle around a target point, evenly spaced, either all at once or
 * one per 0.2 s, and starts them moving towards the player. The ring's centre is taken once in
 * InitGroup from the given target or, if that is null, from the player, so later movement of
 * either does not shift it. GenerateEnemyST3 advances a shared angle after each spawn. Update
 * handles timed spawning and destroys the group once all enemies have spawned and none are alive.
 */
using UnityEngine;

[System.Serializable]
public class EnemyGroupSurround : MonoBehaviour {
	public int groupType;
	public int eMaxCount;
	public int eCurrentCount;
	public bool needDiffGen; // Diff. in time
	public float timerDiff;
	public float timeInterval;
	public int currentLiveGenEnemies;
	
	// Private
	private int dir;
	private float currentAngle;
	private float stepAngle;
	private float ray;
	private Vector3 startTargetPos;
	private Vector3 position;
	private Transform playerTransform;
	private Transform groupTransform;
	private Transform enemyPrefab;
	
	// Constructor ------------------------------------------------------------
	public EnemyGroupSurround ()
	{
	}
	
	// Function InitGroup -----------------------------------------------------
	public void InitGroup(Transform plt, Transform trt, Transform ety, int mx, bool df)
	{
		playerTransform = plt;
		enemyPrefab = ety;

		groupType = EnemyGenerator.EG_SURROUND_ST; // Only one surround type
		eMaxCount = mx;
		eCurrentCount = 0;
		needDiffGen = df;

		timerDiff = 0f;
		currentLiveGenEnemies = 0;
		groupTransform = (Transform) GetComponent(typeof(Transform));
		
		var dirAux = Random.Range(0, 2); // [0,1]
		if (dirAux == 0) dir = -1; else dir = 1;
		currentAngle = 0f;
		// Divides the full circle evenly, and the radius grows with the count: for example, 8
		// enemies gives a π/4 (45°) step on a radius of 10.
		stepAngle = (Mathf.PI * 2f) / eMaxCount;
		ray = eMaxCount + 2;
		if (trt == null)
		{
			startTargetPos = playerTransform.position;
		}
		else
		{
			startTargetPos = trt.position;
		}
		position = Vector3.zero;
		
		if (!needDiffGen)
		{
			eCurrentCount = eMaxCount;
			for (var i = 0; i < eMaxCount; i++)
			{
				GenerateEnemyST3();
			}
		}
		
		// Because groupType is fixed above, this always sets 0.2 s in either spawn mode, though
		// only the timed path reads it.
		if (groupType == EnemyGenerator.EG_SURROUND_ST)
		{
			timeInterval = 0.2f;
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
					timerDiff -= timeInterval;
					GenerateEnemyST3();
				}
			}
		}
		
		// Any enemy still parented here would be destroyed with the group, so this waits for the
		// live count.
		if (currentLiveGenEnemies <= 0 && eCurrentCount == eMaxCount) Destroy(gameObject);
	}
	
	// Function ClearGroup ----------------------------------------------------
	public void ClearGroup()
	{
		if (currentLiveGenEnemies <= 0 && eCurrentCount == eMaxCount) Destroy(gameObject);
		// If enemies remain, forcing the count to the maximum stops spawning and leaves the
		// destruction to Update.
		eCurrentCount = eMaxCount;
	}
	
	// Private Functions
	// Function GenerateEnemyST3 -----------------------------------------------
	private void GenerateEnemyST3()
	{
		// The first enemy sits at angle 0, along +x from the centre. dir makes the ring fill
		// counter-clockwise (+1) or clockwise (-1), and after eMaxCount spawns the angle has
		// turned a full circle.
		position.x = (Mathf.Cos(currentAngle) * ray) + startTargetPos.x;
		position.y = (Mathf.Sin(currentAngle) * ray) + startTargetPos.y;
		position.z = enemyPrefab.position.z;
		
		currentAngle += stepAngle * dir;
		
		var enemyTransform = (Transform) Instantiate(enemyPrefab, position, enemyPrefab.rotation);
		enemyTransform.parent = groupTransform;
		var enemyHandler = (EnemyStandard) enemyTransform.GetComponent(typeof(EnemyStandard));

		enemyHandler.InitEnemy(playerTransform, EnemyStandard.ST_3, EnemyStandard.MOVE_TOWARDS, true);
		enemyHandler.SetGroupCounterRef(EnemyGenerator.EG_SURROUND_ST, this);
	}
}
