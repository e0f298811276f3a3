/*
 * Drives one enemy through a BORN, LIVE and DEAD lifecycle, one step per frame. InitEnemy must run
 * first: it caches the Transform, SpriteRenderer and CircleCollider2D and sets speed, radii, score
 * and start direction for the enemy type. While BORN, Update plays the bounce or zoom-in entry;
 * while LIVE, it runs one Move method chosen by moveType, the type's idle animation and border
 * checks; once DEAD, it calls ClearEnemy each frame until the fade ends and the GameObject is
 * destroyed. Hits in OnTriggerStay2D score, kill the enemy or kill the player. Shared counters on
 * EnemyGenerator and on the group scripts are raised and lowered in pairs.
 */
using UnityEngine;

[System.Serializable]
public class EnemyStandard : MonoBehaviour
{

    /// <summary>
    /// Enemy type codes compared against enemyType. Every per-type branch below is an if/else-if
    /// chain, so a value that matches none of them leaves speed, radii and score at whatever they
    /// held before.
    /// </summary>
    public static int ST_1 = 1;
	public static int ST_2 = 2;
	public static int ST_3 = 3;
	public static int ST_4 = 4;
	public static int ST_5 = 5;
	public static int ST_6 = 6;
	public static int ST_7 = 7;
	public static int ST_8 = 8;
	public static int ST_9 = 9;
	/// <summary>
	/// Points per type, copied into score by InitEnemy and passed to ScoreHandler.ComputeScore on a
	/// kill. The laser barrier path doubles them, e.g. 5 becomes 10. ST_6 kills skip ComputeScore
	/// entirely.
	/// </summary>
	public static int SCORE_ST_1 = 2;
	public static int SCORE_ST_2 = 4;
	public static int SCORE_ST_3 = 5;
	public static int SCORE_ST_4 = 3;
	public static int SCORE_ST_5 = 3;
	public static int SCORE_ST_6 = 0;
	public static int SCORE_ST_7 = 1;
	public static int SCORE_ST_8 = 6;
	public static int SCORE_ST_9 = 7;
	/// <summary>
	/// Movement codes stored in moveType. Update's LIVE branch compares against the values 0
	/// through 6 to pick one Move method per frame.
	/// </summary>
	public static int MOVE_LINEAR = 0;
	public static int MOVE_TOWARDS = 1;
	public static int MOVE_HORIZONTAL = 2;
	public static int MOVE_VERTICAL = 3;
	public static int MOVE_OUTER = 4;
	public static int MOVE_STATIONARY = 5;
	public static int MOVE_CHASE = 6;
	public static int MOVE_ST8 = 7;
	public static float MAX_SCALE = 0.7f;
	public static float MIN_SCALE_ST_3 = 0.8f;
	public static float MIN_SCALE_ST_5 = 0.6f;
	/// <summary>
	/// Bounce scale curve: scale = 1 + |cos(P1_BOUNCE·t + P2_BOUNCE)| · MAX_SCALE · (1 − t) for t
	/// in [0, 1). P1_BOUNCE is 4π, so the phase runs through two full turns in one second while the
	/// amplitude shrinks linearly to zero.
	/// </summary>
	public static float BOUNCE = 4f;
	/// <summary>
	/// Worked value: at t = 0.125 the phase is 0.5π + 1.5π = 2π, cos is 1, amplitude is 0.7 · 0.875
	/// = 0.6125, so scale is about 1.61. At t = 0 the phase is 1.5π, cos is 0, and scale starts at
	/// exactly 1.
	/// </summary>
	public static float P1_BOUNCE = Mathf.PI * BOUNCE;
	public static float P2_BOUNCE = 1.5f * Mathf.PI;
	/// <summary>
	/// Values for scaleState and rotateState. They share one numbering, but each set is stored in
	/// its own field.
	/// </summary>
	public static int SCALE_UP = 0;
	public static int SCALE_DW = 1;
	public static int ROTATE_FW = 2;
	public static int ROTATE_BW = 3;
	/// <summary>
	/// ST_4 wobble: the enemy turns at 175 degrees per second and reverses once currentRot passes
	/// ±15. A swing from −15 to +15 therefore takes about 30 / 175 ≈ 0.17 s.
	/// </summary>
	public static float MAX_ROTATION = 15f;
	public static float ROTATION_SPEED = 175f;
	/// <summary>
	/// Rates at which the x scale changes per second in AnimateEnemyType, for ST_3 and ST_5.
	/// </summary>
	public static float SCALE_SPEED_ST_3 = 1f;
	public static float SCALE_SPEED_ST_5 = 5f;
	/// <summary>
	/// For ST_9, shootTimerTTL starts at SHOOT_TIMER_MAX_TTL and shrinks by 0.1 per second of
	/// TARGET_FOUND time down to SHOOT_TIMER_TTL. From 1 s it reaches 0.3 s after 7 s. Other types
	/// keep 0.3 from the constructor.
	/// </summary>
	public static float SHOOT_TIMER_TTL = 0.3f;
	public static float SHOOT_TIMER_MAX_TTL = 1f;

	/// <summary>
	/// Seconds between border checks in Update. ST_6 uses 0.3 − 0.25 = 0.05 and ST_8 uses 3.
	/// </summary>
	public static float BORDER_CHECK_TTL = 0.3f;

	/// <summary>
	/// ST_7 stays at full size this many seconds in MoveStationary before it starts shrinking.
	/// </summary>
	public static float STATIONARY_TTL = 4f;

	/// <summary>
	/// subState values used only by MoveChase. They overlap numerically with the lifecycle values
	/// below but live in a different field.
	/// </summary>
	public static int REACH_PLAYER = 0;
	public static int PLAYER_REACHED = 1;
	/// <summary>
	/// Lifecycle values for state. InitEnemy sets BORN, Bounce or ZoomIn lead to LIVE, and
	/// DestroyEnemy or ClearEnemy set DEAD.
	/// </summary>
	public static int LIVE = 1;
	public static int DEAD = 2;
	public static int BORN = 0;


