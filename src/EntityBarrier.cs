/*
 * Drives one end post of a barrier: it scales in from zero, waits until the player touches it in
 * an eligible state, then turns active and spawns flare and activation effects. Update steps the
 * state each frame: BORN grows the scale through Zoom until it reaches 1 and becomes LIVE, and
 * DEAD shrinks it and destroys the object once the x scale reaches zero. DEAD is set from outside
 * this class, while ACTIVE is set by the trigger. InitEntityBARRIER must run before Update because
 * it caches the transform that Zoom uses.
 */
using System;
using UnityEngine;
using Random=UnityEngine.Random;

[Serializable]
public class EntityBarrier : MonoBehaviour
{
    /// <summary>
    /// State codes stored in state: BORN grows, LIVE waits for a touch, ACTIVE idles and DEAD
    /// shrinks away.
    /// </summary>
    [NonSerialized] static public int BORN = 0;
    [NonSerialized] static public int SCORE = 10;
    /// <summary>
    /// Scale change per second, used by Zoom in both directions; at 2.0 a grow from 0 to 1 takes
    /// about half a second.
    /// </summary>
    [NonSerialized] static public float SCALE_SPEED = 2.0f;
    [NonSerialized] static public float MAX_SCALE = 0.7f;
    [NonSerialized] static public int LIVE = 1;
    [NonSerialized] static public int ACTIVE = 2;
    [NonSerialized] static public int DEAD = 3;

    //private
    private Vector3 direction = new Vector3 ( 0, 0, 0 );
    /// <summary>
    /// Shared scratch vector. Zoom overwrites all three components on each call, and the trigger
    /// reuses it for the flare offset.
    /// </summary>
    private Vector3 tmpVec = new Vector3( 0, 0, 0 );

    //public
    public int state;
    /// <summary>
    /// Assigned only when the post is touched, so it stays null for a post that never activates.
    /// </summary>
    public FlareFXHandler flareFXHandler;
    public Transform activationFXPrefab;

    //internal
    private Transform entityBarrierTransform;

    public Transform flareFXPrefab;

    public virtual void InitEntityBARRIER( Vector3 mp )
    {
        state = BORN;

        entityBarrierTransform = GetComponent(typeof(Transform)) as Transform;
        // Starting at zero scale is what lets Zoom(true) grow the post up to 1.
        entityBarrierTransform.localScale = Vector3.zero;

        // Rotates by the negated angle between the direction to mp and the current up axis, which
        // turns the post toward mp. The group passes the barrier midpoint here.
        direction = mp - entityBarrierTransform.position;
        float angle = GameUtility.ComputeOrientedAngleSlow2( direction.normalized, entityBarrierTransform.up );
        entityBarrierTransform.Rotate(0, 0, -angle);

        tmpVec = Vector3.zero;
    }

    public virtual void Update()
    {
        if( LoopHandler.gameInPause ) return;

        // LIVE and ACTIVE do nothing per frame; only BORN and DEAD animate.
        if( state == LIVE ) return;
        else
        if( state == BORN ){ this.Zoom( true ); }
        else
        if( state == DEAD && this.Zoom( false ) ) Destroy ( this.gameObject );
    }

    public virtual void ClearEntityBARRIER () { Destroy ( this.gameObject ); }

    public virtual void OnTriggerStay2D (Collider2D other)
    {
        // A touch only counts while the player is in hyper light, is live with post-hyper
        // invincibility, or the game is in panic mode. The inner LIVE check means each post
        // activates at most once.
        if( PlayerHandler.state == PlayerHandler.HYPER_LIGHT || ( PlayerHandler.state == PlayerHandler.LIVE && PlayerHandler.postHyperInvincible ) || InGameHandler.gameMode == InGameHandler.PANIC_MODE )
        if( state == LIVE )
        {
            ScoreHandler.ComputeScore( SCORE, false, false );

            state = ACTIVE;
            Destroy ( GetComponent<Collider>() );

            Transform tmpFlare = ( Transform ) Instantiate(flareFXPrefab, entityBarrierTransform.position, flareFXPrefab.rotation);
            // Moves the flare by half the post's up vector, negated and with z cleared. Translate
            // applies this offset in the flare's own space.
            tmpVec = entityBarrierTransform.up * (-0.5f);
            tmpVec.z = 0;
            tmpFlare.Translate ( tmpVec );

            Transform tmp = ( Transform ) Instantiate(activationFXPrefab, entityBarrierTransform.position, activationFXPrefab.rotation);

            // Both effects are parented to the post's parent rather than to the post, so they are
            // not destroyed along with it.
            tmpFlare.parent = entityBarrierTransform.parent;
            tmp.parent = entityBarrierTransform.parent;

            flareFXHandler = ( FlareFXHandler ) tmpFlare.GetComponent(typeof(FlareFXHandler));
            // The flare is started with true. The group later sets its state to DEAD when the
            // barrier ends.
            flareFXHandler.InitFlareFXHandler( true );

            if( LoopHandler.gameSoundsFXOn != 0 ) AudioManager.PlaySoundFX( AudioManager.BRR_ACTIVATION );
        }
    }

    /// <summary>
    /// Steps the scale by SCALE_SPEED times frame time. Growing clamps to exactly 1 on overshoot
    /// and sets LIVE. Shrinking returns true once x reaches zero. Example: at 60 fps each step is
    /// about 0.033, so growing from 0 passes 1 after about 30 frames.
    /// </summary>
    private bool Zoom ( bool start )
    {
        float step = SCALE_SPEED * Time.deltaTime;
        tmpVec.x = tmpVec.y = tmpVec.z = step;

        if( start )
        {
            entityBarrierTransform.localScale = entityBarrierTransform.localScale + tmpVec;
            if( entityBarrierTransform.localScale.x > 1 )
            {
                tmpVec.x = tmpVec.y = tmpVec.z = 1;
                entityBarrierTransform.localScale = tmpVec;

                state = LIVE;
            }
        }
        else
        {
            entityBarrierTransform.localScale = entityBarrierTransform.localScale - tmpVec;
            if( entityBarrierTransform.localScale.x <= 0 ) return true;
        }

        return false;
    }
}
