/*
 * Runs one pickup: it scales in from zero, pulses between two sizes while live for BONUS_TTL
 * seconds, then shrinks and destroys itself. A touch from the player in hyper light, panic mega or
 * live state collects it once. Collecting passes SCORE to ComputeScore, removes the collider,
 * applies the effect chosen by bonusType and spawns a flare. FTL refills energy up to its cap,
 * MEGA sets or restarts mega depending on game mode, SHIELD starts the shield unless it is already
 * starting or up, and SCORE hands the stored amount to the score handler. InitEntityBonus must run
 * first because it caches the transform and parent used elsewhere.
 */
using System;
using UnityEngine;

[Serializable]
public class EntityBonus : MonoBehaviour
{
    /// <summary>
    /// Values of bonusType, each selecting one pickup effect.
    /// </summary>
    [NonSerialized] static public int ENTITY_FTL = 1;
    [NonSerialized] static public int ENTITY_MEGA = 2;
    [NonSerialized] static public int ENTITY_SHIELD = 3;
    [NonSerialized] static public int ENTITY_SCORE = 4;

    [NonSerialized] static public int SCORE = 1;
    /// <summary>
    /// Energy added on an FTL pickup before it is clamped to the player's maximum.
    /// </summary>
    [NonSerialized] static public float FTL_RECHARGE = 200.0f;
    /// <summary>
    /// Seconds a bonus stays LIVE; the time is only counted while the game is not paused.
    /// </summary>
    [NonSerialized] static public float BONUS_TTL = 10;
    /// <summary>
    /// Targets of the pulse in Bounce. The flip thresholds 1.29 and 0.91 sit just inside these
    /// targets because the eased step shrinks with the gap and never quite reaches them.
    /// </summary>
    [NonSerialized] static public float MAX_SCALE = 1.3f;
    [NonSerialized] static public float MIN_SCALE = 0.9f;
    [NonSerialized] static public float SPEED = 2.0f;

    [NonSerialized] static public int BORN = 0;
    [NonSerialized] static public int LIVE = 1;
    [NonSerialized] static public int DEAD = 2;

    //private
    private int score;
    /// <summary>
    /// Seconds spent LIVE, compared against BONUS_TTL.
    /// </summary>
    private float timer_ttl;
    /// <summary>
    /// Direction of the pulse: true grows toward MAX_SCALE, false shrinks toward MIN_SCALE.
    /// </summary>
    private bool zoom;
    /// <summary>
    /// OnTriggerStay2D keeps firing while the player overlaps, so this flag stops the same bonus
    /// from being collected twice.
    /// </summary>
    private bool obtained;

    private float t;
    private bool adjustScale;

    private Vector3 tmpVec;

    //public
    public int state;
    public int bonusType;
    private Transform entityBONUSTransform;
    private Transform entityBONUSParent;

    public Transform flareFXPrefab;

    public virtual void InitEntityBonus ( int bnsType, int scr )
    {
        state = BORN;

        bonusType = bnsType;
        // Only score bonuses keep scr, and score is read only for that type.
        if( bonusType == ENTITY_SCORE ) score = scr;
        else score = SCORE;
        timer_ttl = 0;
        zoom = true;
        obtained = false;

        entityBONUSTransform = GetComponent(typeof(Transform)) as Transform;
        // The parent is cached so the flare can go under it instead of under the bonus, which is
        // about to shrink and be destroyed.
        entityBONUSParent = entityBONUSTransform.parent;
        entityBONUSTransform.localScale = Vector3.zero;
        adjustScale = true;

        tmpVec = Vector3.zero;
    }

    public virtual void Update()
    {
        if( LoopHandler.gameInPause ) return;

        if( state == BORN ) this.Zoom( true );
        else
        if( state == LIVE )
        {
            // After its lifetime the bonus shrinks away even if nobody collected it.
            if( timer_ttl >= BONUS_TTL ) state = DEAD;
            else
           	{
                this.Bounce ();
                timer_ttl += Time.deltaTime;
           	}
        }
        else
        if( state == DEAD && this.Zoom( false ) ) Destroy ( this.gameObject );
    }

    /// <summary>
    /// Ends the bonus through the normal DEAD shrink instead of destroying it at once.
    /// </summary>
    public virtual void ClearEntityBonus () { state = DEAD; }

