using UnityEngine;

[System.Serializable]
public class SeekerHandler : MonoBehaviour {
	
	// ------------------------------------------------------------
	// States for SeekerScript
	// ------------------------------------------------------------
	[System.NonSerialized]
	public static int DISABLED;	// no search attivated
	[System.NonSerialized]
	public static int TARGET_SEARCH = 1; // trigger collider search
	[System.NonSerialized]
	public static int TARGET_FOUND = 2; // target found
	
	
	// ------------------------------------------------------------
	// Constants
	// ------------------------------------------------------------
	
	// velocità del tipico missile teleguidato
	[System.NonSerialized]
	public static float SCALE_SPEED = 3000;
	
	
	// ------------------------------------------------------------
	// Variables
	// ------------------------------------------------------------
	public int state = DISABLED;

	public Transform targetTransform; // reference to target transform
	

	public virtual void OnTriggerEnter2D(Collider2D other){
		
		// Only the first contact while searching is taken; later contacts are ignored until the
		// state returns to TARGET_SEARCH.
		if(state == TARGET_SEARCH){
			state = TARGET_FOUND;
			targetTransform = (Transform)other.GetComponent(typeof(Transform));
		}

	}

	/* it isn't possibile to have subclasses in UnityScript syntax */
	public virtual void Main() {

	}
}
