/// <summary>
/// Opens or closes a screen by scaling screenTransform. Init with START_FADE_IN grows the scale
/// from 0 to 1 at a steady accFact per second. START_FADE_OUT instead shrinks the scale from 1 to 0
/// by a step that grows each frame. A finished fade-in clears itself back to NONE and disables the
/// component. A finished fade-out stays enabled in DONE, for callers to poll.
/// </summary>
[System.Serializable]
public class ScreenTransition : UnityEngine.MonoBehaviour
{
    [System.NonSerialized]
    public static int NONE = -1;
    [System.NonSerialized]
    public static int COMPLETE_FADE_IN = 1;
    [System.NonSerialized]
    public static int START_FADE_OUT = 2;
    [System.NonSerialized]
    public static int COMPLETE_FADE_OUT = 3;
    [System.NonSerialized]
    public static int DONE = 4;
    [System.NonSerialized]
    public static int START_FADE_IN;
    
    [UnityEngine.HideInInspector]
    public int state;
    /// <summary>
    /// In a fade-in, acceleration is the current scale. In a fade-out, it is the amount taken off
    /// the scale each frame.
    /// </summary>
    private float acceleration;
    private float accelFactor;
    
    public UnityEngine.Transform screenTransform;

    public ScreenTransition() : base()
    { 
        state = NONE; 
    }

    public virtual void Awake()
    {
    }

    public virtual void Init(int fadeState, float accFact)
    {
        this.enabled = true;
        this.state = fadeState;
        this.accelFactor = accFact;
        // START_FADE_IN is 0 by default. For any state other than the two starting states, Init
        // leaves the scale and acceleration untouched.
        if (this.state == START_FADE_IN)
        {
            this.screenTransform.localScale = new UnityEngine.Vector3(0, 0, 0);
            this.acceleration = 0;
        }
        else if (this.state == START_FADE_OUT)
        {
            this.screenTransform.localScale = new UnityEngine.Vector3(1, 1, 1);
            this.acceleration = 0;
        }
    }

    public virtual void Update()
    {
        float deltaTime = UnityEngine.Time.deltaTime;
        if (deltaTime > 0.0625f)
            deltaTime = 0.0625f;
        if (this.state == START_FADE_IN)
        {
            // For example, accFact 2 at 60 fps adds about 0.033 per frame, so the scale passes 1
            // after about 0.5 s and is snapped to 1.
            this.acceleration += deltaTime * this.accelFactor;
            this.screenTransform.localScale = new UnityEngine.Vector3(this.acceleration, this.acceleration, this.acceleration);
            if (this.screenTransform.localScale.x > 1)
            {
                this.state = COMPLETE_FADE_IN;
                this.screenTransform.localScale = new UnityEngine.Vector3(1, 1, 1);
                this.acceleration = 0;
            }
        }
        else if (this.state == START_FADE_OUT)
        {
            this.acceleration += deltaTime * this.accelFactor;
            // Taking off a growing step makes the shrink quadratic. The total removed after t
            // seconds is about accFact*t*t/2, so closing takes about sqrt(2/accFact) s, which is 1
            // s for accFact 2.
            this.screenTransform.localScale = this.screenTransform.localScale - new UnityEngine.Vector3(this.acceleration, this.acceleration, this.acceleration);
            if (this.screenTransform.localScale.x < 0)
            {
                // Each COMPLETE state lasts one frame. The next Update clears a fade-in to NONE or
                // moves a fade-out to DONE.
                this.state = COMPLETE_FADE_OUT;
                this.screenTransform.localScale = UnityEngine.Vector3.zero;
                this.acceleration = 0;
            }
        }
        else if (this.state == COMPLETE_FADE_IN || this.state == COMPLETE_FADE_OUT)
            if (this.state == COMPLETE_FADE_IN)
                this.Clear();
            else
                this.state = DONE;
    }

    public virtual void Clear()
    {
        this.enabled = false;
        this.state = NONE;
    }

    public virtual void Main()
    {
    }
}
