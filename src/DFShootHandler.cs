/*
 * Fires a projectile enemy from an attack point at a fixed interval while state equals
 * DemonFoxHandler.SHOOT_STATE, skipping paused frames. InitSH must run first to set the interval,
 * the projectile speed, the player target and the parent that receives projectiles.
 */
using UnityEngine;

[System.Serializable]
public class DFShootHandler : MonoBehaviour {
   
   public int state;
   public float attackTimerTTL;
   public float shootSpeed;
   
   float attackTimer = 0;
   
   Vector3 dirVector = new Vector3 (0, 0, 0);
   Vector3 upVec;

   public Transform attackPoint1Transform;
   Transform playerTransform;
   Transform shTransform;
   Transform shParentTo;
  
   public Transform enemySTPrefab;

   public void InitSH (Transform plt, float attackTime, float ss) {
      state = BossCommon.NONE;
      attackTimer = 0;
      attackTimerTTL = attackTime;
      shootSpeed = ss;
      playerTransform = plt;
      dirVector = Vector3.zero;
      upVec = Vector3.up;
      shTransform = GetComponent(typeof(Transform)) as Transform;
      shParentTo = shTransform.parent.parent;
   }
   
   public void Update() {
      
      if (LoopHandler.gameInPause || state != DemonFoxHandler.SHOOT_STATE) return;
      
      // On the firing frame no time is added and only one interval is subtracted, so overshoot
      // carries over: with a TTL of 1 and a timer of 1.02, the next shot counts from .02.
      if (attackTimer >= attackTimerTTL) {
         attackTimer -= attackTimerTTL;
         Shoot();
      } else
         attackTimer += Time.deltaTime;
   }
      
   void Shoot() {
      float angle = 0.0f;
      Transform enemySTTTR = null;
      Vector3 tempVec = new Vector3(0, 0, 0);
      EnemyStandard enemySTScript = null;
      
      dirVector = attackPoint1Transform.up;

      // The negated oriented angle between the attack point's up and world up becomes the
      // projectile's z rotation, with 180 degrees on y.
      angle = -GameUtility.ComputeOrientedAngleSlow2 (dirVector, upVec);
       
      tempVec = new Vector3(attackPoint1Transform.position.x,
                            attackPoint1Transform.position.y,
                            enemySTPrefab.position.z);
        
      enemySTTTR = Instantiate (enemySTPrefab, tempVec, Quaternion.Euler (0, 180, angle)) as Transform;
      // Projectiles are parented two levels up, so they do not follow later moves of this object's
      // parent.
      enemySTTTR.parent = shParentTo;
      enemySTScript = enemySTTTR.GetComponent(typeof(EnemyStandard)) as EnemyStandard;
      enemySTScript.InitEnemy (playerTransform, EnemyStandard.ST_6, EnemyStandard.MOVE_OUTER, false);
      enemySTScript.state = EnemyStandard.LIVE;
      enemySTScript.speed = shootSpeed;
      if (LoopHandler.gameSoundsFXOn != 0)
         AudioManager.PlaySoundFX (AudioManager.BOSS_SHOOT);
   }
}