    /// <summary>
    /// Public because spawners write it directly. The projectile spawn code sets LIVE right after
    /// InitEnemy so shots skip the bounce.
    /// </summary>
    public int state;
    private int subState;
    public int enemyType;
    public int moveType;
    /// <summary>
    /// When true, the final removal in ClearEnemy calls RemoveGroupCounterRef to pair with the
    /// increment done in SetGroupCounterRef.
    /// </summary>
    public bool isInGroup;
    public float speed;
    public float rotateSpeed;
    public int score;
    /// <summary>
    /// Becomes true the first time a border check finds the enemy inside the play limits. Until
    /// then, being outside the limits does not clear it, so enemies spawned off-screen can fly in.
    /// </summary>
    public bool hasBecameVisible;
    /// <summary>
    /// Update copies one of these radii into the collider each LIVE frame, depending on the player
    /// state.
    /// </summary>
    public float liveRadius;
    public float hyperlightRadius;
    /// <summary>
    /// Guards the shared EnemyGenerator.numLiveTowardsEnemies count. Each ST_2 or ST_3 subtracts
    /// its own unit at most once across MoveTowards, DestroyEnemy and ClearEnemy until MoveLinear
    /// adds it back.
    /// </summary>
    private bool hasBeenDecreased;
    private float shootTimer;
    /// <summary>
    /// Per-instance shooting interval. The constructor sets 0.3 s, and ST_9 raises it to 1 s in
    /// InitEnemy.
    /// </summary>
    private float shootTimerTTL;
    /// <summary>
    /// Seconds spent in Bounce. Reset to 0 when the bounce ends.
    /// </summary>
    private float t;
    private Vector3 tmpVec;
    /// <summary>
    /// Unit movement direction. Horizontal and vertical movers get it once in InitEnemy; Bounce and
    /// MoveTowards re-aim it at the player each frame; MoveLinear keeps whatever direction was last
    /// set.
    /// </summary>
    private Vector3 dirVector;
    /// <summary>
    /// Set to 4 + Random.Range(0, 5), an integer from 4 to 8 seconds, between MoveTowards drop-out
    /// checks.
    /// </summary>
    private float towardsTTL;
    private float timerTowards;
    private float timerStationary;
    /// <summary>
    /// Accumulates time between border checks. The value −1 marks an enemy removed for leaving the
    /// limits, and ClearEnemy uses it to pick the fastest fade.
    /// </summary>
    private float timerBorderCheck;
    private float timerVisibilityCheck;
    private int scaleState;
    private int rotateState;
    /// <summary>
    /// Net wobble angle applied so far to ST_4, compared against ±MAX_ROTATION.
    /// </summary>
    private float currentRot;
    /// <summary>
    /// In MoveChase: while reaching, an extra arrival tolerance capped at 1; after arriving, the
    /// seconds since arrival.
    /// </summary>
    private float delayTimer;
    /// <summary>
    /// Offset from the player's position that ST_8 steers toward, expressed along the player's
    /// right and up axes.
    /// </summary>
    private Vector3 deltaPos;
    public Sprite enemyWhiteSprite;
    public Sprite eST9CannonWhiteSprite;
    private Transform enemyTransform;
    private SpriteRenderer enemyRenderer;
    public SpriteRenderer eST9CannonRenderer;
    private CircleCollider2D enemyCollider;
    private Transform playerTransform;
    /// <summary>
    /// SetGroupCounterRef fills at most one of these group references. RemoveGroupCounterRef
    /// decrements the first non-null one in the same order.
    /// </summary>
    private EnemyGroupRandom scriptEGRandomLinear;
    private EnemyGroupRandom scriptEGRandomTowards;
    private EnemyGroupRow scriptEGRow;
    private EnemyGroupColumn scriptEGColumn;
    private EnemyGroupSurround scriptEGSurround;
    private EnemyGroupCustoms scriptEGCustoms;
    /// <summary>
    /// Read by ST_8 in MoveChase and by ST_9 in InitEnemy and MoveStationary. Shooting happens only
    /// while its state is TARGET_FOUND.
    /// </summary>
    public EntityCannonHandler entityCannonHandler;
    private Transform entityCannonTransform;
    public Transform explosionFXPrefab;
    /// <summary>
    /// Prefab spawned as a projectile by ST_8 and ST_9. It must carry an EnemyStandard, which is
    /// configured as an ST_6 MOVE_OUTER enemy.
    /// </summary>
    public Transform eST6Prefab;



    /// <summary>
    /// Per-instance defaults set before InitEnemy runs. The zero deltaPos is replaced only for
    /// ST_8.
    /// </summary>
    public EnemyStandard ()
    {
        shootTimerTTL = SHOOT_TIMER_TTL;
        deltaPos = Vector3.zero;
    }

    /// <summary>
    /// Arguments are the player transform, enemy type, move type and group flag. This must be
    /// called before the first Update, which dereferences the cached components and
    /// playerTransform. Orientation for horizontal and vertical movers is set before the per-type
    /// stats.
    /// </summary>
    public virtual void InitEnemy (Transform plt, int ety, int mty, bool iig)
    {
        int int_vec2;
        float float_vec1;
        float float_vec2;
        int int_vec3;
        Vector3 tmp_Vector3b;
        int int_vec4;
        Vector3 tmp_Vector3c;
        int int_vec5;
        Vector3 tmp_Vector3a;
        float float_vec3;
        Vector3 tmp_Vector3e;
        float float_vec4;
        Color tmp_Color1;

        state = BORN;
        playerTransform = plt;
        enemyType = ety;
        moveType = mty;
        isInGroup = iig;
        hasBecameVisible = false;
        timerBorderCheck = BORDER_CHECK_TTL;
        timerVisibilityCheck = 0;
        currentRot = 0;
        // Cached once here. DestroyEnemy, ClearEnemy and MoveStationary destroy the collider and
        // null this field, which is why later code checks enemyCollider for null.
        enemyTransform = (Transform)GetComponent(typeof(Transform));
        enemyRenderer = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
        enemyCollider = (CircleCollider2D)GetComponent(typeof(CircleCollider2D));

        // Horizontal movers head toward the far side of x = 0. Spawned at x = −6, an enemy gets
        // direction +x and z rotation 90; at x = 6, it gets −x and 270. Vertical movers at y ≤ 0
        // go +y with rotation unchanged; above 0 they go −y, turned to 180.
        if (moveType == MOVE_HORIZONTAL)
            if (enemyTransform.position.x <= 0.0f) {
                dirVector.x = 1;
                dirVector.y = 0;
                dirVector.z = 0;

                int_vec3 = 90;
                tmp_Vector3c = enemyTransform.localEulerAngles;
                tmp_Vector3c.z = int_vec3;
                enemyTransform.localEulerAngles = tmp_Vector3c;
            } else {
                dirVector.x = -1;
                dirVector.y = 0;
                dirVector.z = 0;

                int_vec2 = 270;
                tmp_Vector3a = enemyTransform.localEulerAngles;
                tmp_Vector3a.z = int_vec2;
                enemyTransform.localEulerAngles = tmp_Vector3a;
            }
        else if (moveType == MOVE_VERTICAL)
            if (enemyTransform.position.y <= 0.0f) {
                dirVector.x = 0;
                dirVector.y = 1;
                dirVector.z = 0;
            } else {
                dirVector.x = 0;
                dirVector.y = -1;
                dirVector.z = 0;

                int_vec5 = 180;
                tmp_Vector3b = enemyTransform.localEulerAngles;
                tmp_Vector3b.z = int_vec5;
                enemyTransform.localEulerAngles = tmp_Vector3b;
            }

        // One branch per type sets speed, collider radii and score. Types without a movement-speed
        // line keep their previous speed.
        if (enemyType == ST_1) {
            scaleState = SCALE_UP;
            speed = 1;
            liveRadius = 0.5f;
            hyperlightRadius = 1;
            score = SCORE_ST_1;

        } else if (enemyType == ST_2) {
            // Proximity
            speed = 3 + Vector3.Distance (playerTransform.position, enemyTransform.position) * 0.06f;
            liveRadius = 0.5f;
            hyperlightRadius = 1;
            score = SCORE_ST_2;
            timerTowards = 0;
            towardsTTL = 4 + Random.Range (0, 5);
            // Every ST_2 and ST_3 raises the shared chaser count here, whatever its move type. The
            // matching decrement is guarded by hasBeenDecreased.
            EnemyGenerator.numLiveTowardsEnemies++;
            hasBeenDecreased = false;

        } else if (enemyType == ST_3) {
            scaleState = SCALE_DW;
            // Proximity
            speed = 4 + Vector3.Distance (playerTransform.position, enemyTransform.position) * 0.08f;
            liveRadius = 0.5f;
            hyperlightRadius = 1;
            score = SCORE_ST_3;
            timerTowards = 0;
            towardsTTL = 4 + Random.Range (0, 5);
            EnemyGenerator.numLiveTowardsEnemies++;
            hasBeenDecreased = false;

        } else if (enemyType == ST_4) {
            rotateState = ROTATE_FW;
            speed = 3.5f;
            liveRadius = 0.5f;
            hyperlightRadius = 1;
            score = SCORE_ST_4;

        } else if (enemyType == ST_5) {
            scaleState = SCALE_DW;
            speed = 3.5f;
            liveRadius = 0.5f;
            hyperlightRadius = 1;
            score = SCORE_ST_5;

        } else if (enemyType == ST_6) {
            speed = 5f;
            liveRadius = 0.3f;
            hyperlightRadius = 0.6f;
            score = SCORE_ST_6;

        } else if (enemyType == ST_7) {
            speed = 0;
            liveRadius = 0.5f;
            hyperlightRadius = 1;
            score = SCORE_ST_7;
            float_vec1 = 30f;
            // ST_7 starts at local z 30, fully transparent, with its collider off. ZoomIn raises z
            // to 40 and alpha to 1, then re-enables the collider.
            tmp_Vector3e = enemyTransform.localPosition;
            tmp_Vector3e.z = float_vec1;
            enemyTransform.localPosition = tmp_Vector3e;
            float_vec2 = 0;
            tmp_Color1 = enemyRenderer.color;
            tmp_Color1.a = float_vec2;
            enemyRenderer.color = tmp_Color1;
            enemyCollider.enabled = false;

        } else if (enemyType == ST_8) {
            score = SCORE_ST_8;
            subState = REACH_PLAYER;
            speed = 5f;
            liveRadius = 0.5f;
            hyperlightRadius = 1;
            rotateSpeed = 200f;
            delayTimer = 0;
            // The timer starts full, so the first shot fires on the first frame the cannon reports
            // TARGET_FOUND.
            shootTimer = shootTimerTTL;
            // Random.Range(0, 4) returns 0 to 3, picking right, left, up or down of the player.
            // The target sits 5 to 8 units along that axis, with a sideways offset of −4 to 4.
            int_vec4 = UnityEngine.Random.Range (0, 4);
            float_vec3 = UnityEngine.Random.Range (5f, 8f);
            float_vec4 = UnityEngine.Random.Range (-4f, 4f);
            if (int_vec4 == 0)
                deltaPos = playerTransform.right * float_vec3 + playerTransform.up * float_vec4;
            else if (int_vec4 == 1)
                deltaPos = - playerTransform.right * float_vec3 + playerTransform.up * float_vec4;
            else if (int_vec4 == 2)
                deltaPos = playerTransform.up * float_vec3 + playerTransform.right * float_vec4;
            else if (int_vec4 == 3)
                deltaPos = - playerTransform.up * float_vec3 + playerTransform.right * float_vec4;

        } else if (enemyType == ST_9) {
            score = SCORE_ST_9;
            // ST_9 begins firing once per second. MoveStationary shortens the interval toward
            // SHOOT_TIMER_TTL.
            shootTimerTTL = SHOOT_TIMER_MAX_TTL;
            shootTimer = shootTimerTTL;
            liveRadius = 0.7f;
            hyperlightRadius = 1;
            rotateSpeed = 0;
            // Cached for MoveStationary, which aims and fires from this transform.
            entityCannonTransform = entityCannonHandler.transform;

        }
    }

