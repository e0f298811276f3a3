/*
 * Builds and runs one barrier made of two end posts and a laser between them, all parented under
 * this object. Init spawns both posts at the given positions facing the midpoint, then spawns a
 * laser at the midpoint that starts deactivated and is rotated along the line from the first post.
 * Once both posts are ACTIVE, Update turns the laser on and kills it after LASER_BARRIER_TTL
 * seconds of LIVE; when the laser object is gone, the posts are marked DEAD. If both posts have
 * not activated within ENTITY_BARRIER_TTL seconds, posts and laser are all torn down. The group
 * destroys itself once all three references are null.
 */
using System;
using UnityEngine;

[Serializable]
public class EntityBarrierGroup : MonoBehaviour
{
    /// <summary>
    /// Seconds the laser stays LIVE once both posts are active.
    /// </summary>
    [NonSerialized] static public float LASER_BARRIER_TTL = 7.0f;
    /// <summary>
    /// Seconds the posts wait for both to be activated before the whole barrier is removed.
    /// timer_ttl counts both phases and is reset when the laser turns on.
    /// </summary>
    [NonSerialized] static public float ENTITY_BARRIER_TTL = 8.0f;

    //private
    private EntityBarrier firstEntityScript;
    private EntityBarrier secondEntityScript;
    private LaserBarrier laserBarrierScript;

    //public
    public float timer_ttl;

    //internal
    private Transform entityBarrierGroupTransform;

    public Transform entityBARRIERPrefab;
    public Transform laserBarrierPrefab;

    public virtual void InitEntityBarrierGroup ( Vector3 midPoint, Vector3 position1, Vector3 position2 )
    {
        timer_ttl = 0;
        entityBarrierGroupTransform = GetComponent(typeof(Transform)) as Transform;

        // Both posts use the same prefab and become children of the group, so destroying the group
        // also removes any posts still left.
        Transform tmp1 = ( Transform ) Instantiate(entityBARRIERPrefab, position1, entityBARRIERPrefab.rotation);
        Transform tmp2 = ( Transform ) Instantiate(entityBARRIERPrefab, position2, entityBARRIERPrefab.rotation);

        tmp1.parent = entityBarrierGroupTransform;
        tmp2.parent = entityBarrierGroupTransform;

        firstEntityScript = ( EntityBarrier ) tmp1.GetComponent(typeof(EntityBarrier));
        // Each post is aimed at the midpoint, which is also where the laser is placed.
        firstEntityScript.InitEntityBARRIER( midPoint );

        secondEntityScript = ( EntityBarrier ) tmp2.GetComponent(typeof(EntityBarrier));
        secondEntityScript.InitEntityBARRIER( midPoint );

        Transform tmp3 = ( Transform ) Instantiate(laserBarrierPrefab, midPoint, laserBarrierPrefab.rotation);
        tmp3.parent = entityBarrierGroupTransform;

        // The laser's angle is taken from the first post toward the midpoint, with z cleared, and
        // measured against the prefab's up axis. This lays the laser along that line.
        Vector3 direction = new Vector3 ( 0, 0, 0 );
        direction = midPoint - tmp1.position;
        direction.z = 0;
        float angle = GameUtility.ComputeOrientedAngleSlow2( direction.normalized, laserBarrierPrefab.up );

        laserBarrierScript = ( LaserBarrier ) tmp3.GetComponent(typeof(LaserBarrier));
        // InitLaserBarrier leaves the laser DEACTIVE and hidden until both posts are active.
        laserBarrierScript.InitLaserBarrier( -angle, this );
    }

