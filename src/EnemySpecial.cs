/*
 * Runs one special enemy sprite through a three-state cycle driven by the integer `state`: BORN
 * plays a shrinking scale bounce, LIVE flies straight and spins, and DEAD fades the sprite out
 * before destroying the object. `InitEnemy` must run before the first `Update`, because it caches
 * the components and the player transform that every later step dereferences. The flight direction
 * is aimed at the player once, on the frame the bounce ends. `OnTriggerStay2D` settles every
 * contact by scoring, destroying the enemy and sometimes writing a type-specific penalty into
 * `PlayerHandler`'s static fields. Once dead, `Update` keeps calling `ClearEnemy` each frame until
 * the fade completes.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemySpecial : MonoBehaviour
{
    [NonSerialized]
    public static int SP_1 = 1;
    [NonSerialized]
    public static int SP_2 = 2;
    [NonSerialized]
    public static int SP_3 = 3;
    [NonSerialized]
    public static int SCORE_SP_1 = 5;
    [NonSerialized]
    public static int SCORE_SP_2 = 5;
    [NonSerialized]
    public static int SCORE_SP_3 = 5;
    [NonSerialized]
    public static float MAX_SCALE = 0.7f;
    [NonSerialized]
    public static float BOUNCE = 4;
    [NonSerialized]
    public static float P1_BOUNCE = Mathf.PI * BOUNCE;
    [NonSerialized]
    public static float P2_BOUNCE = 4.712389f;
    [NonSerialized]
    public static float BORDER_CHECK_TTL = 0.3f;
    [NonSerialized]
    public static float FTL_MALUS = 200f;
    [NonSerialized]
    public static int MOVE_LINEAR;
    [NonSerialized]
    public static int LIVE = 1;
    [NonSerialized]
    public static int BORN;
    [NonSerialized]
    public static int DEAD = 2;
    public int state;
    public int enemyType;
    public int moveType;
    public float speed;
    public int score;
    /// <summary>
    /// Set the first time a border check finds the enemy inside the limits; leaving the limits
    /// removes the enemy only after this is true, so an enemy spawned off-screen is not culled at
    /// once.
    /// </summary>
    public bool hasBecameVisible;
    public float liveRadius;
    public float hyperlightRadius;
    /// <summary>
    /// Seconds elapsed in the spawn bounce, reset to 0 when the bounce ends.
    /// </summary>
    private float t;
    private Vector3 tmpVec;
    /// <summary>
    /// Unit direction toward the player, fixed once when the bounce finishes and never re-aimed.
    /// </summary>
    private Vector3 dirVector;
    private float rotSpeed;
    /// <summary>
    /// Accumulates time between border checks; -1 marks an off-screen removal, which `ClearEnemy`
    /// uses to pick its fastest fade.
    /// </summary>
    private float timerBorderCheck;
    public Sprite enemyWhiteSprite;
    private Transform enemyTransform;
    private SpriteRenderer enemyRenderer;
    private CircleCollider2D enemyCollider;
    private Transform playerTransform;
    public Transform explosionFXPrefab;

    public virtual void InitEnemy(Transform plt, int ety)
    {
        this.state = BORN;
        this.playerTransform = plt;
        this.enemyType = ety;
        this.moveType = MOVE_LINEAR;
        this.hasBecameVisible = false;
        // Starting at the full interval makes the first LIVE frame run a border check immediately.
        this.timerBorderCheck = BORDER_CHECK_TTL;
        this.enemyTransform = (Transform)this.GetComponent(typeof(Transform));
        this.enemyRenderer = (SpriteRenderer)this.GetComponent(typeof(SpriteRenderer));
        this.enemyCollider = (CircleCollider2D)this.GetComponent(typeof(CircleCollider2D));
        // A type outside the three ids leaves speed, rotation speed, radii and score at whatever
        // values they already held.
        if(this.enemyType == SP_1)
        {
            this.speed = 1.5f;
            this.rotSpeed = 50;
            this.liveRadius = 0.5f;
            this.hyperlightRadius = 1;
            this.score = SCORE_SP_1;
        }
        else if(this.enemyType == SP_2)
        {
            this.speed = 1.5f;
            this.rotSpeed = 90;
            this.liveRadius = 0.5f;
            this.hyperlightRadius = 1;
            this.score = SCORE_SP_2;
        }
        else if(this.enemyType == SP_3)
        {
            this.speed = 1.5f;
            this.rotSpeed = 130;
            this.liveRadius = 0.5f;
            this.hyperlightRadius = 1;
            this.score = SCORE_SP_3;
        }
    }

    public virtual void Update()
    {
        if(LoopHandler.gameInPause == true)
        {
            return;
        }
        if(this.state == BORN)
        {
            this.Bounce();
        }
        else if(this.state == LIVE)
        {
            if(this.moveType == MOVE_LINEAR)
            {
                this.MoveLinear();
            }
            this.AnimateEnemyType();
            // Subtracting the interval keeps the overshoot, so checks stay about 0.3 s apart: at
            // 0.02 s per frame, a check runs every 15 frames.
            this.timerBorderCheck += Time.deltaTime;
            if(this.timerBorderCheck >= BORDER_CHECK_TTL)
            {
                this.timerBorderCheck -= BORDER_CHECK_TTL;
                float x = this.enemyTransform.position.x;
                float X = x;
                float y = this.enemyTransform.position.y;
                float Y = y;
                if(X > InGameHandler.X_LIMIT || x < -InGameHandler.X_LIMIT || Y > InGameHandler.Y_LIMIT || Y < -InGameHandler.Y_LIMIT)
                {
                    if(this.hasBecameVisible == true)
                    {
                        // Sets the sentinel before clearing, so this removal uses the quick fade.
                        this.timerBorderCheck = -1;
                        this.ClearEnemy();
                    }
                }
                else
                {
                    if(this.hasBecameVisible != true)
                    {
                        this.hasBecameVisible = true;
                    }
                }
            }
        }
        else if(this.state == DEAD)
        {
            // Called every frame while DEAD; each call lowers the alpha until the object is
            // destroyed.
            this.ClearEnemy();
        }
    }

    public virtual void ClearEnemy()
    {
        Color color;
        // Guarded so repeated calls, or a call after `DestroyEnemy`, do not destroy the collider
        // again.
        if(this.state != DEAD)
        {
            this.state = DEAD;
            UnityEngine.Object.Destroy(this.enemyCollider);
            this.enemyRenderer.sprite = this.enemyWhiteSprite;
        }
        // Fade rate in alpha per second: 1 on high quality, 2 on mid or lower, and 4 for
        // off-screen removal. From alpha 1, that is 1 s, 0.5 s or 0.25 s.
        if(LoopHandler.gameGfxQuality > LoopHandler.MID_GFX && this.timerBorderCheck != -1)
        {
            color = this.enemyRenderer.color;
            color.a = this.enemyRenderer.color.a - Time.deltaTime;
            this.enemyRenderer.color = color;
        }
        else
        {
            if(LoopHandler.gameGfxQuality <= LoopHandler.MID_GFX && this.timerBorderCheck != -1)
            {
                color = this.enemyRenderer.color;
                color.a = this.enemyRenderer.color.a - Time.deltaTime * 2;
                this.enemyRenderer.color = color;
            }
            else
            {
                color = this.enemyRenderer.color;
                color.a = this.enemyRenderer.color.a - Time.deltaTime * 4;
                this.enemyRenderer.color = color;
            }
        }
        if(this.enemyRenderer.color.a <= 0)
        {
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Runs on every physics step of an overlap, so the DEAD guard below and the collider removal
    /// in `DestroyEnemy` keep a kill from being scored twice.
    /// </summary>
    public virtual void OnTriggerStay2D(Collider2D other)
    {
        LaserBarrier laserscript;
        // Contacts with the two seeker search tags are ignored entirely.
        if(other.CompareTag(InGameHandler.SEEKER_SEARCH_TAG) || other.CompareTag(InGameHandler.ENEMY_SEEKER_SEARCH_TAG))
        {
            return;
        }
        if(this.state == DEAD)
        {
            return;
        }
        laserscript = (LaserBarrier)other.GetComponent(typeof(LaserBarrier));
        // A laser counts only while both the enemy and the barrier are LIVE, and it pays double
        // score. Other cases fall through to the tag checks below.
        if(laserscript != null && this.state == LIVE)
        {
            if(laserscript.state == LaserBarrier.LIVE)
            {
                ScoreHandler.ComputeScore(this.score * 2, false, true);
                this.DestroyEnemy();
                if(LoopHandler.gameSoundsFXOn != 0)
                {
                    AudioManager.PlaySoundFX(AudioManager.ENEMY_LASER_EXPLODE);
                }
            }
        }
        else if(other.CompareTag(InGameHandler.WEAPON_TAG) == true)
        {
            ScoreHandler.ComputeScore(this.score, false, true);
            this.DestroyEnemy();
            if(LoopHandler.gameSoundsFXOn != 0)
            {
                AudioManager.PlaySoundFX(AudioManager.ENEMY_EXPLODE);
            }
        }
        else if(other.CompareTag(InGameHandler.WEAPON_MGUN_TAG) == true)
        {

            MachineGunFXHandler mgun_script = (MachineGunFXHandler)other.GetComponent(typeof(MachineGunFXHandler));
            // The bullet is consumed along with the enemy.
            mgun_script.DestroyBullet();
            ScoreHandler.ComputeScore(this.score, false, true);
            this.DestroyEnemy();
            if(LoopHandler.gameSoundsFXOn != 0)
            {
                AudioManager.PlaySoundFX(AudioManager.ENEMY_EXPLODE);
            }
        }
        else if(other.CompareTag(InGameHandler.WEAPON_MISSLE_TAG) == true)
        {
            SeekerMissleFXHandler seeker_script = (SeekerMissleFXHandler)other.GetComponent(typeof(SeekerMissleFXHandler));
            seeker_script.DestroyBullet();
            ScoreHandler.ComputeScore(this.score, false, true);
            this.DestroyEnemy();
            if(LoopHandler.gameSoundsFXOn != 0)
            {
                AudioManager.PlaySoundFX(AudioManager.ENEMY_EXPLODE);
            }
        }
        else if(other.CompareTag(InGameHandler.WEAPON_VIRUS_TAG) == true)
        {
            ScoreHandler.ComputeScore(this.score, false, true);
            this.DestroyEnemy();
            VirusFXHandler vr_script = (VirusFXHandler)other.GetComponent(typeof(VirusFXHandler));
            // The virus effect receives the enemy's position before the enemy is gone.
            vr_script.DestroyVirus(this.enemyTransform.position);
            if(LoopHandler.gameSoundsFXOn != 0)
            {
                AudioManager.PlaySoundFX(AudioManager.ENEMY_EXPLODE);
            }
        }
        else if((PlayerHandler.state == PlayerHandler.HYPER_LIGHT) || 
            (PlayerHandler.state == PlayerHandler.PANIC_MEGA) || 
            ((PlayerHandler.state == PlayerHandler.LIVE) && (PlayerHandler.postHyperInvincible == true)))
        {
            if(this.state == LIVE)
            { 
                ScoreHandler.ComputeScore(this.score, true, true);
                this.DestroyEnemy();
                // With one of the three special types, as after a normal `InitEnemy`, the
                // negative-effect sound plays instead of the explosion.
                if((LoopHandler.gameSoundsFXOn != 0) && (
                        (this.enemyType != SP_1) &&
                        (this.enemyType != SP_2) &&
                        (this.enemyType != SP_3))
                    )
                {
                    AudioManager.PlaySoundFX(AudioManager.ENEMY_EXPLODE);
                }
                else if(LoopHandler.gameSoundsFXOn != 0)
                {
                    AudioManager.PlaySoundFX(AudioManager.ENEMY_SP_NEG_EFFECT);
                }
                if(this.enemyType == SP_1)
                {
                    PlayerHandler.malusSP1State = true;
                    // Records the enemy's current facing (its up axis) as the SP1 penalty
                    // direction.
                    PlayerHandler.malusSP1Dir.x = this.enemyTransform.up.x;
                    PlayerHandler.malusSP1Dir.y = this.enemyTransform.up.y;
                }
                else if(this.enemyType == SP_2)
                {
                    PlayerHandler.malusSP2State = true;
                    // SP2 knocks the player out of hyper light or panic mega back to LIVE,
                    // restarting the hyper-to-live timer with post-hyper invincibility on.
                    if((PlayerHandler.state == PlayerHandler.HYPER_LIGHT) || 
                        (PlayerHandler.state == PlayerHandler.PANIC_MEGA))
                    {
                        PlayerHandler.state = PlayerHandler.LIVE;
                        PlayerHandler.startTimer = true;
                        PlayerHandler.hyperToLiveTimer = 0;
                        PlayerHandler.postHyperInvincible = true;
                    }
                }
                else if(this.enemyType == SP_3)
                {
                    PlayerHandler.malusSP3State = true;
                    // The energy is clamped at zero: 150 minus 200 gives -50, stored as 0.
                    PlayerHandler.ftl_energy -= FTL_MALUS;
                    if(PlayerHandler.ftl_energy < 0)
                    {
                        PlayerHandler.ftl_energy = 0;
                    }
                }
            }
        }
        else if(PlayerHandler.state == PlayerHandler.LIVE && (PlayerHandler.postHyperInvincible != true) && (this.state == LIVE))
        {
            // An active shield absorbs the hit and kills the enemy; the shield is told to explode
            // unless the player is a ghost.
            if((ShieldFXHandler.state == ShieldFXHandler.BORN) || 
                (ShieldFXHandler.state == ShieldFXHandler.LIVE))
            { 
                if(PlayerHandler.isGhost != true)
                {
                    ShieldFXHandler.subState = ShieldFXHandler.TO_EXPLODE;
                }
                ScoreHandler.ComputeScore(this.score, false, true);
                this.DestroyEnemy();
                if(LoopHandler.gameSoundsFXOn != 0)
                {
                    AudioManager.PlaySoundFX(AudioManager.ENEMY_EXPLODE);
                }
            }
            else if(PlayerHandler.isGhost != true)
            {
                // Without a shield a non-ghost player dies, while a ghost passes through with no
                // effect on either side.
                PlayerHandler.state = PlayerHandler.DEAD;
            }
        }
    }

    /// <summary>
    /// Switches straight to DEAD and the white sprite, so `Update` starts the fade on the next
    /// frame.
    /// </summary>
    private void DestroyEnemy()
    {
        this.state = DEAD;
        UnityEngine.Object.Destroy(this.enemyCollider);
        this.enemyRenderer.sprite = this.enemyWhiteSprite;
        Transform exp_fx = (Transform)UnityEngine.Object.Instantiate(
            this.explosionFXPrefab, 
            this.enemyTransform.position, 
            this.explosionFXPrefab.rotation);
        // Parented to the enemy's parent rather than the enemy, so the effect survives when the
        // enemy object is destroyed.
        exp_fx.parent = this.enemyTransform.parent;
        if(LoopHandler.devicePlatform == LoopHandler.PLATFORM_N3DS)
        {
            ParticleEmitter ps = (ParticleEmitter)exp_fx.GetComponent(typeof(ParticleEmitter));
            // On this platform the explosion always emits exactly 15 particles.
            ps.minEmission = 15;
            ps.maxEmission = 15;
        }
    }

    private void MoveLinear()
    {
        // `dirVector` is unit length, so `speed` is in world units per second: 1.5 for all three
        // types.
        this.enemyTransform.position = this.enemyTransform.position + 
            this.dirVector * Time.deltaTime * this.speed;
    }

    private void Bounce()
    {
        float sine;
        this.t += Time.deltaTime;
        if(this.t < 1)
        {
            // `P1_BOUNCE` is 4π, so the phase turns through two full cosine cycles over one second
            // while the amplitude shrinks linearly to 0. At t = 0.5 the amplitude is 0.35.
            sine = Mathf.Cos(P1_BOUNCE * this.t + P2_BOUNCE) * (MAX_SCALE * (1.0f - this.t));
            // Taking the absolute value and then adding 1 keeps the scale between 1 and 1 +
            // amplitude, so the sprite only swells above normal size.
            if(sine < 0)
            {
                sine = -sine;
            }
            sine++;
            this.tmpVec.x = sine;
            this.tmpVec.y = sine;
            this.tmpVec.z = 1.0f;
            this.enemyTransform.localScale = this.tmpVec;
        }
        else
        {
            this.t = 0.0f;
            this.state = LIVE;
            this.tmpVec.x = 1.0f;
            this.tmpVec.y = 1.0f;
            this.tmpVec.z = 1.0f;
            this.enemyTransform.localScale = this.tmpVec;
        }
        // True only on the frame the bounce just ended; `Bounce` is not called again, so the aim
        // is taken once from the player's position at that moment.
        if(this.state == LIVE)
        {
            this.dirVector.x = this.playerTransform.position.x - this.enemyTransform.position.x;
            this.dirVector.y = this.playerTransform.position.y - this.enemyTransform.position.y;
            this.dirVector.Normalize();
        }
    }

    private void AnimateEnemyType()
    {
        // `rotSpeed` is in degrees per second about z: 50, 90 and 130 for the three types.
        this.enemyTransform.Rotate(0, 0, this.rotSpeed * Time.deltaTime);
    }
}
