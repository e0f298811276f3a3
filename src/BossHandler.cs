/*
 * A serializable engine component with four virtual hooks, including the engine's Update and 2D
 * trigger-stay messages, all with empty bodies.
 */
using UnityEngine;

[System.Serializable]
public class BossHandler : MonoBehaviour
{
	public virtual void InitBoss(Transform plt)
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void ClearBoss()
	{
	}
	
	public virtual void OnTriggerStay2D(Collider2D other)
	{
	}
}
