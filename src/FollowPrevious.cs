/*
 * Drives one segment of a snake-like enemy chain in Unity, where each segment turns toward and
 * trails the transform in previousTransform at a fixed spacing, and a mid-boss variant adds hit
 * points, player-aimed rotation and timed shooting. Call Init (or InitBoss for boss segments)
 * before the first Update, because both cache the renderer, transform and collider that everything
 * else uses. Each segment moves through an integer state: BORN plays a scale bounce, LIVE follows
 * and checks the screen border, ZOMBIE keeps following while fading to half alpha, and DEAD fades
 * fully in Clear until the GameObject is destroyed. OnTriggerStay2D is where weapons, laser
 * barriers and the player push a segment into ZOMBIE or kill the player.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FollowPrevious : MonoBehaviour
{
    public static int CHOOSE_POINT = 0;
    public static float MAX_SCALE = 0.7f;
    public static float BOUNCE = 4;
    /// <summary>
    /// Bounce phase constants: 4π for four half-waves of the bounce over one second, and a 1.5π
    /// offset that turns the cosine into a sine starting at zero.
    /// </summary>
    public static float P1_BOUNCE = (float)Math.PI * FollowPrevious.BOUNCE;
    public static float P2_BOUNCE = 1.5f * (float)Math.PI;
    /// <summary>
    /// Seconds between screen-border checks in Update.
    /// </summary>
    public static float BORDER_CHECK_TTL = 0.3F;
    /// <summary>
    /// Values of state; BORN, LIVE, DEAD and ZOMBIE are compared by Update, Clear and
    /// OnTriggerStay2D.
    /// </summary>
    public static int BORN = 0;
    public static int LIVE = 1;
    public static int DEAD = 2;
    public static int ZOMBIE = 3;
    public static int REACH_POINT = 1;
    public int state;
    int subState;
    public int enemyType;
    public float rotSpeed;
    public int score;
    /// <summary>
    /// Set once the segment is first found inside the play limits, so a segment spawned off screen
    /// is not flagged as out before it ever enters.
    /// </summary>
    public bool hasBecameVisible;
    public float liveRadius;
    public float hyperlightRadius;
    /// <summary>
    /// Spacing kept to previousTransform; Follow moves the segment only when it is farther than
    /// this.
    /// </summary>
    public float distanceFromPrevious;
    public bool isTail;
    /// <summary>
    /// Per-segment hit counter for boss segments, loaded from Mid2Manager.BOSS_HP in InitBoss and
    /// reduced by one per hit.
    /// </summary>
    int bossHP;
    float rotateSpeed;
    float shootTimer;
    float shootTimerTTL;
    public float deltaShootX;
    public float deltaShootY;
    public bool isOut;
    /// <summary>
    /// Bounce progress in seconds, shared by Bounce and BounceBoss and reset to 0 when either
    /// finishes.
    /// </summary>
    float t;
    Vector3 tmpVec;
    Vector3 dirVector;
    /// <summary>
    /// Accumulates time for the border check; the value -1 marks a non-boss segment that left the
    /// screen and selects the fastest fade rate in Update and Clear.
    /// </summary>
    float timerBorderCheck;
    Vector3 nextPoint;
    Color currentColor;
    public Sprite enemyWhiteSprite;
    public Transform previousTransform;
    Transform playerTransform;
    Transform bossParent;
    SpriteRenderer enemyRenderer;
    Transform enemyTransform;
    CircleCollider2D enemyCollider;
    public SpriteRenderer cannonRenderer;
    public SpriteRenderer enemyStrokeRenderer;
    public Transform explosionFXPrefab;
    public Transform explosionFX01Prefab;
    public Transform explosionFX02Prefab;
    public Transform eST6Prefab;

    /// <summary>
    /// Default firing interval, replaced with a random value by InitBoss.
    /// </summary>
    public FollowPrevious()
    {
        shootTimerTTL = 0.6f;
    }

    /// <summary>
    /// Resets the segment to BORN and picks collision radii from the snake type and isTail, so
    /// isTail must be set before this call; types other than SNK_1, SNK_2 and SNK_3 keep whatever
    /// radii they had. The renderer is looked up with GetComponentInChildren, which also accepts
    /// one on this object.
    /// </summary>
    public virtual void Init(int ety)
    {
        state = FollowPrevious.BORN;
        enemyType = ety;
        hasBecameVisible = false;
        timerBorderCheck = 0;
        isOut = false;
        enemyRenderer = (SpriteRenderer)GetComponentInChildren(typeof(SpriteRenderer));
        enemyTransform = (Transform)GetComponent(typeof(Transform));
        enemyCollider = (CircleCollider2D)GetComponent(typeof(CircleCollider2D));
        if (enemyType == EnemySnake.SNK_1)
        {
            if (isTail)
            {
                liveRadius = 0.7f;
                hyperlightRadius = 0.9f;
            }
            else
            {
                liveRadius = 0.5f;
                hyperlightRadius = 0.6f;
            }
        }
        else if (enemyType == EnemySnake.SNK_2)
        {
            if (isTail)
            {
                liveRadius = 1;
                hyperlightRadius = 1.2f;
            }
            else
            {
                liveRadius = 0.5f;
                hyperlightRadius = 0.6f;
            }
        }
        else if (enemyType == EnemySnake.SNK_3)
        {
            if (isTail)
            {
                liveRadius = 1;
                hyperlightRadius = 1.2f;
            }
            else
            {
                liveRadius = 0.5f;
                hyperlightRadius = 0.6f;
                // Fade code in Update and Clear writes currentColor again each time it runs,
                // replacing this half-alpha grey.
                currentColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            }
        }

        dirVector = Vector3.zero;
    }

    /// <summary>
    /// Prepares a mid-boss segment: stores the player transform for aiming, loads hit points and
    /// score from Mid2Manager, and randomises the firing interval between 0.3 and 1.3 seconds. The
    /// renderer must sit on this object and the transform must have a parent and a grandparent,
    /// since the grandparent becomes bossParent for explosion effects.
    /// </summary>
    public virtual void InitBoss(Transform plt)
    {
        state = FollowPrevious.BORN;
        playerTransform = plt;
        enemyType = EnemySnake.SNK_MID_BOSS;
        hasBecameVisible = false;
        timerBorderCheck = 0;
        isOut = false;
        enemyRenderer = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
        enemyTransform = (Transform)GetComponent(typeof(Transform));
        enemyCollider = (CircleCollider2D)GetComponent(typeof(CircleCollider2D));
        bossHP = Mid2Manager.BOSS_HP;
        bossParent = enemyTransform.parent.parent;
        rotateSpeed = 0;
        // Starting shootTimer at the full interval makes the first shot fire on the first frame
        // that shooting is enabled, because one frame's time then pushes it to or past the
        // interval.
        shootTimerTTL = UnityEngine.Random.Range(0.3F, 1.3F);
        shootTimer = shootTimerTTL;
        if (isTail)
        {
            subState = BossCommon.NONE;
            liveRadius = 0.8f;
            hyperlightRadius = 1.0f;
            score = Mid2Manager.BOSS_SCORE;
        }
        else
        {
            subState = BossCommon.NONE;
            liveRadius = 1f;
            hyperlightRadius = 1.3f;
            score = Mid2Manager.BOSS_SCORE;
        }

        dirVector = Vector3.zero;
    }

    /// <summary>
    /// Per-frame state machine: BORN bounces, LIVE and ZOMBIE follow (with fading in ZOMBIE) and
    /// check the border, DEAD calls Clear every frame until the object is destroyed.
    /// </summary>
    public virtual void Update()
    {
        if (LoopHandler.gameInPause)
        {
          return;
        }

        float deltaTime = Time.deltaTime;
        // Caps the frame time at 1/16 second, so a 0.2 s hitch turns the boss cannon by at most
        // 0.0625 × rotateSpeed degrees; Follow, Bounce and Clear read Time.deltaTime themselves
        // and do not see this cap.
        if (deltaTime > 0.0625f)
        {
            deltaTime = 0.0625f;
        }

        Vector3 finalAngle;
        float step;
        Vector3 currentShootPoint;
        float angle1;
        float speed;
        if (state == BORN)
        {
            // The boss head already aims at the player during BORN, the same way Follow does, so
            // it starts turning before becoming LIVE.
            if (enemyType == EnemySnake.SNK_MID_BOSS && !isTail)
            {
                finalAngle = new Vector3(0, 0, 0);
                step = 0;
                currentShootPoint = new Vector3(deltaShootX, deltaShootY, 0);
                finalAngle = (playerTransform.position + currentShootPoint - enemyTransform.position).normalized;
                // The cannon points along -up, so the angle is measured against the negated up
                // vector; the negation makes the sign match Rotate's z direction.
                step = -GameUtility.ComputeOrientedAngleSlow2(finalAngle, -enemyTransform.up);
                // Turn speed ramps up by 200 per second and is capped at 500, so after 0.5 s of
                // aiming the head turns at 100 degrees per second.
                rotateSpeed = Mathf.Clamp(rotateSpeed + deltaTime * 200f, 0, 500f);
                angle1 = rotateSpeed * deltaTime;
                if (Mathf.Abs(step) >= angle1)
                {
                    enemyTransform.Rotate(0, 0, Mathf.Sign(step) * angle1);
                }
                else
                {
                    enemyTransform.Rotate(0, 0, step);
                }
            }

            // For boss segments Bounce only switches to LIVE, so BORN lasts one frame for them.
            Bounce();
        }
        else if (state == LIVE || state == ZOMBIE)
        {
            // A ZOMBIE segment keeps following but its body and stroke fade down to alpha 0.5; the
            // boss cannon fades all the way to 0. speed and angle1 are only used here as scratch
            // alpha values.
            if (state == ZOMBIE)
            {
                if (enemyRenderer.color.a > 0.5f)
                {
                    // Fade rate is 1 alpha per second on high graphics quality, 2 per second on
                    // MID_GFX or lower, and 4 per second once timerBorderCheck is -1, so
                    // off-screen segments vanish fastest.
                    if ((LoopHandler.gameGfxQuality > LoopHandler.MID_GFX) && (timerBorderCheck != -1))
                    {
                        speed = enemyRenderer.color.a - deltaTime;
                        currentColor = enemyRenderer.color;
                        enemyRenderer.color = currentColor = new Color(currentColor.r, currentColor.g, currentColor.b, speed);
                    }
                    else if ((LoopHandler.gameGfxQuality <= LoopHandler.MID_GFX) && (timerBorderCheck != -1))
                    {
                        angle1 = enemyRenderer.color.a - deltaTime * 2;
                        currentColor = enemyRenderer.color;
                        enemyRenderer.color = currentColor = new Color(currentColor.r, currentColor.g, currentColor.b, angle1);
                    }
                    else
                    {
                        angle1 = enemyRenderer.color.a - deltaTime * 4;
                        currentColor = enemyRenderer.color;
                        enemyRenderer.color = currentColor = new Color(currentColor.r, currentColor.g, currentColor.b, angle1);
                    }

                    // Clamp to exactly 0.5 so the outer alpha > 0.5 test stops further fading; for
                    // example alpha 0.52 minus 0.05 gives 0.47, which is raised back to 0.5.
                    if (enemyRenderer.color.a < 0.5f)
                    {
                        speed = 0.5f;
                        currentColor = enemyRenderer.color;
                        enemyRenderer.color = currentColor = new Color(currentColor.r, currentColor.g, currentColor.b, speed);
                    }
                }

                // The stroke renderer is optional and fades by the same rules as the body.
                if (enemyStrokeRenderer != null)
                {
                    if (enemyStrokeRenderer.color.a > 0.5f)
                    {
                        if ((LoopHandler.gameGfxQuality > LoopHandler.MID_GFX) && (timerBorderCheck != -1))
                        {
                            speed = enemyStrokeRenderer.color.a - deltaTime;
                            currentColor = enemyStrokeRenderer.color;
                            enemyStrokeRenderer.color = currentColor = new Color(currentColor.r, currentColor.g, currentColor.b, speed);
                        }
                        else if ((LoopHandler.gameGfxQuality <= LoopHandler.MID_GFX) && (timerBorderCheck != -1))
                        {
                            angle1 = enemyStrokeRenderer.color.a - deltaTime * 2;
                            currentColor = enemyStrokeRenderer.color;
                            enemyStrokeRenderer.color = currentColor = new Color(currentColor.r, currentColor.g, currentColor.b, angle1);
                        }
                        else
                        {
                            angle1 = enemyStrokeRenderer.color.a - deltaTime * 4;
                            currentColor = enemyStrokeRenderer.color;
                            enemyStrokeRenderer.color = currentColor = new Color(currentColor.r, currentColor.g, currentColor.b, angle1);
                        }

                        if (enemyStrokeRenderer.color.a < 0.5f)
                        {
                            speed = 0.5f;
                            currentColor = enemyStrokeRenderer.color;
                            enemyStrokeRenderer.color = currentColor = new Color(currentColor.r, currentColor.g, currentColor.b, speed);
                        }
                    }
                }

                // Only the non-tail boss segment has a cannon renderer; it fades to fully
                // transparent, not to half.
                if (enemyType == EnemySnake.SNK_MID_BOSS && !isTail)
                {
                    if (cannonRenderer.color.a > 0)
                    {
                        if ((LoopHandler.gameGfxQuality > LoopHandler.MID_GFX) && (timerBorderCheck != -1))
                        {
                            speed = cannonRenderer.color.a - deltaTime;
                            currentColor = cannonRenderer.color;
                            cannonRenderer.color = currentColor = new Color(currentColor.r, currentColor.g, currentColor.b, speed);
                        }
                        else if ((LoopHandler.gameGfxQuality <= LoopHandler.MID_GFX) && (timerBorderCheck != -1))
                        {
                            angle1 = cannonRenderer.color.a - deltaTime * 2f;
                            currentColor = cannonRenderer.color;
                            cannonRenderer.color = currentColor = new Color(currentColor.r, currentColor.g, currentColor.b, angle1);
                        }
                        else
                        {
                            angle1 = cannonRenderer.color.a - deltaTime * 4f;
                            currentColor = cannonRenderer.color;
                            cannonRenderer.color = currentColor = new Color(currentColor.r, currentColor.g, currentColor.b, angle1);
                        }

                        if (cannonRenderer.color.a < 0)
                        {
                            speed = 0;
                            currentColor = cannonRenderer.color;
                            cannonRenderer.color = currentColor = new Color(currentColor.r, currentColor.g, currentColor.b, speed);
                        }
                    }
                }
            }
            
            
          // Followers move and turn before the hit bounce and border check run.
          Follow();

          // A boss segment hit by the player is in DAMAGED_PHASE_1 for one second of bounce;
          // clearing it afterwards lets the next hit count.
          if (enemyType == EnemySnake.SNK_MID_BOSS && subState == BossCommon.DAMAGED_PHASE_1)
          {
            if (BounceBoss())
            {
              subState = BossCommon.NONE;
            }
          }

          // Once isOut is true the border check stops, so a -1 sentinel in timerBorderCheck is
          // never overwritten.
          if (isOut == false)
            {
                timerBorderCheck = timerBorderCheck + deltaTime;
                if (timerBorderCheck >= FollowPrevious.BORDER_CHECK_TTL)
                {
                    // Subtracting the interval rather than zeroing keeps leftover time, so checks
                    // stay on a 0.3 s rhythm.
                    timerBorderCheck = timerBorderCheck - FollowPrevious.BORDER_CHECK_TTL;
                    var posX = enemyTransform.position.x;
                    var X = posX;
                    var posY = enemyTransform.position.y;
                    var Y = posY;
                    // The play area is the box from -X_LIMIT to X_LIMIT and -Y_LIMIT to Y_LIMIT
                    // around the origin; a segment outside it only counts as out after it has been
                    // seen inside.
                    if (X > InGameHandler.X_LIMIT || posX < -InGameHandler.X_LIMIT || Y > InGameHandler.Y_LIMIT || posY < -InGameHandler.Y_LIMIT)
                    {
                        if (hasBecameVisible)
                        {
                            if (enemyType != EnemySnake.SNK_MID_BOSS)
                            {
                              // Boss segments are flagged as out but keep their timer, so they do
                              // not switch to the fastest fade rate.
                              timerBorderCheck = -1;
                            }

                            isOut = true;
                        }
                    }
                    else if (!hasBecameVisible)
                    {
                        // First check inside the limits marks the segment visible, arming the
                        // out-of-bounds test above.
                        hasBecameVisible = true;
                    }
                }
            }
        }
        else if (state == DEAD)
        {
            Clear();
        }
    }

    /// <summary>
    /// Starts and continues the final fade-out; Update calls it every frame while DEAD. A BORN or
    /// LIVE segment loses its collider and turns white (boss segments by colour, others by swapping
    /// to enemyWhiteSprite) before fading, while a ZOMBIE one, already stripped, just switches to
    /// DEAD.
    /// </summary>
    public virtual void Clear()
    {
        if ((state != FollowPrevious.DEAD) && (state != ZOMBIE))
        {
            state = FollowPrevious.DEAD;
            Destroy(enemyCollider);
            if (enemyType == EnemySnake.SNK_MID_BOSS)
            {
                enemyRenderer.color = Color.white;
            }
            else
            {
                enemyRenderer.sprite = enemyWhiteSprite;
            }
        }
        else if (state == ZOMBIE)
        {
            state = FollowPrevious.DEAD;
        }

        float alpha;
        // Same three fade rates as the ZOMBIE fade in Update, but with no 0.5 floor, so the body
        // fades to fully transparent.
        if ((LoopHandler.gameGfxQuality > LoopHandler.MID_GFX) && (timerBorderCheck != -1))
        {
            alpha = enemyRenderer.color.a - Time.deltaTime;
            currentColor = enemyRenderer.color;
            enemyRenderer.color = currentColor = new Color(currentColor.r, currentColor.g, currentColor.b, alpha);
        }
        else if ((LoopHandler.gameGfxQuality <= LoopHandler.MID_GFX) && (timerBorderCheck != -1))
        {
            alpha = enemyRenderer.color.a - Time.deltaTime * 2;
            currentColor = enemyRenderer.color;
            enemyRenderer.color = currentColor = new Color(currentColor.r, currentColor.g, currentColor.b, alpha);
        }
        else
        {
            alpha = enemyRenderer.color.a - Time.deltaTime * 4;
            currentColor = enemyRenderer.color;
            enemyRenderer.color = currentColor = new Color(currentColor.r, currentColor.g, currentColor.b, alpha);
        }

        if (enemyStrokeRenderer != null)
        {
            if ((LoopHandler.gameGfxQuality > LoopHandler.MID_GFX) && (timerBorderCheck != -1))
            {
                alpha = enemyStrokeRenderer.color.a - Time.deltaTime;
                currentColor = enemyStrokeRenderer.color;
                enemyStrokeRenderer.color = currentColor = new Color(currentColor.r, currentColor.g, currentColor.b, alpha);
            }
            else if ((LoopHandler.gameGfxQuality <= LoopHandler.MID_GFX) && (timerBorderCheck != -1))
            {
                alpha = enemyStrokeRenderer.color.a - Time.deltaTime * 2;
                currentColor = enemyStrokeRenderer.color;
                enemyStrokeRenderer.color = currentColor = new Color(currentColor.r, currentColor.g, currentColor.b, alpha);
            }
            else
            {
                alpha = enemyStrokeRenderer.color.a - Time.deltaTime * 4;
                currentColor = enemyStrokeRenderer.color;
                enemyStrokeRenderer.color = currentColor = new Color(currentColor.r, currentColor.g, currentColor.b, alpha);
            }
        }

        // The boss cannon fades too and is clamped at 0, but it does not decide when the object is
        // destroyed.
        if (enemyType == EnemySnake.SNK_MID_BOSS && !isTail)
        {
            if (cannonRenderer.color.a > 0)
            {
                if ((LoopHandler.gameGfxQuality > LoopHandler.MID_GFX) && (timerBorderCheck != -1))
                {
                    alpha = cannonRenderer.color.a - Time.deltaTime;
                    currentColor = cannonRenderer.color;
                    cannonRenderer.color = currentColor = new Color(currentColor.r, currentColor.g, currentColor.b, alpha);
                }
                else if ((LoopHandler.gameGfxQuality <= LoopHandler.MID_GFX) && (timerBorderCheck != -1))
                {
                    alpha = cannonRenderer.color.a - Time.deltaTime * 2f;
                    currentColor = cannonRenderer.color;
                    cannonRenderer.color = currentColor = new Color(currentColor.r, currentColor.g, currentColor.b, alpha);
                }
                else
                {
                    alpha = cannonRenderer.color.a - Time.deltaTime * 4f;
                    currentColor = cannonRenderer.color;
                    cannonRenderer.color = currentColor = new Color(currentColor.r, currentColor.g, currentColor.b, alpha);
                }

                if (cannonRenderer.color.a < 0)
                {
                    alpha = 0;
                    currentColor = cannonRenderer.color;
                    cannonRenderer.color = currentColor = new Color(currentColor.r, currentColor.g, currentColor.b, alpha);
                }
            }
        }

        // Without a stroke renderer the object is destroyed once the body alpha reaches 0; with
        // one, both body and stroke must reach 0.
        if (enemyStrokeRenderer == null)
        {
            if (enemyRenderer.color.a <= 0)
            {
                Destroy(gameObject);
                return;
            }
        }

        if (enemyStrokeRenderer != null)
        {
            if (enemyRenderer.color.a <= 0)
            {
                if (enemyStrokeRenderer.color.a <= 0)
                {
                    Destroy(gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Runs for every frame a collider overlaps this trigger, so each branch checks state to act
    /// once: boss segments take hits only from an invincible player and otherwise hurt the player,
    /// while ordinary segments die to laser barriers, weapons, an invincible player or a shielded
    /// player.
    /// </summary>
    public virtual void OnTriggerStay2D(Collider2D other)
    {
        if (enemyType == EnemySnake.SNK_MID_BOSS)
        {
            // Boss segments ignore laser barriers entirely.
            if (other.CompareTag(InGameHandler.LASER_BARRIER_TAG))
            {
                return;
            }

            if (other.CompareTag(InGameHandler.PLAYER_TAG))
            {
                // The player damages the boss only while hyper-lit, in panic-mega, or live with
                // post-hyper invincibility.
                if ((PlayerHandler.state == PlayerHandler.HYPER_LIGHT) || (PlayerHandler.state == PlayerHandler.PANIC_MEGA) || (PlayerHandler.state == PlayerHandler.LIVE && PlayerHandler.postHyperInvincible))
                {
                    if (state == LIVE)
                    {
                        if (subState != BossCommon.DAMAGED_PHASE_1)
                        {
                            // Entering DAMAGED_PHASE_1 blocks further damage on later overlap
                            // frames until BounceBoss finishes and Update sets subState back to
                            // NONE; during that time the contact falls through to the checks
                            // below, which need a vulnerable player and so do nothing here.
                            subState = BossCommon.DAMAGED_PHASE_1;
                            bossHP--;
                            Transform fxa = null;
                            // At zero hit points the segment scores, becomes ZOMBIE and loses its
                            // collider; otherwise only the smaller hit explosion and sound play.
                            // Both effects are parented to bossParent.
                            if (bossHP == 0)
                            {
                                ScoreHandler.ComputeScore(score, false, true);
                                state = ZOMBIE;
                                Destroy(enemyCollider); 
                                enemyRenderer.color = Color.white;
                                fxa = (Transform)Instantiate(explosionFX01Prefab, enemyTransform.position, explosionFX01Prefab.rotation);
                                fxa.parent = bossParent;
                                if (LoopHandler.gameSoundsFXOn != 0) AudioManager.PlaySoundFX(AudioManager.BOSS_MID_EXPLODE);
                            }
                            else
                            {
                                fxa = (Transform)Instantiate(explosionFX02Prefab, enemyTransform.position, explosionFX02Prefab.rotation);
                                fxa.parent = bossParent;
                                if (LoopHandler.gameSoundsFXOn != 0) AudioManager.PlaySoundFX(AudioManager.BOSS_CORE_HIT);
                            }

                            return;
                        }
                    }
                }

                // A vulnerable player touching the boss with an active shield pops the shield
                // (unless the player is a ghost); the boss segment itself is not harmed.
                if (state == LIVE && PlayerHandler.state == PlayerHandler.LIVE && !PlayerHandler.postHyperInvincible && state == LIVE)
                {
                    if (ShieldFXHandler.state == ShieldFXHandler.BORN || ShieldFXHandler.state == ShieldFXHandler.LIVE && state == LIVE)
                    {
                        if (!PlayerHandler.isGhost)
                        {
                          ShieldFXHandler.subState = ShieldFXHandler.TO_EXPLODE;
                        }

                        return;
                    }
                }

                // Without a shield, a vulnerable non-ghost player is killed by the contact.
                if (state == LIVE && PlayerHandler.state == PlayerHandler.LIVE && !PlayerHandler.postHyperInvincible && state == LIVE)
                {
                    if (!PlayerHandler.isGhost)
                    {
                      PlayerHandler.state = PlayerHandler.DEAD;
                    }
                }
            }
        }
        else
        {
            // Seeker search areas are detection triggers, not hits, so they are ignored.
            if (other.CompareTag(InGameHandler.SEEKER_SEARCH_TAG))
            {
                return;
            }

            if (other.CompareTag(InGameHandler.ENEMY_SEEKER_SEARCH_TAG))
            {
                return;
            }

            // Laser barriers are recognised by their LaserBarrier component rather than a tag, and
            // only a LIVE barrier destroys a LIVE segment; any barrier contact ends the handling
            // here.
            LaserBarrier stLB = (LaserBarrier)other.GetComponent(typeof(LaserBarrier));
            if ((stLB != null) && (state == LIVE))
            {
                if (stLB.state == LaserBarrier.LIVE)
                {
                    DestroyEnemy(true);
                    if (LoopHandler.gameSoundsFXOn != 0) AudioManager.PlaySoundFX(AudioManager.ENEMY_LASER_EXPLODE);
                }

                return;
            }

            // Weapon hits count only after BORN, so a segment is immune during its entry bounce
            // but still consumes the contact through the return.
            if (other.CompareTag(InGameHandler.WEAPON_TAG))
            {
                if (state != BORN)
                {
                    DestroyEnemy(true);
                    if (LoopHandler.gameSoundsFXOn != 0) AudioManager.PlaySoundFX(AudioManager.ENEMY_EXPLODE);
                }

                return;
            }

            // Machine-gun bullets and seeker missiles are removed as well as the segment.
            if (other.CompareTag(InGameHandler.WEAPON_MGUN_TAG))
            {
                if (state != BORN)
                {
                    MachineGunFXHandler mgH = (MachineGunFXHandler)other.GetComponent(typeof(MachineGunFXHandler));
                    mgH.DestroyBullet();
                    DestroyEnemy(true);
                    if (LoopHandler.gameSoundsFXOn != 0) AudioManager.PlaySoundFX(AudioManager.ENEMY_EXPLODE);
                }

                return;
            }

            if (other.CompareTag(InGameHandler.WEAPON_MISSLE_TAG))
            {
                if (state != BORN)
                {
                    SeekerMissleFXHandler sLH = (SeekerMissleFXHandler)other.GetComponent(typeof(SeekerMissleFXHandler));
                    sLH.DestroyBullet();
                    DestroyEnemy(true);
                    if (LoopHandler.gameSoundsFXOn != 0) AudioManager.PlaySoundFX(AudioManager.ENEMY_EXPLODE);
                }

                return;
            }

            // The virus weapon is told where the segment died through DestroyVirus, after the
            // segment itself is destroyed.
            if (other.CompareTag(InGameHandler.WEAPON_VIRUS_TAG))
            {
                if (state != BORN)
                {
                    DestroyEnemy(true);
                    VirusFXHandler vH = (VirusFXHandler)other.GetComponent(typeof(VirusFXHandler));
                    vH.DestroyVirus(enemyTransform.position);
                    if (LoopHandler.gameSoundsFXOn != 0) AudioManager.PlaySoundFX(AudioManager.ENEMY_EXPLODE);
                }

                return;
            }

            // An invincible player destroys an ordinary LIVE segment on contact.
            if ((PlayerHandler.state == PlayerHandler.HYPER_LIGHT) || (PlayerHandler.state == PlayerHandler.PANIC_MEGA) || (PlayerHandler.state == PlayerHandler.LIVE && PlayerHandler.postHyperInvincible))
            {
                if (state == LIVE)
                {
                    DestroyEnemy(true);
                    if (LoopHandler.gameSoundsFXOn != 0) AudioManager.PlaySoundFX(AudioManager.ENEMY_EXPLODE);
                    return;
                }
            }

            // A shield absorbs the contact: it is set to explode (unless the player is a ghost)
            // and the segment is destroyed as well.
            if (PlayerHandler.state == PlayerHandler.LIVE && !PlayerHandler.postHyperInvincible && state == LIVE)
            {
                if (ShieldFXHandler.state == ShieldFXHandler.BORN || ShieldFXHandler.state == ShieldFXHandler.LIVE)
                {
                    if (!PlayerHandler.isGhost)
                    {
                      ShieldFXHandler.subState = ShieldFXHandler.TO_EXPLODE;
                    }

                    DestroyEnemy(true);
                    if (LoopHandler.gameSoundsFXOn != 0) AudioManager.PlaySoundFX(AudioManager.ENEMY_EXPLODE);
                    return;
                }
            }

            // With no shield, a vulnerable non-ghost player dies on contact with a LIVE segment.
            if (PlayerHandler.state == PlayerHandler.LIVE && !PlayerHandler.postHyperInvincible && state == LIVE)
            {
                if (!PlayerHandler.isGhost)
                {
                  PlayerHandler.state = PlayerHandler.DEAD;
                }
            }
        }
    }

    /// <summary>
    /// Turns an ordinary segment into a ZOMBIE: collider removed, white sprite shown, and
    /// optionally an explosion parented to the segment's parent. On the N3DS platform the
    /// explosion's legacy ParticleEmitter is set to emit exactly 15 particles.
    /// </summary>
    void DestroyEnemy(bool particles)
    {
        state = ZOMBIE;
        Destroy(enemyCollider);
        enemyRenderer.sprite = enemyWhiteSprite;
        if (particles)
        {
            Transform fxa = (Transform)Instantiate(explosionFXPrefab, enemyTransform.position, explosionFXPrefab.rotation);
            fxa.parent = enemyTransform.parent;
            ParticleEmitter fxp = null;
            if (LoopHandler.devicePlatform == LoopHandler.PLATFORM_N3DS)
            {
                fxp = (ParticleEmitter)fxa.GetComponent(typeof(ParticleEmitter));
                fxp.minEmission = 15f;
                fxp.maxEmission = 15f;
            }
        }
    }

    /// <summary>
    /// Keeps the segment distanceFromPrevious behind previousTransform, then runs the boss extras:
    /// alpha pulse while LIVE, and for the head, aiming and shooting at the player.
    /// </summary>
    public virtual void Follow()
    {
        float deltaTime = Time.deltaTime;
        this.dirVector = this.previousTransform.position - this.enemyTransform.position;
        float distance = dirVector.magnitude;
        // Nothing moves while the segment is within spacing; the segment never moves backward to
        // open a gap.
        if (!(distance <= this.distanceFromPrevious))
        {
            this.dirVector = dirVector.normalized;
            // The heading turns toward the previous segment by at most rotSpeed × deltaTime
            // degrees per frame, so with rotSpeed 180 at 60 fps a 10 degree turn is capped at 3
            // degrees.
            float angleToPrevious = -GameUtility.ComputeOrientedAngleSlow2(this.dirVector, this.enemyTransform.up);
            float maxStep;
            if (angleToPrevious != 0)
            {
                maxStep = this.rotSpeed * deltaTime;
                if (System.Math.Abs(angleToPrevious) > maxStep)
                {
                    this.enemyTransform.Rotate(0, 0, Mathf.Sign(angleToPrevious) * maxStep);
                }
                else
                {
                    this.enemyTransform.Rotate(0, 0, angleToPrevious);
                }
            }

            // Movement is along the direction to the previous segment, not the current heading,
            // and covers exactly the excess: 3 units away with spacing 1 moves 2 units, landing at
            // the spacing.
            float moveDistance = distance - this.distanceFromPrevious;
            dirVector *= moveDistance;
            this.enemyTransform.position = this.enemyTransform.position + dirVector;
        }

        // Boss segments pulse between alpha 0.4 and 1.0: PingPong of time × 2 over 0.6 goes 0 to
        // 0.6 and back every 0.6 seconds.
        if (enemyType == EnemySnake.SNK_MID_BOSS)
        {
            if (state == LIVE)
            {
                currentColor = enemyRenderer.color;
                float alpha = (0.4F + Mathf.PingPong(Time.time * 2f, 0.6f));
                enemyRenderer.color = currentColor = new Color(currentColor.r, currentColor.g, currentColor.b, alpha);
            }

            // Same cannon aiming as in the BORN branch of Update, aimed at the player position
            // plus the deltaShootX and deltaShootY offset.
            if (!isTail)
            {
                Vector3 finalAngle = new Vector3(0, 0, 0);
                float step = 0;
                Vector3 currentShootPoint = new Vector3(deltaShootX, deltaShootY, 0);
                finalAngle = (playerTransform.position + currentShootPoint - enemyTransform.position).normalized;
                step = -GameUtility.ComputeOrientedAngleSlow2(finalAngle, -enemyTransform.up);
                rotateSpeed = Mathf.Clamp(rotateSpeed + deltaTime * 200f, 0, 500f);
                float angle = rotateSpeed * deltaTime;
                if (Mathf.Abs(step) >= angle)
                {
                    enemyTransform.Rotate(0, 0, Mathf.Sign(step) * angle);
                }
                else
                {
                    enemyTransform.Rotate(0, 0, step);
                }

                if (playerTransform != null)
                {
                    if (state != ZOMBIE)
                    {
                        // Firing needs a player, a non-ZOMBIE segment, and Mid2Manager.shootNow;
                        // shootTimer only advances while all three hold.
                        if (Mid2Manager.shootNow)
                        {
                            shootTimer = shootTimer + deltaTime;
                            if (shootTimer >= shootTimerTTL)
                            {
                                // The bullet spawns 1.5 units out along the cannon direction
                                // (-up), turned 180 degrees, parented to the boss grandparent, and
                                // started as a LIVE ST_6 enemy moving at speed 20.
                                Transform tmpShootT = (Transform)Instantiate(eST6Prefab, enemyTransform.position - (enemyTransform.up * 1.5f), enemyTransform.rotation);
                                tmpShootT.Rotate(0, 0, 180f);
                                tmpShootT.parent = enemyTransform.parent.parent;
                                EnemyStandard tmpST = (EnemyStandard)tmpShootT.GetComponent(typeof(EnemyStandard));
                                tmpST.InitEnemy(playerTransform, EnemyStandard.ST_6, EnemyStandard.MOVE_OUTER, false);
                                tmpST.state = EnemyStandard.LIVE;
                                tmpST.speed = 20f;
                                // Keeping the remainder holds the rate steady: with a 0.6 s
                                // interval and a timer at 0.62, the next shot comes 0.58 s later.
                                shootTimer = (shootTimer - shootTimerTTL);
                                if (LoopHandler.gameSoundsFXOn != 0) AudioManager.PlaySoundFX(AudioManager.BOSS_SHOOT);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Entry animation for ordinary segments: over one second the x and y scale wobbles above its
    /// final size with decaying amplitude, then settles and the segment becomes LIVE; z stays at
    /// the final size throughout. Boss segments skip straight to LIVE.
    /// </summary>
    void Bounce()
    {
        float finalScale;
        finalScale = 0;
        if (enemyType == EnemySnake.SNK_MID_BOSS)
        {
            state = LIVE;
            return;
        }

        // Tail segments of SNK_1 and SNK_2 settle at 1.3 scale; SNK_3 tails and all heads settle
        // at 1.
        if (isTail && enemyType != EnemySnake.SNK_3)
        {
            finalScale = 1.3f;
        }
        else
        {
            finalScale = 1f;
        }

        t = t + Time.deltaTime;
        if (t < 1)
        {
            float tmp1 = P1_BOUNCE * t;
            float tmp2 = P2_BOUNCE;
            // cos(4πt + 1.5π) equals sin(4πt), so the absolute value gives four humps; at t =
            // 0.125 the scale is 1 + 0.7 × 0.875 = 1.6125 for a final scale of 1, and at t = 0 and
            // t = 0.25 it is exactly the final scale.
            float tmp3 = Mathf.Cos(tmp1 + tmp2) * (FollowPrevious.MAX_SCALE * (1 - t));
            if (tmp3 < 0)
            {
                tmp3 = -tmp3;
            }

            tmp3 = tmp3 + finalScale;
            tmpVec.x = tmp3;
            tmpVec.y = tmp3;
            tmpVec.z = finalScale;
            enemyTransform.localScale = tmpVec;
        }
        else
        {
            // Resetting t lets the shared timer start from zero for the next bounce.
            t = 0;
            state = LIVE;
            tmpVec.x = finalScale;
            tmpVec.y = finalScale;
            tmpVec.z = finalScale;
            enemyTransform.localScale = tmpVec;
        }
    }

    /// <summary>
    /// Hit bounce for boss segments, using Mid2Manager.MAX_SCALE as amplitude around scale 1; it
    /// returns false while animating and true on the frame it finishes, which is when Update clears
    /// DAMAGED_PHASE_1.
    /// </summary>
    bool BounceBoss()
    {
        t = t + Time.deltaTime;
        if (t < 1)
        {
            float tmp1 = P1_BOUNCE * t;
            float tmp2 = P2_BOUNCE;
            float tmp3 = Mathf.Cos(tmp1 + tmp2) * (Mid2Manager.MAX_SCALE * (1 - t));
            if (tmp3 < 0)
            {
                tmp3 = -tmp3;
            }

            tmp3 = tmp3 + 1f;
            tmpVec.x = tmp3;
            tmpVec.y = tmp3;
            tmpVec.z = 1f;
            enemyTransform.localScale = tmpVec;
            return false;
        }
        else
        {
            // Scale is forced to exactly 1 on completion, so a frame that overshoots t = 1 leaves
            // no leftover wobble.
            t = 0;
            tmpVec.x = 1f;
            tmpVec.y = 1f;
            tmpVec.z = 1f;
            enemyTransform.localScale = tmpVec;
            return true;
        }
    }
}
