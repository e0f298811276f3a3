using UnityEngine;

[System.Serializable]
public class MachineGunFXManager : MonoBehaviour {
	
	//
	// vars
	//
	[System.NonSerialized]
	public static int numBullets = 0;
	
	int state;
	
	float shootTimer;
	float shootTimerTTL = 0.15f;
	
	float sparkTimer;
	float sparkTimerTTL = 0.15f;

	bool showSpark;
	
	Transform mamFXTransform;
	Renderer mamFXRenderer;
	Transform entitiesTransform;
	
	Transform mgFXPrefab;



	//
	// called only once before game start
	//
	public virtual void LoadInGameAssets() {

		// Spark texture load
		mamFXRenderer.material.mainTexture = (Texture)Resources.Load("Textures/FX/Weapons/spark_FX_128");
		
		// Machinegun prefab
		GameObject mgPrefab;
			
		mgPrefab = (GameObject)Resources.Load("Prefabs/FX/Weapons/machinegunFX");
		mgFXPrefab = (Transform)mgPrefab.GetComponent(typeof(Transform));
		
	}

	//
	// called only once after game over
	//
	public virtual void UnloadInGameAssets() {
		
		// Spark texture unload
		mamFXRenderer.material.mainTexture = null;
		
		// Machinegun prefab
		mgFXPrefab = null;
		
	}

	//
	//
	//
	public virtual void Awake() {

		// get references to GameObject
		entitiesTransform = (Transform)GameObject.Find("Entities").GetComponent(typeof(Transform));

		mamFXTransform = (Transform)gameObject.GetComponent(typeof(Transform));
		mamFXRenderer = (Renderer)gameObject.GetComponent(typeof(Renderer));

	}
	
	//
	// Main() method for initializations
	//
	public virtual void InitMachineGunFXManager() {
		
		numBullets = 0;
		shootTimer = 0;
		
		showSpark = false;
		mamFXRenderer.enabled = false;

	}
	
	
	//
	// Update is called once per frame
	//
	public virtual void Update() {
		
		// If game in pause we exit immediately
		if(LoopHandler.gameInPause == true) return;
		
		//
		// gestione spark sulla guglia
		//
		if(showSpark){
			
			sparkTimer += Time.deltaTime;
			
			if(sparkTimer >= sparkTimerTTL){
				mamFXRenderer.enabled = false;
				showSpark = false;
				sparkTimer = 0;
			}
		}

		// Firing pauses whenever the player is not LIVE, and the timer resets so the next shot
		// waits a full interval.
		if(numBullets > 0 && PlayerHandler.state == PlayerHandler.LIVE){
			
			shootTimer += Time.deltaTime;
			
			if(shootTimer >= shootTimerTTL){
				
				// instanziazione di un'istanza bullet
				Transform createdMachineGun = (Transform)GameObject.Instantiate(mgFXPrefab, mamFXTransform.position, mamFXTransform.rotation);
				createdMachineGun.parent = entitiesTransform;
				
				MachineGunFXHandler createdMachineGunScript = (MachineGunFXHandler)createdMachineGun.GetComponent(typeof(MachineGunFXHandler));
				createdMachineGunScript.InitMachineGunFXHandler();
				
				numBullets --;
				// Subtracting the interval instead of zeroing keeps the fire rate steady: at 0.15
				// s, a frame landing at 0.17 carries 0.02 into the next shot.
				shootTimer -= shootTimerTTL;

				// attivo lo spark
				mamFXRenderer.enabled = true;
				// Each shot restarts the visible spark; sparkTimer only resets on expiry, so a
				// spark shown again before then expires early.
				showSpark = true;
			}
			
		}else{
			shootTimer = 0;
		}
	}
	
	public virtual void ClearMachineGunFXManager() {

		// gestisco la disattivazione immediata di spark
		mamFXRenderer.enabled = false;

	}
	
	/* it isn't possibile to have subclasses in UnityScript syntax */
	public virtual void Main() {
		
	}
}