    /// <summary>
    /// Casts eg to the group script chosen by gty and counts this enemy as live in it. Any
    /// unmatched gty is treated as EnemyGroupCustoms, and the explicit cast throws
    /// InvalidCastException if eg is another type.
    /// </summary>
    public virtual void SetGroupCounterRef (int gty, MonoBehaviour eg)
    {
        if (gty == EnemyGenerator.EG_RANDOM_ST_LINEAR) {
            scriptEGRandomLinear = (EnemyGroupRandom)eg;
            scriptEGRandomLinear.currentLiveGenEnemies++;

        } else if (gty == EnemyGenerator.EG_RANDOM_ST_TOWARDS) {
            scriptEGRandomTowards = (EnemyGroupRandom)eg;
            scriptEGRandomTowards.currentLiveGenEnemies++;

        } else if (gty == EnemyGenerator.EG_ROW_ST) {
            scriptEGRow = (EnemyGroupRow)eg;
            scriptEGRow.currentLiveGenEnemies++;

        } else if (gty == EnemyGenerator.EG_COLUMN_ST) {
            scriptEGColumn = (EnemyGroupColumn)eg;
            scriptEGColumn.currentLiveGenEnemies++;

        } else if (gty == EnemyGenerator.EG_SURROUND_ST) {
            scriptEGSurround = (EnemyGroupSurround)eg;
            scriptEGSurround.currentLiveGenEnemies++;

        } else {
            scriptEGCustoms = (EnemyGroupCustoms)eg;
            scriptEGCustoms.currentLiveGenEnemies++;
        }
    }

    /// <summary>
    /// Undoes the single increment from SetGroupCounterRef. ClearEnemy calls it once, just before
    /// destroying the GameObject.
    /// </summary>
    public virtual void RemoveGroupCounterRef ()
    {
        if (scriptEGRandomLinear != null)
            scriptEGRandomLinear.currentLiveGenEnemies--;
        else if (scriptEGRandomTowards != null)
            scriptEGRandomTowards.currentLiveGenEnemies--;
        else if (scriptEGRow != null)
            scriptEGRow.currentLiveGenEnemies--;
        else if (scriptEGColumn != null)
            scriptEGColumn.currentLiveGenEnemies--;
        else if (scriptEGSurround != null)
            scriptEGSurround.currentLiveGenEnemies--;
        else if (scriptEGCustoms != null)
            scriptEGCustoms.currentLiveGenEnemies--;
    }