    public virtual void Update()
    {
        if( LoopHandler.gameInPause ) return;

        // Unity's overloaded null check is true for destroyed objects, so this fires after the
        // posts and laser have each destroyed themselves.
        if( firstEntityScript == null && secondEntityScript == null && laserBarrierScript == null ) Destroy( this.gameObject );
        else
        if( firstEntityScript.state == EntityBarrier.ACTIVE && secondEntityScript.state == EntityBarrier.ACTIVE )
        {
            // First frame with both posts active: enabling the script and setting BORN makes the
            // laser fade in, and the timer restarts for the laser phase.
            if( laserBarrierScript.state == LaserBarrier.DEACTIVE )
            {
                laserBarrierScript.enabled = true;
                laserBarrierScript.state = LaserBarrier.BORN;
                timer_ttl = 0;
            }
            else
            if( laserBarrierScript.state == LaserBarrier.LIVE )
            {
                // The timer only advances while LIVE, so fade-in time is not counted. Example: at
                // 60 fps it takes about 420 frames to reach 7 seconds.
                if( timer_ttl >= LASER_BARRIER_TTL )
                {
                    laserBarrierScript.state = LaserBarrier.DEAD;
                    // The laser is now DEAD but still exists while it fades. Once it has destroyed
                    // itself, the null branch below ends the posts.
                    Destroy ( laserBarrierScript.GetComponent<Collider>() );
                }
                else timer_ttl += Time.deltaTime;
            }
            else
            if( laserBarrierScript == null )
            {
                // The posts shrink away through their own Update, and their flares are told to end
                // too.
                firstEntityScript.state = EntityBarrier.DEAD;
                Destroy ( firstEntityScript.GetComponent<Collider>() );
                firstEntityScript.flareFXHandler.state = FlareFXHandler.DEAD;

                secondEntityScript.state = EntityBarrier.DEAD;
                Destroy ( secondEntityScript.GetComponent<Collider>() );
                secondEntityScript.flareFXHandler.state = FlareFXHandler.DEAD;

            }
        }
        else
        if( firstEntityScript != null && firstEntityScript.state != EntityBarrier.DEAD )
        {
            // At least one post is not active yet. If the laser is gone, for example after
            // ClearEntityBarrierGroup, the posts are ended. Flares are null-checked here because a
            // post that never activated has none.
            if( laserBarrierScript == null )
            {
                firstEntityScript.state = EntityBarrier.DEAD;
                Destroy ( firstEntityScript.GetComponent<Collider>() );
                if( firstEntityScript.flareFXHandler != null ) firstEntityScript.flareFXHandler.state = FlareFXHandler.DEAD;

                secondEntityScript.state = EntityBarrier.DEAD;
                Destroy ( secondEntityScript.GetComponent<Collider>() );
                if( secondEntityScript.flareFXHandler != null ) secondEntityScript.flareFXHandler.state = FlareFXHandler.DEAD;
            }
            else
            if( timer_ttl >= ENTITY_BARRIER_TTL )
            {
                // The waiting time ran out, so both posts and the still-hidden laser are ended.
                firstEntityScript.state = EntityBarrier.DEAD;
                Destroy ( firstEntityScript.GetComponent<Collider>() );
                if( firstEntityScript.flareFXHandler != null ) firstEntityScript.flareFXHandler.state = FlareFXHandler.DEAD;

                secondEntityScript.state = EntityBarrier.DEAD;
                Destroy ( secondEntityScript.GetComponent<Collider>() );
                if( secondEntityScript.flareFXHandler != null ) secondEntityScript.flareFXHandler.state = FlareFXHandler.DEAD;

                // A disabled script gets no Update calls, so the laser is re-enabled to let its
                // DEAD fade and self-destruct run.
                if( ! laserBarrierScript.enabled ) laserBarrierScript.enabled = true;

                laserBarrierScript.state = LaserBarrier.DEAD;
                Destroy ( laserBarrierScript.GetComponent<Collider>() );
            }
            else timer_ttl += Time.deltaTime;
        }
    }

    /// <summary>
    /// Forces the laser to fade out and remove itself. Once it is gone, Update ends the posts, and
    /// the group then destroys itself.
    /// </summary>
    public virtual void ClearEntityBarrierGroup ()
    {
        if( laserBarrierScript != null )
        {
            if( ! laserBarrierScript.enabled ) laserBarrierScript.enabled = true;

            laserBarrierScript.state = LaserBarrier.DEAD;
            Destroy ( laserBarrierScript.GetComponent<Collider>() );            
        }
    }
}
