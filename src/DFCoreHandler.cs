/*
 * Drives the boss core's visuals and contact rules across the boss phases, reading and writing
 * state on the linked DemonFoxHandler. On each unpaused frame, Update picks one animation from the
 * boss state: an alpha flash in phases 1 and 2, a spinning shield that grows in phase 2 and
 * shrinks in phase 3, a shake after phase 3 hits, and a fade on death. The trigger callbacks let a
 * hyper-light or post-hyper-invincible player damage the core in phases 2 and 3; otherwise they
 * pop a live player's shield or kill the player. InitCore must run before Update or any trigger,
 * since it caches the renderer and transforms.
 */
using UnityEngine;

[System.Serializable]
public class DFCoreHandler : MonoBehaviour {
     
   /// <summary>
   /// Length in seconds of the shake started by a phase 3 hit.
   /// </summary>
   static public float SHAKE_TTL = .5f;
   static public float CORE_Y_POS = -.09f;
   
   /// <summary>
   /// Direction of the flash: ANIM_START means alpha is falling and ANIM_STOP means it is rising.
   /// </summary>
   int flashAnimState = 0;
   /// <summary>
   /// A value of -1 means no shake is running; otherwise it holds the seconds since the last phase
   /// 3 hit.
   /// </summary>
   float timerShake = 0;
   
   public DemonFoxHandler scriptBossHandler;
   public Transform coreShieldTransform;
   Transform coreTransform;
   Transform coreParent;
   SpriteRenderer coreRenderer;
   public Transform explosionFXPrefab;

   public void InitCore () {
      // Caches the components used every frame; coreParent later receives the explosion effects.
      coreTransform = GetComponent(typeof(Transform)) as Transform;
      coreParent = coreTransform.parent;
      coreRenderer = GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
      flashAnimState = BossCommon.ANIM_START;
      SetCoreAlpha (1);
      timerShake = -1;
      coreTransform.localPosition = new Vector3 (0, CORE_Y_POS, 0);
      coreShieldTransform.localScale = Vector3.zero;
   }
   
   /// <summary>
   /// The branches are tested in order, so at most one animation runs per frame; a BORN boss or a
   /// DEAD boss in EXPLODE leaves the core untouched.
   /// </summary>
   public void Update () {
      if (LoopHandler.gameInPause) return;

      if (scriptBossHandler.state == BossCommon.LIVE_PHASE_1 &&
          scriptBossHandler.subState != BossCommon.DAMAGED_PHASE_1) {
         FlashAnim (.5f, 1, 2);
      }
      else if (scriptBossHandler.state == BossCommon.LIVE_PHASE_1 &&
          scriptBossHandler.subState == BossCommon.DAMAGED_PHASE_1) {
            // While the boss is damaged in phase 1, the core is held at full alpha, and the flash
            // restarts downward afterwards.
            flashAnimState = BossCommon.ANIM_START;
            SetCoreAlpha (1);
      }
      else if (scriptBossHandler.state == BossCommon.LIVE_PHASE_2) {
         ShieldAnim (true);
         if (scriptBossHandler.subState != BossCommon.DAMAGED_PHASE_2)
            FlashAnim (.5f, 1, 4);
      }
      else if (scriptBossHandler.state == BossCommon.LIVE_PHASE_3) {
         ShieldAnim (false);
         if (timerShake != -1)
            ShakeAnim();
      }
      else if (scriptBossHandler.state == BossCommon.DEAD && 
          scriptBossHandler.subState != BossCommon.EXPLODE) {
         FadeAnim();
      }
   }
      
   /// <summary>
   /// Resets the same state as InitCore without fetching the components again, so InitCore must
   /// have run first.
   /// </summary>
   public void ClearCore () {
      flashAnimState = BossCommon.ANIM_START;
      SetCoreAlpha (1);
      timerShake = -1;
      coreTransform.localPosition = new Vector3 (0, CORE_Y_POS, 0);
      coreShieldTransform.localScale = Vector3.zero;
   }
   