    /// <summary>
    /// Returning on pause before any timer advances freezes bounce, movement, border and visibility
    /// timers alike.
    /// </summary>
    public virtual void Update ()
    {
        float float_vec1;
        float float_vec2;
        float float_vec3;
        float float_vec4;

        if (LoopHandler.gameInPause)
            return;

        if (state == BORN) {
            if (enemyType == ST_7) {
                // ST_7 zooms in until local z reaches 40 and then bounces. AnimateEnemyType spins
                // it in both phases.
                if (enemyTransform.localPosition.z < 40)
                    ZoomIn ();
                else
                    Bounce ();
                AnimateEnemyType();
            } else
                Bounce ();

        } else if (state == LIVE) {
            // Exactly one movement runs per frame. A moveType change made inside MoveTowards or
            // MoveLinear takes effect from the next frame.
            if (moveType == MOVE_LINEAR)
                MoveLinear ();
            else if (moveType == MOVE_TOWARDS)
                MoveTowards ();
            else if (moveType == MOVE_HORIZONTAL)
                MoveHorizontal ();
            else if (moveType == MOVE_VERTICAL)
                MoveVertical ();
            else if (moveType == MOVE_OUTER)
                MoveOuter ();
            else if (moveType == MOVE_STATIONARY)
                MoveStationary ();
            else if (moveType == MOVE_CHASE)
                MoveChase ();

            AnimateEnemyType();

            // The null check is needed because MoveStationary can remove the collider while the
            // enemy is still LIVE. Player states other than those listed leave the radius
            // unchanged.
            if (enemyCollider != null)
                if (PlayerHandler.state == PlayerHandler.HYPER_LIGHT || PlayerHandler.state == PlayerHandler.PANIC_MEGA)
                    enemyCollider.radius = hyperlightRadius;
                else if (PlayerHandler.state == PlayerHandler.LIVE)
                    enemyCollider.radius = liveRadius;

            timerBorderCheck += Time.deltaTime;
            timerVisibilityCheck += Time.deltaTime;

            // The check interval depends on type: 0.3 s by default, 0.05 s for ST_6, 3 s for ST_8.
            float_vec1 = BORDER_CHECK_TTL;
            if (enemyType == ST_6)
                float_vec1 = BORDER_CHECK_TTL - 0.25f;
            if (enemyType == ST_8)
                float_vec1 = 3f;
            if (timerBorderCheck >= float_vec1) {
                // Subtracting instead of zeroing keeps the cadence. A timer at 0.32 with a 0.3
                // interval carries 0.02 into the next period.
                timerBorderCheck -= float_vec1;
                float_vec2 = enemyTransform.position.x;
                float_vec3 = float_vec2;
                float_vec4 = enemyTransform.position.y;
                
                // The test is against the rectangle ±X_LIMIT by ±Y_LIMIT. float_vec3 and
                // float_vec2 hold the same x value.
                if (float_vec3 > InGameHandler.X_LIMIT  || float_vec2 < -InGameHandler.X_LIMIT  || float_vec4 > InGameHandler.Y_LIMIT  || float_vec4 < -InGameHandler.Y_LIMIT) {
                    if (hasBecameVisible) {
                        // The −1 marker makes ClearEnemy use the ×4 fade. Once state is DEAD,
                        // Update no longer advances this timer, so the marker survives.
                        timerBorderCheck = -1;
                        ClearEnemy ();
                    }
                } else {
                    if (!hasBecameVisible)
                        hasBecameVisible = true;
                }
            }

            // An enemy never seen inside the limits within 5 s of going LIVE is cleared.
            // timerVisibilityCheck starts at 0 in InitEnemy and only grows while LIVE.
            if (timerVisibilityCheck >= 5f && !hasBecameVisible)
                ClearEnemy ();
        }
        else if (state == DEAD)
            ClearEnemy ();
    }

    /// <summary>
    /// Update calls this every frame once state is DEAD. Only the first call switches to DEAD and
    /// swaps the sprite; every call lowers alpha. From alpha 1, the fade takes 1 s at high quality,
    /// 0.5 s at mid or lower, and 0.25 s for border removals marked −1.
    /// </summary>
    public virtual void ClearEnemy ()
    {
        float float_vec1;
        Color tmp_Color1;

        // Enemies killed through DestroyEnemy are already DEAD with the white sprite, so this
        // block runs only for removals that start here.
        if (state != DEAD) {
            state = DEAD;
            if (enemyCollider != null) {
                Destroy (enemyCollider);
                enemyCollider = null;
            }
            enemyRenderer.sprite = enemyWhiteSprite;
            if (enemyType == ST_9)
                eST9CannonRenderer.sprite = eST9CannonWhiteSprite;
        }

        if (LoopHandler.gameGfxQuality > LoopHandler.MID_GFX && timerBorderCheck != -1) {
            float_vec1 = enemyRenderer.color.a - Time.deltaTime;
            tmp_Color1 = enemyRenderer.color;
            tmp_Color1.a = float_vec1;
            enemyRenderer.color = tmp_Color1;
        } else if (LoopHandler.gameGfxQuality <= LoopHandler.MID_GFX && timerBorderCheck != -1) {
            float_vec1 = enemyRenderer.color.a - Time.deltaTime * 2.0f;
            tmp_Color1 = enemyRenderer.color;
            tmp_Color1.a = float_vec1;
            enemyRenderer.color = tmp_Color1;
        } else {
            float_vec1 = enemyRenderer.color.a - Time.deltaTime * 4.0f;
            tmp_Color1 = enemyRenderer.color;
            tmp_Color1.a = float_vec1;
            enemyRenderer.color = tmp_Color1;
    	}

        // The ST_9 cannon fades at the same rate. The destroy test below looks only at the body
        // renderer's alpha.
        if (enemyType == ST_9) {
            if (LoopHandler.gameGfxQuality > LoopHandler.MID_GFX && timerBorderCheck != -1) {
                float_vec1 = eST9CannonRenderer.color.a - Time.deltaTime;
                tmp_Color1 = eST9CannonRenderer.color;
                tmp_Color1.a = float_vec1;
                eST9CannonRenderer.color = tmp_Color1;
            } else if (LoopHandler.gameGfxQuality <= LoopHandler.MID_GFX && timerBorderCheck != -1) {
                float_vec1 = eST9CannonRenderer.color.a - Time.deltaTime * 2.0f;
                tmp_Color1 = eST9CannonRenderer.color;
                tmp_Color1.a = float_vec1;
                eST9CannonRenderer.color = tmp_Color1;
            } else {
                float_vec1 = eST9CannonRenderer.color.a - Time.deltaTime * 4.0f;
                tmp_Color1 = eST9CannonRenderer.color;
                tmp_Color1.a = float_vec1;
                eST9CannonRenderer.color = tmp_Color1;
            }
        }

        if (enemyRenderer.color.a <= 0) {
            // Returns this enemy's unit to the shared chaser count, unless DestroyEnemy or
            // MoveTowards already did.
            if (enemyType == ST_2 || enemyType == ST_3)
                if (!hasBeenDecreased) {
                    EnemyGenerator.numLiveTowardsEnemies--;
                    hasBeenDecreased = true;
                }
            // When no chaser is left, the shared top speed resets, so the next chaser starts the
            // comparison in MoveTowards from zero.
            if (enemyType == ST_2 || enemyType == ST_3)
                if (EnemyGenerator.numLiveTowardsEnemies == 0)
                    EnemyGenerator.speedLiveTowardsEnemies = 0;

            // The group counter drops at final removal, after the fade, not at the moment of the
            // kill.
            if (isInGroup)
                RemoveGroupCounterRef ();

            Destroy (gameObject);
        }
    }

