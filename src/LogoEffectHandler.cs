/// <summary>
/// Plays a one-shot splash sequence. Two name sprites fade in one after the other, and the logo
/// sprite starts its BounceEffect. Three note sprites then bounce in 0.2 s apart, and finally all
/// six sprites fade out and their GameObjects are destroyed. Update moves an int state machine
/// forward by at most one branch per frame, and nothing happens until Init leaves NONE. Awake hides
/// all six renderers and caches the BounceEffect components. The code reads each component's
/// enabled flag as "that animation has finished".
/// </summary>
[System.Serializable]
public class LogoEffectHandler : UnityEngine.MonoBehaviour
{
    [System.NonSerialized]
    public static int NONE = -1;
    [System.NonSerialized]
    public static int FADEIN_TEXT_START;
    [System.NonSerialized]
    public static int FADEIN_TEXT_UPDATE = 1;
    [System.NonSerialized]
    public static int FADEIN_TEXT_DONE = 2;
    [System.NonSerialized]
    public static int FADEIN_LOGO_START = 3;
    [System.NonSerialized]
    public static int FADEIN_LOGO_UPDATE = 4;
    [System.NonSerialized]
    public static int FADEIN_LOGO_DONE = 5;
    [System.NonSerialized]
    public static int DONE = 6;


    /// <summary>
    /// Holds one of the static constants above. It is NONE until Init runs, and FADEIN_TEXT_START
    /// is 0 by default.
    /// </summary>
    public int state;

    /// <summary>
    /// bounceCount is the number of notes started, from 0 to 3. timer counts seconds once the logo
    /// bounce is over and the second name is opaque, which sets the spacing between notes.
    /// </summary>
    private int bounceCount;
    private float timer;

    public UnityEngine.SpriteRenderer normeNixLogoRenderer;
    public UnityEngine.SpriteRenderer normeNixName01Renderer;
    public UnityEngine.SpriteRenderer normeNixName02Renderer;
    public UnityEngine.SpriteRenderer normeNixNote01Renderer;
    public UnityEngine.SpriteRenderer normeNixNote02Renderer;
    public UnityEngine.SpriteRenderer normeNixNote03Renderer;

    private BounceEffect normeNixLogoScript;
    private BounceEffect normeNixNote01Script;
    private BounceEffect normeNixNote02Script;
    private BounceEffect normeNixNote03Script;

    public LogoEffectHandler() : base()
    { state = NONE; }

    public virtual void Awake()
    {
        // The logo and each note sprite must carry a BounceEffect. The name sprites are only
        // faded, so they need none.
        this.normeNixLogoScript = (BounceEffect) this.normeNixLogoRenderer.GetComponent(typeof(BounceEffect));
        this.normeNixNote01Script = (BounceEffect) this.normeNixNote01Renderer.GetComponent(typeof(BounceEffect));
        this.normeNixNote02Script = (BounceEffect) this.normeNixNote02Renderer.GetComponent(typeof(BounceEffect));
        this.normeNixNote03Script = (BounceEffect) this.normeNixNote03Renderer.GetComponent(typeof(BounceEffect));
        // Every sprite starts hidden, and Update enables each one at its own step.
        this.normeNixLogoRenderer.enabled = false;
        this.normeNixName01Renderer.enabled = false;
        this.normeNixName02Renderer.enabled = false;
        this.normeNixNote01Renderer.enabled = false;
        this.normeNixNote02Renderer.enabled = false;
        this.normeNixNote03Renderer.enabled = false;
    }

    public virtual void Init()
    {
        // The next Update makes the two name sprites visible at alpha 0.
        this.enabled = true;
        this.state = FADEIN_TEXT_START;
    }