    public virtual void OnTriggerStay2D (Collider2D other)
    {
        if( PlayerHandler.state == PlayerHandler.HYPER_LIGHT || PlayerHandler.state == PlayerHandler.PANIC_MEGA || PlayerHandler.state == PlayerHandler.LIVE )
        if( state != BORN && !obtained )
        {
            // A bonus can be collected while LIVE, or even while shrinking in DEAD, but not while
            // still growing in BORN.
            obtained = true;
            ScoreHandler.ComputeScore( SCORE, false, false );
            state = DEAD;
            Destroy ( GetComponent<Collider>() );

            if( bonusType == ENTITY_FTL )
            {
                PlayerHandler.ftl_energy += FTL_RECHARGE;
                if( PlayerHandler.ftl_energy >= PlayerHandler.FTL_MAX_ENERGY )
                    PlayerHandler.ftl_energy = PlayerHandler.FTL_MAX_ENERGY;

                if( LoopHandler.gameSoundsFXOn != 0 ) AudioManager.PlaySoundFX( AudioManager.BNS_FTL );
            }
            else
            if( bonusType == ENTITY_MEGA )
            {
                // In panic mode the player's main state becomes PANIC_MEGA and the mega timer
                // resets. Otherwise a running mega sub state only has its timer restarted, and if
                // mega is not running it is switched on.
                if( InGameHandler.gameMode == InGameHandler.PANIC_MODE )
                {
                    PlayerHandler.state = PlayerHandler.PANIC_MEGA;
                    PlayerHandler.megaTimer = 0;
                }
                else
                {
                    if( PlayerHandler.subState == PlayerHandler.MEGA ) PlayerHandler.megaTimer = 0;
                    else PlayerHandler.subState = PlayerHandler.MEGA;
                }

                if( LoopHandler.gameSoundsFXOn != 0 ) AudioManager.PlaySoundFX( AudioManager.BNS_MEGA );
            }
            else
            if( bonusType == ENTITY_SHIELD )
            {
                // A shield that is already starting or up is left alone, so the pickup does not
                // restart it.
                if( ShieldFXHandler.state != ShieldFXHandler.LIVE && ShieldFXHandler.state != ShieldFXHandler.BORN )
                	ShieldFXHandler.state = ShieldFXHandler.BORN;

                if( LoopHandler.gameSoundsFXOn != 0 ) AudioManager.PlaySoundFX( AudioManager.BNS_SHIELD );
            }
            else
            if( bonusType == ENTITY_SCORE )
            {
                ScoreHandler.SetEntityScore( score );
                if( LoopHandler.gameSoundsFXOn != 0 ) AudioManager.PlaySoundFX( AudioManager.BNS_SCORE );
            }

            Transform tmpFlare = ( Transform ) Instantiate(flareFXPrefab, entityBONUSTransform.position, flareFXPrefab.rotation);
            tmpFlare.parent = entityBONUSParent;
            FlareFXHandler tmpFFXH = ( FlareFXHandler ) tmpFlare.GetComponent(typeof(FlareFXHandler));
            // The flare is started with false, unlike a barrier post's flare, which passes true.
            tmpFFXH.InitFlareFXHandler( false );
        }
    }

    /// <summary>
    /// Eased pulse: each step is five times the remaining gap times frame time. Example: at scale
    /// 1.0 and 60 fps, growing adds 5 * 0.3 / 60 = 0.025, and later steps get smaller as the gap
    /// closes.
    /// </summary>
    private void Bounce ()
    {
        float step = 0;

        if( zoom )
        {
            step = 5 * ( MAX_SCALE - entityBONUSTransform.localScale.x ) * Time.deltaTime;
            tmpVec.x = tmpVec.y = tmpVec.z = step;
            entityBONUSTransform.localScale = entityBONUSTransform.localScale + tmpVec;
            if( entityBONUSTransform.localScale.x >= 1.29f ) zoom = false;
        }
        else
        {
            step = 5 * ( entityBONUSTransform.localScale.x - MIN_SCALE ) * Time.deltaTime;
            tmpVec.x = tmpVec.y = tmpVec.z = step;
            entityBONUSTransform.localScale = entityBONUSTransform.localScale - tmpVec;
            if( entityBONUSTransform.localScale.x <= 0.91f ) zoom = true;
        }
    }

    /// <summary>
    /// Growing adds SPEED per second to all axes until x passes 1, then clamps the scale to 1 and
    /// sets LIVE. Shrinking lowers only x and returns true once x reaches zero, which Update uses
    /// to destroy the object.
    /// </summary>
    private bool Zoom ( bool start )
    {
        float step = 0;

        if( start )
        {
            step = SPEED * Time.deltaTime;
            tmpVec.x = tmpVec.y = tmpVec.z = step;
            entityBONUSTransform.localScale = entityBONUSTransform.localScale + tmpVec;
            if( entityBONUSTransform.localScale.x > 1 )
            {
                tmpVec.x = tmpVec.y = tmpVec.z = 1;
                entityBONUSTransform.localScale = tmpVec;
                state = LIVE;
            }
        }
        else
        {
            step = SPEED * Time.deltaTime;
            float scale = entityBONUSTransform.localScale.x - step;
            Vector3 tmpScale = entityBONUSTransform.localScale;
            tmpScale.x = scale;
            entityBONUSTransform.localScale = tmpScale;

            if( entityBONUSTransform.localScale.x <= 0 ) return true;
        }

        return false;
    }
}