    /// <summary>
    /// Runs for each physics step while overlapping. The DEAD check stops repeat scoring, since
    /// DestroyEnemy sets DEAD at once. Seeker search areas are ignored; a laser barrier is tested
    /// first, then weapon tags, and anything else is treated as contact with the player.
    /// </summary>
    public virtual void OnTriggerStay2D (Collider2D other)
    {
        LaserBarrier laserBarrier;
        MachineGunFXHandler machineGunFXHandler;
        SeekerMissleFXHandler seekerMissleFXHandler;
        VirusFXHandler virusFXHandler;
        
        
        if (other.CompareTag (InGameHandler.SEEKER_SEARCH_TAG) || other.CompareTag (InGameHandler.ENEMY_SEEKER_SEARCH_TAG))
            return;
        if (state == DEAD)
            return;

        laserBarrier = (LaserBarrier)other.GetComponent (typeof(LaserBarrier));
        // Only a LIVE enemy reacts to a barrier. A BORN enemy touching one falls through to the
        // tag checks below.
        if (laserBarrier != null && state == LIVE) {
            if (laserBarrier.state == LaserBarrier.LIVE) {
                if (enemyType != ST_6)
                    ScoreHandler.ComputeScore (score * 2, false, true);
                DestroyEnemy ();
                if (LoopHandler.gameSoundsFXOn != 0)
                    AudioManager.PlaySoundFX (AudioManager.ENEMY_LASER_EXPLODE);
            }

        } else if (other.CompareTag (InGameHandler.WEAPON_TAG)) {
            if (enemyType != ST_6)
                ScoreHandler.ComputeScore (score, false, true);
            DestroyEnemy ();
            if (LoopHandler.gameSoundsFXOn != 0)
                AudioManager.PlaySoundFX (AudioManager.ENEMY_EXPLODE);

        } else if (other.CompareTag (InGameHandler.WEAPON_MGUN_TAG)) {
            machineGunFXHandler = (MachineGunFXHandler)other.GetComponent (typeof(MachineGunFXHandler));
            // The machine-gun bullet is removed together with the enemy it hit.
            machineGunFXHandler.DestroyBullet ();
            if (enemyType != ST_6)
                ScoreHandler.ComputeScore (score, false, true);
            DestroyEnemy ();
            if (LoopHandler.gameSoundsFXOn != 0)
                AudioManager.PlaySoundFX (AudioManager.ENEMY_EXPLODE);
        
        } else if (other.CompareTag (InGameHandler.WEAPON_MISSLE_TAG)) {
            seekerMissleFXHandler = (SeekerMissleFXHandler)other.GetComponent (typeof(SeekerMissleFXHandler));
            seekerMissleFXHandler.DestroyBullet ();
            if (enemyType != ST_6)
                ScoreHandler.ComputeScore (score, false, true);
            DestroyEnemy ();
            if (LoopHandler.gameSoundsFXOn != 0)
                AudioManager.PlaySoundFX (AudioManager.ENEMY_EXPLODE);

        } else if (other.CompareTag (InGameHandler.WEAPON_VIRUS_TAG)) {
            if (enemyType != ST_6)
                ScoreHandler.ComputeScore (score, false, true);
            DestroyEnemy ();
            // The virus effect receives the enemy's position at the moment of the kill.
            virusFXHandler = (VirusFXHandler)other.GetComponent (typeof(VirusFXHandler));
            virusFXHandler.DestroyVirus (enemyTransform.position);
            if (LoopHandler.gameSoundsFXOn != 0)
                AudioManager.PlaySoundFX (AudioManager.ENEMY_EXPLODE);

        } else {
            // In these player states, touching a LIVE enemy destroys it. The second ComputeScore
            // argument is true only on this path. BORN enemies are left alone here.
            if (PlayerHandler.state == PlayerHandler.HYPER_LIGHT || PlayerHandler.state == PlayerHandler.PANIC_MEGA || (PlayerHandler.state == PlayerHandler.LIVE && PlayerHandler.postHyperInvincible)) {
                if (state == LIVE) {
                    if (enemyType != ST_6)
                        ScoreHandler.ComputeScore (score, true, true);
                    DestroyEnemy ();
                    if (LoopHandler.gameSoundsFXOn != 0)
                        AudioManager.PlaySoundFX (AudioManager.ENEMY_EXPLODE);
                }

            } else if (PlayerHandler.state == PlayerHandler.LIVE && !PlayerHandler.postHyperInvincible) {
                if (state == LIVE) {
                    // An active shield takes the hit: it is set to explode unless the player is a
                    // ghost, and the enemy dies. Without a shield, a non-ghost player is set DEAD;
                    // a ghost without a shield is unaffected.
                    if (ShieldFXHandler.state == ShieldFXHandler.BORN || ShieldFXHandler.state == ShieldFXHandler.LIVE) {
                        if (!PlayerHandler.isGhost)
                            ShieldFXHandler.subState = ShieldFXHandler.TO_EXPLODE;
                        if (enemyType != ST_6)
                            ScoreHandler.ComputeScore (score, false, true);
                        DestroyEnemy ();
                        if (LoopHandler.gameSoundsFXOn != 0)
                            AudioManager.PlaySoundFX (AudioManager.ENEMY_EXPLODE);

                    } else if (!PlayerHandler.isGhost)
                        PlayerHandler.state = PlayerHandler.DEAD;

                }
            }
        
        }
    }

    /// <summary>
    /// Kill path: marks DEAD at once, so Update's DEAD branch then calls ClearEnemy each frame to
    /// fade out and destroy. The chaser count drops immediately, so other chasers see the change in
    /// the same frame.
    /// </summary>
    private void DestroyEnemy ()
    {
        Transform explosionFX;
        ParticleEmitter explosionPE = null;

        state = DEAD;
        if (enemyCollider != null) {
            Destroy (enemyCollider);
            enemyCollider = null;
        }
        enemyRenderer.sprite = enemyWhiteSprite;
        if (enemyType == ST_9)
            eST9CannonRenderer.sprite = eST9CannonWhiteSprite;

        if (enemyType == ST_2 || enemyType == ST_3)
            if (!hasBeenDecreased) {
                EnemyGenerator.numLiveTowardsEnemies--;
                hasBeenDecreased = true;
            }
        if (enemyType == ST_2 || enemyType == ST_3)
            if (EnemyGenerator.numLiveTowardsEnemies == 0)
                EnemyGenerator.speedLiveTowardsEnemies = 0;

        // The explosion is parented to this enemy's parent, so it stays when this GameObject is
        // destroyed.
        explosionFX = (Transform)Instantiate (explosionFXPrefab, enemyTransform.position, explosionFXPrefab.rotation);
        explosionFX.parent = enemyTransform.parent;

        // On the platform matching LoopHandler.PLATFORM_N3DS, the explosion's emission is fixed at
        // 15 particles.
        if (LoopHandler.devicePlatform == LoopHandler.PLATFORM_N3DS) {
            explosionPE = (ParticleEmitter)explosionFX.GetComponent (typeof(ParticleEmitter));
            explosionPE.minEmission = 15;
            explosionPE.maxEmission = 15;
        }
    }

    /// <summary>
    /// Homes on the player. Every towardsTTL seconds, a chaser slower than the shared top speed
    /// drops out to MOVE_LINEAR while others remain. With three chasers at speeds 5, 6 and 7, the 5
    /// and 6 drop out as their timers fire and the 7 keeps chasing. Drop-outs rejoin through
    /// MoveLinear when the count reaches zero.
    /// </summary>
    private void MoveTowards ()
    {
        float float_vec1;
        float float_vec2;
        float float_vec3;

        // Chasers freeze in place while the player is dead.
        if (PlayerHandler.state == PlayerHandler.DEAD)
            return;

        float_vec1 = Time.deltaTime;
        timerTowards += float_vec1;
        if (timerTowards >= towardsTTL) {
            // The drop-out takes its count unit now and coasts one frame along the current
            // direction; MoveLinear continues from the next frame.
            if (EnemyGenerator.numLiveTowardsEnemies > 1 && speed < EnemyGenerator.speedLiveTowardsEnemies) {
                EnemyGenerator.numLiveTowardsEnemies--;
                hasBeenDecreased = true;
                moveType = MOVE_LINEAR;
                float_vec2 = float_vec1 * speed;
                enemyTransform.position += dirVector * float_vec2;
                return;

            }
            // Subtracting keeps the remainder, so the next check falls one full towardsTTL later.
            timerTowards -= towardsTTL;
        }
        
        // Chasers speed up over time: ST_2 by 0.25 per second, ST_3 by 0.4. An ST_3 starting at 8
        // reaches 11.2 after 8 s.
        if (enemyType == ST_2)
            speed += float_vec1 * 0.25f;
        else if (enemyType == ST_3)
            speed += float_vec1 * 0.4f;

        // Keeps the fastest chaser's speed as the shared reference for the drop-out test above.
        if (speed > EnemyGenerator.speedLiveTowardsEnemies)
            EnemyGenerator.speedLiveTowardsEnemies = speed;

        // Rotation
        dirVector.x = playerTransform.position.x - enemyTransform.position.x;
        dirVector.y = playerTransform.position.y - enemyTransform.position.y;

        // Aims straight at the player's current position each frame and turns the sprite by the
        // angle between that direction and its up axis.
        dirVector.Normalize ();
        float_vec3 = GameUtility.ComputeOrientedAngleSlow2 (dirVector, enemyTransform.up);
        enemyTransform.Rotate (0, 0, -float_vec3);

        // Against a ghost player, chasers keep turning to face the player but do not move.
        if (!PlayerHandler.isGhost) {
            float_vec2 = float_vec1 * speed;
            enemyTransform.position += dirVector * float_vec2;
        }
    }