    public virtual void Update()
    {
        float deltaTime = UnityEngine.Time.deltaTime;
        // The step is capped at 1/16 s so a frame hitch cannot skip through several alpha steps at
        // once.
        if (deltaTime > 0.0625f)
            deltaTime = 0.0625f;
        if (this.state == FADEIN_TEXT_START)
        {
            // Alpha is set to 0 in the same frame the sprites are enabled, so they never show at
            // the prefab's own alpha.
            this.normeNixName01Renderer.enabled = true;
            this.normeNixName02Renderer.enabled = true;
            this.normeNixName01Renderer.color = new UnityEngine.Color(this.normeNixName01Renderer.color.r, this.normeNixName01Renderer.color.g, this.normeNixName01Renderer.color.b, 0);
            this.normeNixName02Renderer.color = new UnityEngine.Color(this.normeNixName02Renderer.color.r, this.normeNixName02Renderer.color.g, this.normeNixName02Renderer.color.b, 0);
            this.state = FADEIN_TEXT_UPDATE;
        }
        else if (this.state == FADEIN_TEXT_UPDATE)
        {
            // Only the first name fades here, at 0.7 per second. From 0 it reaches 0.4 after about
            // 0.57 s, and then the second name joins.
            this.normeNixName01Renderer.color = new UnityEngine.Color(this.normeNixName01Renderer.color.r, this.normeNixName01Renderer.color.g, this.normeNixName01Renderer.color.b, this.normeNixName01Renderer.color.a + deltaTime * 0.7f);
            if (this.normeNixName01Renderer.color.a >= 0.4f)
                this.state = FADEIN_TEXT_DONE;
        }
        else if (this.state == FADEIN_TEXT_DONE)
        {
            // An alpha below 1 rises by 0.7 per second. The step can overshoot past 1 for one
            // frame, and the next frame's else branch sets it back to exactly 1. At exactly 1
            // neither branch runs.
            if (this.normeNixName02Renderer.color.a < 1)
            {
                this.normeNixName02Renderer.color = new UnityEngine.Color(this.normeNixName02Renderer.color.r, this.normeNixName02Renderer.color.g, this.normeNixName02Renderer.color.b, this.normeNixName02Renderer.color.a + deltaTime * 0.7f);
            }
            else if (this.normeNixName02Renderer.color.a > 1)
            {
                this.normeNixName02Renderer.color = new UnityEngine.Color(this.normeNixName02Renderer.color.r, this.normeNixName02Renderer.color.g, this.normeNixName02Renderer.color.b, 1);
            }
            
            if (this.normeNixName01Renderer.color.a < 1)
            {
                this.normeNixName01Renderer.color = new UnityEngine.Color(this.normeNixName01Renderer.color.r, this.normeNixName01Renderer.color.g, this.normeNixName01Renderer.color.b, this.normeNixName01Renderer.color.a + deltaTime * 0.7f);
            }
            else if (this.normeNixName01Renderer.color.a > 1)
            {
                this.normeNixName01Renderer.color = new UnityEngine.Color(this.normeNixName01Renderer.color.r, this.normeNixName01Renderer.color.g, this.normeNixName01Renderer.color.b, 1);
            }
            
            // The logo starts once the second name reaches 0.6, about 0.86 s into its fade. By
            // then the first name, which started from about 0.4, is close to full.
            if (this.normeNixName02Renderer.color.a >= 0.6f)
                this.state = FADEIN_LOGO_START;
        }
        else if (this.state == FADEIN_LOGO_START)
        {
            // This branch runs for a single frame. The logo bounce is started once, both fades
            // take one more step, and the state moves on at once, so the BounceEffect's Init is
            // not called again.
            this.normeNixLogoRenderer.enabled = true;
            this.normeNixLogoScript.Init();
            if (this.normeNixName02Renderer.color.a < 1)
            {
                this.normeNixName02Renderer.color = new UnityEngine.Color(this.normeNixName02Renderer.color.r, this.normeNixName02Renderer.color.g, this.normeNixName02Renderer.color.b, this.normeNixName02Renderer.color.a + deltaTime * 0.7f);
            }
            else if (this.normeNixName02Renderer.color.a > 1)
            {
                this.normeNixName02Renderer.color = new UnityEngine.Color(this.normeNixName02Renderer.color.r, this.normeNixName02Renderer.color.g, this.normeNixName02Renderer.color.b, 1);
            }

            if (this.normeNixName01Renderer.color.a < 1)
            {
                this.normeNixName01Renderer.color = new UnityEngine.Color(this.normeNixName01Renderer.color.r, this.normeNixName01Renderer.color.g, this.normeNixName01Renderer.color.b, this.normeNixName01Renderer.color.a + deltaTime * 0.7f);
            }
            else if (this.normeNixName01Renderer.color.a > 1)
            {
                this.normeNixName01Renderer.color = new UnityEngine.Color(this.normeNixName01Renderer.color.r, this.normeNixName01Renderer.color.g, this.normeNixName01Renderer.color.b, 1);
            }
            this.state = FADEIN_LOGO_UPDATE;
        }
        else if (this.state == FADEIN_LOGO_UPDATE)
        {
            // The same fade continues until both names sit at exactly 1.
            if (this.normeNixName02Renderer.color.a < 1)
            {
                this.normeNixName02Renderer.color = new UnityEngine.Color(this.normeNixName02Renderer.color.r, this.normeNixName02Renderer.color.g, this.normeNixName02Renderer.color.b, this.normeNixName02Renderer.color.a + deltaTime * 0.7f);
            }
            else if (this.normeNixName02Renderer.color.a > 1)
            {
                this.normeNixName02Renderer.color = new UnityEngine.Color(this.normeNixName02Renderer.color.r, this.normeNixName02Renderer.color.g, this.normeNixName02Renderer.color.b, 1);
            }

            if (this.normeNixName01Renderer.color.a < 1)
            {
                this.normeNixName01Renderer.color = new UnityEngine.Color(this.normeNixName01Renderer.color.r, this.normeNixName01Renderer.color.g, this.normeNixName01Renderer.color.b, this.normeNixName01Renderer.color.a + deltaTime * 0.7f);
            }
            else if (this.normeNixName01Renderer.color.a > 1)
            {
                this.normeNixName01Renderer.color = new UnityEngine.Color(this.normeNixName01Renderer.color.r, this.normeNixName01Renderer.color.g, this.normeNixName01Renderer.color.b, 1);
            }

            // if the logo animation has finished
            if (!this.normeNixLogoScript.enabled)
            {
                // if the second text renderer is fully visible, then start the next animation
                if (this.normeNixName02Renderer.color.a >= 1)
                {
                    // The timer only grows while both conditions above hold, so the 0.2 s and 0.4
                    // s note delays count from the frame the logo finished and the second name
                    // became opaque.
                    this.timer += deltaTime;
                    // animate the notes 
                    if (this.bounceCount == 0)
                    {
                        // The else-if chain starts at most one note per frame. Note one starts on
                        // the first qualifying frame, note two once the timer reaches 0.2 s, and
                        // note three at 0.4 s.
                        this.normeNixNote01Renderer.enabled = true;
                        this.normeNixNote01Script.Init();
                        this.bounceCount++;
                    }
                    else if (this.timer >= 0.2f && this.bounceCount == 1)
                    {
                        this.normeNixNote02Renderer.enabled = true;
                        this.normeNixNote02Script.Init();
                        this.bounceCount++;
                    }
                    else if (this.timer >= 0.4f && this.bounceCount == 2)
                    {
                        this.normeNixNote03Renderer.enabled = true;
                        this.normeNixNote03Script.Init();
                        this.bounceCount++;
                    }
                    
                    // Only the third note's BounceEffect is waited on. Notes one and two are not
                    // checked before the fade-out begins.
                    if (!this.normeNixNote03Script.enabled && this.bounceCount == 3)
                        this.state = FADEIN_LOGO_DONE;
                }
            }
        }
        else if (this.state == FADEIN_LOGO_DONE)
        {
            // Every sprite loses alpha at 0.5 per second, but only the logo's alpha ends the
            // phase. From alpha 1 that takes about 2 s, and the other sprites are destroyed at
            // whatever alpha they have by then.
            this.normeNixLogoRenderer.color = new UnityEngine.Color(this.normeNixLogoRenderer.color.r, this.normeNixLogoRenderer.color.g, this.normeNixLogoRenderer.color.b, this.normeNixLogoRenderer.color.a - deltaTime * 0.5f);
            this.normeNixName01Renderer.color = new UnityEngine.Color(this.normeNixName01Renderer.color.r, this.normeNixName01Renderer.color.g, this.normeNixName01Renderer.color.b, this.normeNixName01Renderer.color.a - deltaTime * 0.5f);
            this.normeNixName02Renderer.color = new UnityEngine.Color(this.normeNixName02Renderer.color.r, this.normeNixName02Renderer.color.g, this.normeNixName02Renderer.color.b, this.normeNixName02Renderer.color.a - deltaTime * 0.5f);
            this.normeNixNote01Renderer.color = new UnityEngine.Color(this.normeNixNote01Renderer.color.r, this.normeNixNote01Renderer.color.g, this.normeNixNote01Renderer.color.b, this.normeNixNote01Renderer.color.a - deltaTime * 0.5f);
            this.normeNixNote02Renderer.color = new UnityEngine.Color(this.normeNixNote02Renderer.color.r, this.normeNixNote02Renderer.color.g, this.normeNixNote02Renderer.color.b, this.normeNixNote02Renderer.color.a - deltaTime * 0.5f);
            this.normeNixNote03Renderer.color = new UnityEngine.Color(this.normeNixNote03Renderer.color.r, this.normeNixNote03Renderer.color.g, this.normeNixNote03Renderer.color.b, this.normeNixNote03Renderer.color.a - deltaTime * 0.5f);
            if (this.normeNixLogoRenderer.color.a <= 0)
                this.state = DONE;
        }
        else if (this.state == DONE)
        {
            // The GameObjects of all six sprites are destroyed and this component disables itself.
            // The state stays DONE, so code that reads state can see the sequence has ended.
            UnityEngine.Object.Destroy(this.normeNixLogoRenderer.gameObject);
            UnityEngine.Object.Destroy(this.normeNixName01Renderer.gameObject);
            UnityEngine.Object.Destroy(this.normeNixName02Renderer.gameObject);
            UnityEngine.Object.Destroy(this.normeNixNote01Renderer.gameObject);
            UnityEngine.Object.Destroy(this.normeNixNote02Renderer.gameObject);
            UnityEngine.Object.Destroy(this.normeNixNote03Renderer.gameObject);
            this.enabled = false;
        }
    }

    public virtual void Clear()
    {
        // This stops the sequence where it stands without hiding or destroying any sprite.
        this.enabled = false;
        this.state = NONE;
    }

    public virtual void Main()
    {
    }
}
