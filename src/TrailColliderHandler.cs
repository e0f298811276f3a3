/*
 * Acts as one short-lived trigger box along a trail. It counts its age in unpaused time, destroys
 * itself when that reaches timeToLive, and kills the player on contact unless the shield, isGhost
 * or postHyperInvincible prevents it. InitHandler must run first to set the lifetime and,
 * optionally, the box size.
 */
using UnityEngine;

[System.Serializable]
public class TrailColliderHandler : MonoBehaviour {
	public float timerLive;
	public float timeToLive;
	public BoxCollider2D trailCollider;
	
	// Constructor ------------------------------------------------------------
	public TrailColliderHandler ()
	{
	}
	
	// Function InitHandler ---------------------------------------------------
	public void InitHandler(float ttl, float cr, float ch)
	{
		timerLive = 0f;
		timeToLive = ttl;

		// Set BoxCollider Radious
		if (cr != -1)
		{
			// Passing -1 for either size keeps the prefab's dimension; size is a struct, so it is
			// copied, changed and assigned back.
			var radX = cr;
			var chSize = trailCollider.size;
			chSize.x = radX;
			trailCollider.size = chSize;
		}
		// Set BoxCollider Height
		if (ch != -1)
		{
			var radY = ch;
			var chSize = trailCollider.size;
			chSize.y = radY;
			trailCollider.size = chSize;
		}
	}
	
	// Function Update --------------------------------------------------------
	public void Update()
	{
		if (LoopHandler.gameInPause) return;
		
		timerLive += Time.deltaTime;
		// For example, with a ttl of 0.5 the box is removed on the first unpaused frame after half
		// a second of unpaused time.
		if (timerLive >= timeToLive)
		{
			Destroy(gameObject);
		}
	}
	
	// Function OnTriggerStay2D -----------------------------------------------
	public void OnTriggerStay2D(Collider2D other)
	{
		// Any collider staying in the box calls this, not only the player's; only the player's
		// static state decides the outcome.
		if (PlayerHandler.state == PlayerHandler.LIVE && !PlayerHandler.postHyperInvincible)
		{
			if (ShieldFXHandler.state == ShieldFXHandler.BORN || ShieldFXHandler.state == ShieldFXHandler.LIVE)
			{
				// A shield in BORN or LIVE absorbs the hit: it is set to explode unless isGhost is
				// set, and the player survives either way.
				if (!PlayerHandler.isGhost) ShieldFXHandler.subState = ShieldFXHandler.TO_EXPLODE;
				return;
			}
		
			if (PlayerHandler.state == PlayerHandler.LIVE && !PlayerHandler.postHyperInvincible && !PlayerHandler.isGhost) PlayerHandler.state = PlayerHandler.DEAD;
		}
	}

	// Function ClearHandler --------------------------------------------------
	public void ClearHandler()
	{
		Destroy(gameObject);
	}

}