    /// <summary>
    /// Moves straight along dirVector. A dropped-out ST_2 or ST_3 returns to chasing once the
    /// shared count hits zero. Since it raises the count back to 1, only the first one to run in a
    /// frame takes the slot.
    /// </summary>
    private void MoveLinear ()
    {
        float float_vec1 = Time.deltaTime * speed;
        enemyTransform.position += dirVector * float_vec1;
        if (enemyType == ST_2 || enemyType == ST_3)
            if (EnemyGenerator.numLiveTowardsEnemies == 0) {
                timerTowards = 0;
                EnemyGenerator.numLiveTowardsEnemies++;
                hasBeenDecreased = false;
                EnemyGenerator.speedLiveTowardsEnemies = speed;
                moveType = MOVE_TOWARDS;
            }
    }

    private void MoveHorizontal ()
    {
        float float_vec1 = Time.deltaTime * speed;
        enemyTransform.position += dirVector * float_vec1;
    }

    private void MoveVertical ()
    {
        float float_vec1 = Time.deltaTime * speed;
        enemyTransform.position += dirVector * float_vec1;
    }

    private void MoveOuter ()
    {
        float float_vec1 = Time.deltaTime * speed;
        // Moves along the sprite's own up axis, so the spawner's rotation sets the direction.
        // Projectiles from ST_8 and ST_9 use this.
        enemyTransform.position += enemyTransform.up * float_vec1;
    }

    /// <summary>
    /// Handles ST_7's timed shrink and ST_9's turret aim and fire. Other types do nothing here.
    /// </summary>
    private void MoveStationary ()
    {
        float float_vec1 = Time.deltaTime;
        if (enemyType == ST_7) {
            timerStationary += float_vec1;
            if (timerStationary >= STATIONARY_TTL) {
                // After STATIONARY_TTL, ST_7 shrinks by 1 unit per second on every axis, clamped
                // at exactly 0. From scale 1 that takes one second. The collider is removed once x
                // scale is at or below 0.35, and ClearEnemy starts the fade at 0.
                tmpVec.x = float_vec1;
                tmpVec.y = float_vec1;
                tmpVec.z = float_vec1;
                if (enemyTransform.localScale.x - tmpVec.x >= 0)
                    enemyTransform.localScale -= tmpVec;
                else
                    enemyTransform.localScale = new Vector3 (0, 0, 0);
                if (enemyTransform.localScale.x == 0)
                    ClearEnemy ();
                else if (enemyTransform.localScale.x <= 0.35f)
                    if (enemyCollider != null) {
                        Destroy (enemyCollider);
                        enemyCollider = null;
                    }
            }
        } else if (enemyType == ST_9) {
            if (playerTransform != null) {
                // This local dirVector hides the field, so turret aiming never changes the enemy's
                // own movement direction.
                Vector3 dirVector = (playerTransform.position - entityCannonTransform.position).normalized;
                // The cannon's −up is the axis turned toward the player.
                float angle = -GameUtility.ComputeOrientedAngleSlow2 (dirVector, -entityCannonTransform.up);
                // Turn rate ramps by 200 degrees per second each second, from 0 up to 500. Within
                // one step of the target, the remaining angle is applied exactly, so the cannon
                // does not overshoot.
                rotateSpeed = Mathf.Clamp(rotateSpeed + float_vec1 * 200f, 0, 500f);
                float step = rotateSpeed * float_vec1;
                if (Mathf.Abs (angle) >= step)
                    entityCannonTransform.Rotate (0, 0, Mathf.Sign (angle) * step);
                else
                    entityCannonTransform.Rotate (0, 0, angle);
            }
            // Shooting builds only while the cannon reports TARGET_FOUND. Here the timer keeps its
            // value otherwise, unlike MoveChase, which refills it.
            if (entityCannonHandler.state == EntityCannonHandler.TARGET_FOUND) {
                shootTimer += float_vec1;
                if (shootTimer >= shootTimerTTL) {
                    // Shoot
                    Transform tmp2_Transform = (Transform)Instantiate (eST6Prefab, entityCannonTransform.position - entityCannonTransform.up * 1.5f, entityCannonTransform.rotation);
                    // The shot spawns 1.5 units out along the cannon's −up. After the 180° turn,
                    // its up axis, which MoveOuter follows, points out of the barrel.
                    tmp2_Transform.Rotate (0, 0, 180f);
                    tmp2_Transform.parent = enemyTransform.parent;
                    EnemyStandard eTmp = (EnemyStandard)tmp2_Transform.GetComponent (typeof(EnemyStandard));
                    eTmp.InitEnemy(playerTransform, ST_6, MOVE_OUTER, false);
                    // Set LIVE after InitEnemy, which sets BORN, so the shot skips Bounce. Its
                    // group flag is false, so no group counter is involved.
                    eTmp.state = LIVE;
                    // Shot speed is this enemy's speed plus 10.
                    eTmp.speed = speed + 10;
                    shootTimer -= shootTimerTTL;
                    if (LoopHandler.gameSoundsFXOn != 0)
                           AudioManager.PlaySoundFX (AudioManager.BOSS_SHOOT);
                }

                // The interval shortens by 0.1 per second of target lock, floored at
                // SHOOT_TIMER_TTL.
                shootTimerTTL -= 0.1f * float_vec1;
                if (shootTimerTTL < SHOOT_TIMER_TTL) shootTimerTTL = SHOOT_TIMER_TTL;

            }

        }
    }