   public void OnTriggerEnter2D(Collider2D other) {

      if (other.CompareTag(InGameHandler.LASER_BARRIER_TAG)) return;

      if (PlayerHandler.state == PlayerHandler.HYPER_LIGHT ||
         (PlayerHandler.state == PlayerHandler.LIVE && PlayerHandler.postHyperInvincible)) {
         if (scriptBossHandler.state == BossCommon.LIVE_PHASE_3 &&
             scriptBossHandler.subState != BossCommon.DAMAGED_PHASE_3) {
            
            // A hit during a running shake counts only once the shake is SHAKE_TTL - .25 = .25
            // seconds old, so rapid contacts cannot stack damage.
            if (timerShake != -1) {
               if (timerShake < (SHAKE_TTL - .25f)) {
                  return;
               }            
            }
            // The damaged substate blocks further hits here until the substate changes.
            scriptBossHandler.subState = BossCommon.DAMAGED_PHASE_3;
            scriptBossHandler.bossHP -= 7;
            // Setting the timer to 0 makes the next phase 3 Update start ShakeAnim; the core is
            // recentred first so the shake begins from rest.
            timerShake = 0;
            coreTransform.localPosition = new Vector3 (0, CORE_Y_POS, 0);
            Transform explosionFXT;
            explosionFXT = Instantiate (explosionFXPrefab, coreTransform.position, explosionFXPrefab.rotation) as Transform;
            explosionFXT.parent = coreParent;
            if (LoopHandler.gameSoundsFXOn != 0)
               AudioManager.PlaySoundFX (AudioManager.BOSS_CORE_HIT);
         }
      }
   }
   
   /// <summary>
   /// Phase 2 uses Stay rather than Enter, so a player who is still overlapping the core scores
   /// again once the damaged substate ends; the substate check limits this to one hit per damage
   /// cycle.
   /// </summary>
   public void OnTriggerStay2D(Collider2D other) {
      
      if (other.CompareTag(InGameHandler.LASER_BARRIER_TAG)) return;

      if (PlayerHandler.state == PlayerHandler.HYPER_LIGHT ||
         (PlayerHandler.state == PlayerHandler.LIVE && PlayerHandler.postHyperInvincible)) {
         if (scriptBossHandler.state == BossCommon.LIVE_PHASE_2 &&
             scriptBossHandler.subState != BossCommon.DAMAGED_PHASE_2) {

            scriptBossHandler.subState = BossCommon.DAMAGED_PHASE_2;
            scriptBossHandler.damagedAnimState = BossCommon.ANIM_START;
            // Each phase 2 hit costs one unit of phase2Res rather than bossHP.
            scriptBossHandler.phase2Res--;
            // The flash restarts from full alpha so it resumes cleanly after the damaged state.
            flashAnimState = BossCommon.ANIM_START;
            SetCoreAlpha (1);
            Transform explosionFXT;
            explosionFXT = Instantiate (explosionFXPrefab, coreTransform.position, explosionFXPrefab.rotation) as Transform;
            explosionFXT.parent = coreParent;
            if (LoopHandler.gameSoundsFXOn != 0)
               AudioManager.PlaySoundFX (AudioManager.BOSS_CORE_HIT);
         }
      }
      else {
         // Outside hyper light, touching the core in any live boss state works like touching the
         // body: an active shield pops, otherwise a non-ghost player dies.
         if (scriptBossHandler.state != BossCommon.BORN &&
             scriptBossHandler.state != BossCommon.DEAD &&
             PlayerHandler.state == PlayerHandler.LIVE &&
             !PlayerHandler.postHyperInvincible) {
                if (ShieldFXHandler.state == ShieldFXHandler.BORN ||
                    ShieldFXHandler.state == ShieldFXHandler.LIVE) {
                      if (!PlayerHandler.isGhost) ShieldFXHandler.subState = ShieldFXHandler.TO_EXPLODE;
                      return;
                }            
         }

         if (scriptBossHandler.state != BossCommon.BORN &&
             scriptBossHandler.state != BossCommon.DEAD &&
             PlayerHandler.state == PlayerHandler.LIVE &&
             !PlayerHandler.postHyperInvincible && !PlayerHandler.isGhost)
               PlayerHandler.state = PlayerHandler.DEAD;
      }
   }
   
