using UnityEngine;

[System.Serializable]
public class LaserFXManager : MonoBehaviour {

	// ------------------------------------------------------------
	// Variables
	// ------------------------------------------------------------
	public LaserFXHandler scriptLFXH1;
	public LaserFXHandler scriptLFXH2;
	public LaserFXHandler scriptLFXH3;
	public LaserFXHandler scriptLFXH4;

	// ------------------------------------------------------------
	// Update() is called once per frame
	// ------------------------------------------------------------
	public virtual void Update() {
		// If game in pause we exit immediately
		if(LoopHandler.gameInPause == true) return;
		
		if(scriptLFXH1 == null && scriptLFXH2 == null && scriptLFXH3 == null && scriptLFXH4 == null){
			Destroy(gameObject);
		}
	}
	
	/* it isn't possibile to have subclasses in UnityScript syntax */
	public virtual void Main() {

	}
}