    /// <summary>
    /// Two phases. REACH_PLAYER steers toward player + deltaPos with speed 5 to 10 and a turn rate
    /// ramping to 700. PLAYER_REACHED overshoots and slows, then picks a new offset. Shooting
    /// follows the cannon state in both phases.
    /// </summary>
    private void MoveChase ()
    {
        Vector3 deltaTMP;
        float angle;
        float step;
        Vector3 targetPos;
        float float_vec1;
        int int_vec4;
        float float_vec3;
        float float_vec4;

        float dt = Time.deltaTime;

        if (subState == REACH_PLAYER) {
            speed = Mathf.Clamp(speed + dt * 5, 5, 10);
            deltaTMP = default(Vector3);
            angle = default(float);
            step = default(float);

            targetPos = playerTransform.position + deltaPos;
            deltaTMP = targetPos - enemyTransform.position;
            angle = -GameUtility.ComputeOrientedAngleSlow2 (deltaTMP.normalized, enemyTransform.up);
            if (rotateSpeed < 700f) {
                rotateSpeed += dt * 200f;
                if (rotateSpeed > 700f)
                    rotateSpeed = 700f;
            }
            step = rotateSpeed * dt;
            if (Mathf.Abs (angle) >= step)
                enemyTransform.Rotate (0, 0, Mathf.Sign (angle) * step);
            else
                enemyTransform.Rotate (0, 0, angle);
            float_vec1 = speed * dt;
            enemyTransform.position += enemyTransform.up * float_vec1;

            // Arrival counts when the remaining distance is within this frame's travel plus
            // delayTimer. delayTimer grows by 10 per second while within four frames' travel, so
            // circling near the target still counts. At speed 10 and dt 0.02, the step is 0.2 and
            // the tolerance window is 0.8.
            if (deltaTMP.magnitude <= (float_vec1 + delayTimer)) {
                subState = PLAYER_REACHED;
                delayTimer = 0;
            } else if (deltaTMP.magnitude <= 4f * float_vec1) {
                delayTimer = Mathf.Clamp(delayTimer + dt * 10f, 0, 1f);
            } else {
                delayTimer = 0;
            }
        } else if (subState == PLAYER_REACHED) {
            // After arrival, the turn rate resets and speed falls by 2 per second, not below 5.
            rotateSpeed = 200f;
            speed = Mathf.Clamp(speed - dt * 2, 5, 10);
            enemyTransform.position += enemyTransform.up * speed * dt;
            tmpVec = enemyTransform.position;
            delayTimer += dt;
            // Check for player outside limits
            if (delayTimer >= 0.5f || tmpVec.x > PlayerHandler.PLAYER_X_LIMIT || tmpVec.x < -PlayerHandler.PLAYER_X_LIMIT ||
                tmpVec.y > PlayerHandler.PLAYER_Y_LIMIT || tmpVec.y < -PlayerHandler.PLAYER_Y_LIMIT)  {
                // After 0.5 s, or on passing the player's movement limits, a new offset is chosen.
                // Here the distance range is 4 to 8, against 5 to 8 in InitEnemy.
                delayTimer = 0;
                subState = REACH_PLAYER;
                int_vec4 = UnityEngine.Random.Range (0, 4);
                float_vec3 = UnityEngine.Random.Range (4f, 8f);
                float_vec4 = UnityEngine.Random.Range (-4f, 4f);
                if (int_vec4 == 0)
                    deltaPos = playerTransform.right * float_vec3 + playerTransform.up * float_vec4;
                else if (int_vec4 == 1)
                    deltaPos = - playerTransform.right * float_vec3 + playerTransform.up * float_vec4;
                else if (int_vec4 == 2)
                    deltaPos = playerTransform.up * float_vec3 + playerTransform.right * float_vec4;
                else if (int_vec4 == 3)
                    deltaPos = - playerTransform.up * float_vec3 + playerTransform.right * float_vec4;
            }
        }
        // Shoot
        if (entityCannonHandler.state == EntityCannonHandler.TARGET_FOUND) {
            // While the cannon has no target, the timer is held full, so the first shot fires on
            // the frame TARGET_FOUND returns.
            shootTimer += dt;
            if (shootTimer >= shootTimerTTL) {
                // The shot copies this enemy's position and rotation, so MoveOuter carries it
                // forward along the enemy's up axis.
                Transform tmp2_Transform = (Transform)Instantiate (eST6Prefab, enemyTransform.position, enemyTransform.rotation);
                tmp2_Transform.parent = enemyTransform.parent;
                EnemyStandard eTmp = (EnemyStandard)tmp2_Transform.GetComponent (typeof(EnemyStandard));
                eTmp.InitEnemy(playerTransform, ST_6, MOVE_OUTER, false);
                eTmp.state = LIVE;
                eTmp.speed = speed + 10;
                shootTimer -= shootTimerTTL;
                if (LoopHandler.gameSoundsFXOn != 0)
                       AudioManager.PlaySoundFX (AudioManager.BOSS_SHOOT);
            }
        } else
            shootTimer = shootTimerTTL;
    }

    /// <summary>
    /// One-second entry scale pulse, after which state becomes LIVE. For move types without a fixed
    /// direction, it also faces the player each frame. That leaves dirVector aimed at the player's
    /// last position, which MoveLinear then follows.
    /// </summary>
    private void Bounce ()
    {
        float float_vec1;
        float float_vec2;
        float float_vec3;

        t += Time.deltaTime;
        if (t < 1) {
            float_vec1 = P1_BOUNCE * t;
            float_vec2 = P2_BOUNCE;
            float_vec3 = Mathf.Cos (float_vec1 + float_vec2) * (MAX_SCALE * (1 - t));
            // The absolute value keeps the pulse at or above 1, so scale ranges from 1 to 1.7.
            if (float_vec3 < 0)
                float_vec3 = -float_vec3;
            float_vec3 += 1;
            tmpVec.x = float_vec3;
            tmpVec.y = float_vec3;
            tmpVec.z = 1;
            enemyTransform.localScale = tmpVec;

        } else {
            // t is cleared so the field starts at 0 if Bounce runs again, and the scale is snapped
            // back to exactly 1.
            t = 0;
            state = LIVE;
            tmpVec.x = 1;
            tmpVec.y = 1;
            tmpVec.z = 1;
            enemyTransform.localScale = tmpVec;
        }
        
        // Horizontal and vertical movers keep the direction from InitEnemy, and MOVE_OUTER and
        // MOVE_STATIONARY need none, so only the other types aim here.
        if (moveType != MOVE_HORIZONTAL && moveType != MOVE_VERTICAL && moveType != MOVE_OUTER && moveType != MOVE_STATIONARY) {
            dirVector.x = playerTransform.position.x - enemyTransform.position.x;
            dirVector.y = playerTransform.position.y - enemyTransform.position.y;

            dirVector.Normalize ();
            float_vec3 = GameUtility.ComputeOrientedAngleSlow2 (dirVector, enemyTransform.up);
            enemyTransform.Rotate (0, 0, -float_vec3);
        }
    }

    private void ZoomIn ()
    {
        float float_vec1;
        float float_vec2;
        float float_vec3;
        float float_vec4;
        Vector3 tmp_Vector3a;
        Vector3 tmp_Vector3b;
        Color tmp_Color1;

        // ST_7 entry: z rises 15 per second and alpha 1.5 per second. From z 30 and alpha 0, both
        // reach their targets after about 0.67 s.
        float_vec1 = enemyTransform.localPosition.z + Time.deltaTime * 15;

        tmp_Vector3a = enemyTransform.localPosition;
        tmp_Vector3a.z = float_vec1;
        enemyTransform.localPosition = tmp_Vector3a;

        float_vec2 = enemyRenderer.color.a + Time.deltaTime * 1.5f;
        tmp_Color1 = enemyRenderer.color;
        tmp_Color1.a = float_vec2;
        enemyRenderer.color = tmp_Color1;

        // The snap to z 40 and alpha 1 makes Update switch to Bounce on the next frame.
        if (enemyTransform.localPosition.z >= 40) {
            float_vec3 = 40f;
            tmp_Vector3b = enemyTransform.localPosition;
            tmp_Vector3b.z = float_vec3;
            enemyTransform.localPosition = tmp_Vector3b;

            float_vec4 = 1f;
            tmp_Color1 = enemyRenderer.color;
            tmp_Color1.a = float_vec4;
            enemyRenderer.color = tmp_Color1;

            enemyCollider.enabled = true;
        }
    }

