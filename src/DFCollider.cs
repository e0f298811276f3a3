/*
 * Kills the player when any collider other than a laser barrier stays inside the boss body during
 * phase 1, while the player is alive and not post-hyper invincible. An active shield is popped
 * instead of the player dying.
 */
using UnityEngine;

[System.Serializable]
public class DFCollider : MonoBehaviour {
     
   public DemonFoxHandler scriptBossHandler;

   public void OnTriggerStay2D(Collider2D other) {
      
      if (other.CompareTag(InGameHandler.LASER_BARRIER_TAG)) return;

      if (scriptBossHandler.state == BossCommon.LIVE_PHASE_1 &&
          PlayerHandler.state == PlayerHandler.LIVE && !PlayerHandler.postHyperInvincible) {
         if (ShieldFXHandler.state == ShieldFXHandler.BORN ||
             ShieldFXHandler.state == ShieldFXHandler.LIVE) {
                // Returning here even for a ghost player means an active shield always spares the
                // player.
                if (!PlayerHandler.isGhost) ShieldFXHandler.subState = ShieldFXHandler.TO_EXPLODE;
                return;
         }            
      }

      if (scriptBossHandler.state == BossCommon.LIVE_PHASE_1 &&
          PlayerHandler.state == PlayerHandler.LIVE && !PlayerHandler.postHyperInvincible && !PlayerHandler.isGhost)
             PlayerHandler.state = PlayerHandler.DEAD;
   }
}
