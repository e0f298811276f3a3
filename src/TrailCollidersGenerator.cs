using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Drops a trail segment at the tracked object's position every timeStep seconds while enabledGen
/// is set.
/// </summary>
[System.Serializable]
public class TrailCollidersGenerator : MonoBehaviour {
	public Transform trailColliderPrefab;

	private Transform objectTransform;
	private Transform trailControllerTransform;
	public float timerGen;
	public float timeToLive;
	public float timeStep;
	public float boxSizeX;
	public float boxSizeY;
	public bool enabledGen;
	
	// Private arrays
	private Array trailCollidersList;
	
	// Constructor ------------------------------------------------------------
	public TrailCollidersGenerator ()
	{
	}
	
	// Function InitGenerator -------------------------------------------------
	public void InitGenerator(Transform trs, float ttl, float ts, float cr, float ch)
	{
		timerGen = 0f;
		timeToLive = ttl;
		timeStep = ts;
		boxSizeX = cr;
		boxSizeY = ch;
		
		objectTransform = trs;
		
		enabledGen = true;
		
		// Instantiate each array
		trailCollidersList = new Array();
		
		trailControllerTransform = (Transform) GetComponent(typeof(Transform));
	}
	
	// Function Update --------------------------------------------------------
	public void Update()
	{
		if (LoopHandler.gameInPause || !enabledGen) return;
		
		timerGen += Time.deltaTime;
		if (timerGen >= timeStep)
		{
			// Keeps leftover time; at most one segment spawns per frame whatever the frame length.
			timerGen -= timeStep;
			
			// A destroyed tracked object stops new segments while the timer keeps running.
			if (objectTransform != null)
			{
				var trailCollider = (Transform) Instantiate(trailColliderPrefab, objectTransform.position, objectTransform.rotation);
				trailCollider.parent = trailControllerTransform;
				var trailColliderHandler = (TrailColliderHandler) trailCollider.GetComponent(typeof(TrailColliderHandler));
				
				trailColliderHandler.InitHandler(timeToLive, boxSizeX, boxSizeY);
				
				// The list only grows, and holds segments that have since expired and been
				// destroyed.
				trailCollidersList.Add(trailColliderHandler);
			}
		}
	}
	
	// Function SetTimeToLives ------------------------------------------------
	public void SetTimeToLives(float ttl)
	{
		// Changes lifetime of every listed segment, counted from each one's spawn, not from now.
		foreach (object item in trailCollidersList)
		{
			var trailColliderHandler = (TrailColliderHandler) item;
			trailColliderHandler.timeToLive = ttl;
		}
	}
	
	// Function ClearGenerator -------------------------------------------------
	public void ClearGenerator()
	{
		foreach (object item in trailCollidersList)
		{
			var trailColliderHandler = (TrailColliderHandler) item;
			// Unity objects compare equal to null once destroyed, so expired segments are skipped.
			if (trailColliderHandler != null)
			{
				trailColliderHandler.ClearHandler();
			}
		}
		trailCollidersList = new Array();
		
		Destroy(gameObject);
	}
}
