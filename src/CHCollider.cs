using UnityEngine;

[System.Serializable]
public class CHCollider : MonoBehaviour
{
	public CosmicHunterHandler scriptBossHandler;

	public void OnTriggerStay2D(Collider2D other)
	{
		if(other.CompareTag(InGameHandler.LASER_BARRIER_TAG))
			return;
		
		// Contact only matters in phase 1, to a live player without post-hyper invincibility; a shield
		// absorbs the hit and is spent, otherwise the player dies.
		if((scriptBossHandler.state == BossCommon.LIVE_PHASE_1) && (PlayerHandler.state == PlayerHandler.LIVE) && (!PlayerHandler.postHyperInvincible))
		{
			if((ShieldFXHandler.state == ShieldFXHandler.BORN) || (ShieldFXHandler.state == ShieldFXHandler.LIVE))	
			{
				// A ghost player neither loses the shield nor dies, but still returns early while
				// a shield is up.
				if(!PlayerHandler.isGhost)
					ShieldFXHandler.subState = ShieldFXHandler.TO_EXPLODE;

				return;
			}
			
			else
				{
				if((scriptBossHandler.state == BossCommon.LIVE_PHASE_1) && (PlayerHandler.state != PlayerHandler.DEAD) && !PlayerHandler.isGhost)
				{
					PlayerHandler.state = PlayerHandler.DEAD;
				}
			}
		}
		
	}
}
