/*
 * Plays a one-shot expanding fade: Start caches the renderer and transform, reads the material's
 * tint and resets the scale, then each frame grows the scale and lowers alpha until the object
 * destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class ActivationFXHandler : MonoBehaviour {
	
	public int state;
	public Color color;
	private Renderer activationFXRenderer;
	private Transform activationFXTransform;

	void Start () {
		activationFXRenderer = (Renderer) GetComponent(typeof(Renderer));
		activationFXTransform = (Transform) GetComponent(typeof(Transform)); 
			
		color = activationFXRenderer.material.GetColor("_TintColor");
		activationFXTransform.localScale = new Vector3(1,1,1);
	}
	
	void Update () {
		activationFXTransform.localScale = activationFXTransform.localScale + new Vector3(Time.deltaTime,Time.deltaTime,Time.deltaTime)*2;
		// Alpha drops by 1.75 per second, so a tint that starts at alpha 1 is gone after about
		// 0.57 s.
		color.a = color.a - Time.deltaTime*1.75f;
		activationFXRenderer.material.SetColor("_TintColor", color);
		if (color.a <= 0) Destroy(gameObject);
	}
}
