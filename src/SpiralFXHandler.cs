/*
 * Spawns a SpiralFX under this object's parent whenever the player's state enters HYPER_LIGHT or
 * REACH_CENTER. LoadInGameAssets must load the prefab, and InitSpiralFXHandler must cache the
 * transform and parent, before Update can spawn anything.
 */
using UnityEngine;

[System.Serializable]
public class SpiralFXHandler : MonoBehaviour {

	public PlayerHandler playerHandlerScript;
	private Transform spiralHandlerTransform;
	private Transform spiralHandlerParent;
	private Transform spiralFXPrefab;
	private int lastState;

	public virtual void LoadInGameAssets ()
	{
		GameObject mplPrefab = (GameObject)Resources.Load("Prefabs/FX/spiralFX");
		spiralFXPrefab = (Transform)mplPrefab.GetComponent(typeof(Transform));
	}

	public virtual void UnloadInGameAssets ()
	{
		spiralFXPrefab = null;
	}

	public virtual void InitSpiralFXHandler()
	{
		lastState = PlayerHandler.BORN;
		spiralHandlerTransform = (Transform)GetComponent(typeof(Transform));
		spiralHandlerParent = spiralHandlerTransform.parent;
	}
	
	public virtual void Update ()
	{
		if (LoopHandler.gameInPause)
			return;

		// Spawning is edge-triggered. lastState is updated every frame, so a state held across
		// many frames produces one spiral, and a later re-entry produces another.
		if (((PlayerHandler.state == PlayerHandler.HYPER_LIGHT) && (lastState != PlayerHandler.HYPER_LIGHT)) ||
		     ((PlayerHandler.state == PlayerHandler.REACH_CENTER) && (lastState != PlayerHandler.REACH_CENTER))) {
			Transform newSpiralFX = (Transform)Instantiate(spiralFXPrefab, spiralHandlerTransform.localPosition, spiralFXPrefab.rotation);
			newSpiralFX.parent = spiralHandlerParent;
			SpiralFX spiralFXScript = (SpiralFX)newSpiralFX.GetComponent(typeof(SpiralFX));
			// A LIVE substate gives the blue tint; any other substate gives magenta.
			if (PlayerHandler.subState == PlayerHandler.LIVE)
				spiralFXScript.InitSpiralFX(true);
			else
				spiralFXScript.InitSpiralFX(false);
				
			lastState = PlayerHandler.state;
		} else {
			lastState = PlayerHandler.state;
		}
	}

	public virtual void ClearSpiralFXHandler ()
	{
	}
		
	public virtual void Main ()
	{
	}
}
