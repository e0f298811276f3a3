/*
 * Animates the laser segment of a barrier, which its group creates hidden and DEACTIVE. Once the
 * group sets BORN and enables the script, Update shows the renderer and fades alpha up to
 * MAX_ALPHA. In LIVE it scrolls the texture and flickers between the material's starting color and
 * white. In DEAD it fades alpha back down and destroys itself once alpha drops below zero. The
 * group makes every state change except the move from BORN to LIVE, and it watches for this object
 * becoming null.
 */
using System;
using UnityEngine;
using Random=UnityEngine.Random;

[Serializable]
public class LaserBarrier : MonoBehaviour
{
    [NonSerialized] static public int BORN = 0;
    [NonSerialized] static public float FADE_SPEED = 2.0f;
    [NonSerialized] static public float SCROLL_SPEED = 1.3f;
    [NonSerialized] static public float MAX_ALPHA = 0.5f;
    [NonSerialized] static public float SCALE = 3.5f;
    [NonSerialized] static public int DEACTIVE = -1;
    [NonSerialized] static public int LIVE = 1;
    [NonSerialized] static public int DEAD = 2;

    //private
    private Color color1;
    private Color color2;

    /// <summary>
    /// Texture scroll position, kept in the range [0, 1) by subtracting 1 whenever it wraps.
    /// </summary>
    private float offset;

    //public
    public int state;
    public EntityBarrierGroup scriptEBG;

    //internal
    private Transform laserBarrierTransform;
    private Renderer laserBarrierRenderer;

    public virtual void InitLaserBarrier ( float angle, EntityBarrierGroup sebg )
    {
        // The laser stays invisible and idle until the group switches it to BORN.
        state = DEACTIVE;
        scriptEBG = sebg;

        laserBarrierRenderer = ( Renderer ) GetComponent(typeof(Renderer));
        laserBarrierTransform = ( Transform ) GetComponent(typeof(Transform));

        laserBarrierRenderer.enabled = false;

        Vector3 tmpScale = laserBarrierTransform.localScale;
        tmpScale.y = SCALE;
        laserBarrierTransform.localScale = tmpScale;
        laserBarrierTransform.Rotate(0, 0, angle);

        // The two flicker colors are the material color as found here, which still has its
        // starting alpha, and opaque white.
        color1 = laserBarrierRenderer.material.color;
        color2 = Color.white;

        // Alpha starts at zero so that Fade(true) can raise it.
        float alpha = 0;
        Color tmpColor = laserBarrierRenderer.material.color;
        tmpColor.a = alpha;
        laserBarrierRenderer.material.color = tmpColor;

        offset = 0;

        // The activation sound plays as soon as the laser is spawned, before it becomes visible.
        if( LoopHandler.gameSoundsFXOn != 0 ) AudioManager.PlaySoundFX( AudioManager.BRR_ACTIVATION );
    }

    public virtual void Update()
    {
        if( LoopHandler.gameInPause ) return;

        laserBarrierTransform.position = laserBarrierTransform.position;

        if( state == DEACTIVE ) return;
        else
        if( state == BORN )
        {
            if( ! laserBarrierRenderer.enabled ) laserBarrierRenderer.enabled = true;            
            this.Fade( true );
        }
        else
        if( state == LIVE )
        {
            offset += Time.deltaTime * SCROLL_SPEED;
            // Example: at 60 fps an offset of 0.99 grows by about 0.022 to 1.012, which wraps to
            // 0.012.
            if( offset >= 1 ) offset--;

            // The x offset is pinned to 0 and y is set to -offset, so the texture scrolls along y
            // only.
            float tmp = 0;
            Vector2 tmpVec = laserBarrierRenderer.material.mainTextureOffset;
            tmpVec.x = tmp;
            laserBarrierRenderer.material.mainTextureOffset = tmpVec;

            tmp = -offset;
            tmpVec = laserBarrierRenderer.material.mainTextureOffset;
            tmpVec.y = tmp;
            laserBarrierRenderer.material.mainTextureOffset = tmpVec;

            // A fresh random pick each frame is what produces the flicker.
            if( Random.value >= 0.5f ) laserBarrierRenderer.material.color = color1;
            else laserBarrierRenderer.material.color = color2;
        }
        else
        if( state == DEAD && this.Fade( false ) ) ClearLaserBarrier ();
    }

    public virtual void ClearLaserBarrier () { Destroy ( this.gameObject ); }

    /// <summary>
    /// Moves alpha by FADE_SPEED per second. Fading in clamps at MAX_ALPHA and sets LIVE. Fading
    /// out returns true once alpha is below zero. Example: at 2 per second, going from 0 to 0.5
    /// takes about a quarter second.
    /// </summary>
    private bool Fade ( bool start )
    {
        float step = FADE_SPEED * Time.deltaTime;

        if ( start )
        {
            float alpha = laserBarrierRenderer.material.color.a + step;
            Color color = laserBarrierRenderer.material.color;
            color.a = alpha;
            laserBarrierRenderer.material.color = color;

            if( laserBarrierRenderer.material.color.a >= MAX_ALPHA )
            {
                alpha = MAX_ALPHA;
                color = laserBarrierRenderer.material.color;
                color.a = alpha;
                laserBarrierRenderer.material.color = color;

                state = LIVE;
            }
        }
        else
        {
            float alpha = laserBarrierRenderer.material.color.a - step;
            Color color = laserBarrierRenderer.material.color;
            color.a = alpha;
            laserBarrierRenderer.material.color = color;

            if( laserBarrierRenderer.material.color.a < 0 ) return true;
        }

        return false;
    }
}
