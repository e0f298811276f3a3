using UnityEngine;

[System.Serializable]
public class GDCollider : MonoBehaviour {
	
	public GalaxyDevourerHandler scriptBossHandler;
	
	public void OnTriggerStay2D(Collider2D other) {
		 if (other.CompareTag(InGameHandler.LASER_BARRIER_TAG)) {
		 	return;
		 }
		 
		 // Contact in phase 1 with a live player without post-hyper invincibility pops an active
		 // shield, or kills the player when no shield is active; a ghost player keeps the shield
		 // and takes no kill.
		 if (scriptBossHandler.state == BossCommon.LIVE_PHASE_1 && PlayerHandler.state == PlayerHandler.LIVE && !PlayerHandler.postHyperInvincible) {
		 	if (ShieldFXHandler.state == ShieldFXHandler.BORN || ShieldFXHandler.state == ShieldFXHandler.LIVE) {
				if (!PlayerHandler.isGhost) {
					ShieldFXHandler.subState = ShieldFXHandler.TO_EXPLODE;
				}
				return;
			} 
			if (scriptBossHandler.state == BossCommon.LIVE_PHASE_1 && PlayerHandler.state != PlayerHandler.DEAD && !PlayerHandler.isGhost) {
				PlayerHandler.state = PlayerHandler.DEAD;
			}	
		}	
	}
}