   /// <summary>
   /// Ping-pongs alpha between minA and maxA at speed units per second, clamping at each end. It
   /// returns true when a rise completes or when the state is NONE. With speed 2, falling from 1 to
   /// .5 takes .25 seconds and rising back takes another .25.
   /// </summary>
   bool FlashAnim (float minA, float maxA, float speed) {

      if (flashAnimState == BossCommon.ANIM_START) {

         SetCoreAlpha (coreRenderer.color.a - Time.deltaTime * speed);
         if (coreRenderer.color.a <= minA) {
            flashAnimState = BossCommon.ANIM_STOP;
            SetCoreAlpha (minA);
         }
      }
      else if (flashAnimState == BossCommon.ANIM_STOP) {
         
         SetCoreAlpha (coreRenderer.color.a + Time.deltaTime * speed);
         if (coreRenderer.color.a >= maxA) {
            flashAnimState = BossCommon.ANIM_START;
            SetCoreAlpha (maxA);
            return true;
         }
      }
      else if (flashAnimState == BossCommon.NONE) {
         return true;
      }
      return false;
   }

   void SetCoreAlpha (float alpha) {
      Color coreColor = coreRenderer.color;
      coreColor.a = alpha;
      coreRenderer.color = coreColor;
   }

   void ShakeAnim() {
      timerShake += Time.deltaTime;
      if (timerShake < SHAKE_TTL) {

         // A random offset within a .05 radius of the resting position, picked again every frame.
         Vector2 shake = UnityEngine.Random.insideUnitCircle * .05f;
         coreTransform.localPosition = new Vector3 (shake.x, CORE_Y_POS+shake.y, 0);
      }
      else {
         // Back to -1, so Update stops calling ShakeAnim and new hits need no wait.
         timerShake = -1;
         coreTransform.localPosition = new Vector3 (0, CORE_Y_POS, 0);
      }
   }
   
   void FadeAnim () {
      
      // Alpha drops by 3 per second, so from full alpha the core vanishes in about a third of a
      // second while the shield shrinks.
      SetCoreAlpha (coreRenderer.color.a - Time.deltaTime * 3);
      ShieldAnim (false);
   }
   
   void ShieldAnim (bool expand) {
      
      // The shield spins at -100 degrees per second about z, whether it is growing or shrinking.
      coreShieldTransform.Rotate(0, 0, -Time.deltaTime * 100);
      
      // Scale grows by 2 per second and reaches 1 in about .5 seconds; the last step can
      // overshoot, and the next call snaps it to exactly 1.
      if (expand) { if (coreShieldTransform.localScale.x < 1) {
         coreShieldTransform.localScale +=
            new Vector3 (Time.deltaTime * 2, Time.deltaTime * 2, Time.deltaTime * 2);
      } else { if (expand) if (coreShieldTransform.localScale.x != 1)
         coreShieldTransform.localScale = new Vector3 (1, 1, 1); } }
      
      // Shrinking mirrors growing and snaps to zero on the call after the scale passes below it.
      if (!expand) { if (coreShieldTransform.localScale.x > 0) {
         coreShieldTransform.localScale -=
            new Vector3 (Time.deltaTime * 2, Time.deltaTime * 2, Time.deltaTime * 2);
      } else { if (!expand) if (coreShieldTransform.localScale.x != 0)
         coreShieldTransform.localScale = Vector3.zero; } }
   }
}