    /// <summary>
    /// Per-type idle animation. ST_1 and ST_7 always animate; ST_1 needs it because its speed is
    /// set here. ST_3, ST_4 and ST_5 animate only at MID_GFX quality or above.
    /// </summary>
    private void AnimateEnemyType ()
    {
        float rot;
        float float_vec1;
        float float_vec2;
        float float_vec3;
        float float_vec4;
        Vector3 tmp_Vector3a;
        Vector3 tmp_Vector3b;
        Vector3 tmp_Vector3c;
        Vector3 tmp_Vector3e;

        if (enemyType == ST_1) {
            if (scaleState == SCALE_UP) {
                // ST_1 squash and stretch: x shrinks and y grows by 1 per second until y reaches
                // 1.3, then both return to 1. Each half takes about 0.3 s. Movement speed
                // alternates between 2.5 while stretching and 1 while relaxing.
                speed = 2.5f;
                float_vec1 = enemyTransform.localScale.x - Time.deltaTime;
                tmp_Vector3a = enemyTransform.localScale;
                tmp_Vector3a.x = float_vec1;
                enemyTransform.localScale = tmp_Vector3a;

                float_vec2 = enemyTransform.localScale.y + Time.deltaTime;
                tmp_Vector3b = enemyTransform.localScale;
                tmp_Vector3b.y = float_vec2;
                enemyTransform.localScale = tmp_Vector3b;

                if (enemyTransform.localScale.y >= 1.3f) {
                    scaleState = SCALE_DW;

                    float_vec3 = 0.7f;
                    tmp_Vector3c = enemyTransform.localScale;
                    tmp_Vector3c.x = float_vec3;
                    enemyTransform.localScale = tmp_Vector3c;

                    float_vec4 = 1.3f;
                    tmp_Vector3e = enemyTransform.localScale;
                    tmp_Vector3e.y = float_vec4;
                    enemyTransform.localScale = tmp_Vector3e;
                }

            } else if (scaleState == SCALE_DW) {
                speed = 1;
                float_vec1 = enemyTransform.localScale.x + Time.deltaTime;
                tmp_Vector3a = enemyTransform.localScale;
                tmp_Vector3a.x = float_vec1;
                enemyTransform.localScale = tmp_Vector3a;

                float_vec2 = enemyTransform.localScale.y - Time.deltaTime;
                tmp_Vector3b = enemyTransform.localScale;
                tmp_Vector3b.y = float_vec2;
                enemyTransform.localScale = tmp_Vector3b;

                if (enemyTransform.localScale.y <= 1f) {
                    scaleState = SCALE_UP;
                    float_vec3 = 1f;
                    tmp_Vector3c = enemyTransform.localScale;
                    tmp_Vector3c.x = float_vec3;
                    enemyTransform.localScale = tmp_Vector3c;

                    float_vec4 = 1f;
                    tmp_Vector3e = enemyTransform.localScale;
                    tmp_Vector3e.y = float_vec4;
                    enemyTransform.localScale = tmp_Vector3e;
                }

            }

        } else if (enemyType == ST_3 && LoopHandler.gameGfxQuality >= LoopHandler.MID_GFX) {
            // ST_3 pulses its x scale between 0.8 and 1 at 1 unit per second, about 0.2 s each
            // way. Overshoot is snapped back to the limit when the direction flips.
            if (scaleState == SCALE_DW)
                if (enemyTransform.localScale.x > MIN_SCALE_ST_3) {
                    float_vec1 = enemyTransform.localScale.x - SCALE_SPEED_ST_3 * Time.deltaTime;
                    tmp_Vector3a = enemyTransform.localScale;
                    tmp_Vector3a.x = float_vec1;
                    enemyTransform.localScale = tmp_Vector3a;
                } else {
                    scaleState = SCALE_UP;
                    float_vec1 = MIN_SCALE_ST_3;
                    tmp_Vector3a = enemyTransform.localScale;
                    tmp_Vector3a.x = float_vec1;
                    enemyTransform.localScale = tmp_Vector3a;
                }
            else if (scaleState == SCALE_UP) {
                if (enemyTransform.localScale.x < 1f) {
                    float_vec1 = enemyTransform.localScale.x + SCALE_SPEED_ST_3 * Time.deltaTime;
                    tmp_Vector3a = enemyTransform.localScale;
                    tmp_Vector3a.x = float_vec1;
                    enemyTransform.localScale = tmp_Vector3a;
                } else {
                    scaleState = SCALE_DW;
                    float_vec1 = 1f;
                    tmp_Vector3a = enemyTransform.localScale;
                    tmp_Vector3a.x = float_vec1;
                    enemyTransform.localScale = tmp_Vector3a;
                }
            }

        } else if (enemyType == ST_4 && LoopHandler.gameGfxQuality >= LoopHandler.MID_GFX) {
            rot = 0;
            if (rotateState == ROTATE_FW) {
                rot = ROTATION_SPEED * Time.deltaTime;
                enemyTransform.Rotate (0, 0, rot);
                currentRot += rot;
                // ST_4 turns until currentRot passes +15, then back until it passes −15,
                // oscillating about its starting angle.
                if (currentRot > MAX_ROTATION)
                    rotateState = ROTATE_BW;
            }
            else if (rotateState == ROTATE_BW) {
                rot = -ROTATION_SPEED * Time.deltaTime;
                enemyTransform.Rotate (0, 0, rot);
                currentRot += rot;
                if (currentRot < -MAX_ROTATION)
                    rotateState = ROTATE_FW;
            }

        } else if (enemyType == ST_5 && LoopHandler.gameGfxQuality >= LoopHandler.MID_GFX) {
            // ST_5 pulses its x scale between 0.6 and 1 at 5 units per second, about 0.08 s each
            // way.
            if (scaleState == SCALE_DW)
                if (enemyTransform.localScale.x > MIN_SCALE_ST_5) {
                    float_vec1 = enemyTransform.localScale.x - SCALE_SPEED_ST_5 * Time.deltaTime;
                    tmp_Vector3a = enemyTransform.localScale;
                    tmp_Vector3a.x = float_vec1;
                    enemyTransform.localScale = tmp_Vector3a;
                } else {
                    scaleState = SCALE_UP;
                    float_vec1 = MIN_SCALE_ST_5;
                    tmp_Vector3a = enemyTransform.localScale;
                    tmp_Vector3a.x = float_vec1;
                    enemyTransform.localScale = tmp_Vector3a;
                }
            else if (scaleState == SCALE_UP) {
				if (enemyTransform.localScale.x < 1f) {
                    float_vec1 = enemyTransform.localScale.x + SCALE_SPEED_ST_5 * Time.deltaTime;
                    tmp_Vector3a = enemyTransform.localScale;
                    tmp_Vector3a.x = float_vec1;
                    enemyTransform.localScale = tmp_Vector3a;
                } else {
                    scaleState = SCALE_DW;
                    float_vec1 = 1f;
                    tmp_Vector3a = enemyTransform.localScale;
                    tmp_Vector3a.x = float_vec1;
                    enemyTransform.localScale = tmp_Vector3a;
                }
            }

        } else if (enemyType == ST_7) {
            // ST_7 spins at 150 degrees per second, both while zooming in and while LIVE.
            enemyTransform.Rotate (0, 0, Time.deltaTime * 150);

        }
    }
}
