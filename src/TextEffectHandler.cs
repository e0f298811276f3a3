/// <summary>
/// Shows a TextMesh as a pop-in caption. Init activates the GameObject with the text at double size
/// and alpha 0. Update shrinks it to normal size while fading it in, holds it for two seconds, then
/// grows it and fades it out. Clear then deactivates the GameObject and leaves the state at DONE,
/// for about 3.5 s in all. Init calls Awake itself if the components are not cached yet.
/// </summary>
[System.Serializable]
public class TextEffectHandler : UnityEngine.MonoBehaviour
{
    [System.NonSerialized]
    public static int NONE;
    [System.NonSerialized]
    public static int WAITING = 1;
    [System.NonSerialized]
    public static int FADE_IN = 2;
    [System.NonSerialized]
    public static int FADE_OUT = 3;
    [System.NonSerialized]
    public static int DONE = 4;

    [UnityEngine.HideInInspector]
    public int state;
    private float timer;

    private UnityEngine.Transform textTransform;
    private UnityEngine.TextMesh textMesh;

    public TextEffectHandler() : base()
    {
        state = NONE; 
    }

    public virtual void Awake()
    {
        this.textTransform = (UnityEngine.Transform) this.GetComponent(typeof(UnityEngine.Transform));
        this.textMesh = (UnityEngine.TextMesh) this.GetComponent(typeof(UnityEngine.TextMesh));
    }

    public virtual void Init()
    {
        if (this.textTransform == null)
            this.Awake();
        this.enabled = true;
        this.state = FADE_IN;
        this.timer = 0;
        this.gameObject.SetActive(true);
        // Scale starts at 2 and shrinks by 2 per second while alpha rises by 2 per second from 0.
        // Both reach their targets after about 0.5 s, and the values are then snapped to exactly
        // 1.
        this.textTransform.localScale = new UnityEngine.Vector3(2, 2, 2);
        this.textMesh.color = new UnityEngine.Color(this.textMesh.color.r, this.textMesh.color.g, this.textMesh.color.b, 0);
    }

    public virtual void Update()
    {
        float deltaTime = UnityEngine.Time.deltaTime;
        // The step is capped at 1/16 s so a long frame cannot skip most of a phase.
        if (deltaTime > 0.0625f)
            deltaTime = 0.0625f;
        if (this.state == FADE_IN)
        {
            this.textTransform.localScale = this.textTransform.localScale - new UnityEngine.Vector3(deltaTime * 2, deltaTime * 2, deltaTime * 2);
            this.textMesh.color = new UnityEngine.Color(this.textMesh.color.r, this.textMesh.color.g, this.textMesh.color.b, this.textMesh.color.a + deltaTime * 2);
            if (this.textTransform.localScale.x < 1)
            {
                // finished fading, wait for a while now
                this.state = WAITING;
                this.textTransform.localScale = new UnityEngine.Vector3(1, 1, 1);
                this.textMesh.color = new UnityEngine.Color(this.textMesh.color.r, this.textMesh.color.g, this.textMesh.color.b, 1);
            }
        }
        else if (this.state == WAITING)
        {
            // Only Init resets the timer. The hold ends on the first frame after more than 2 s.
            this.timer += deltaTime;
            if (this.timer > 2)
                this.state = FADE_OUT;
        }
        else if (this.state == FADE_OUT)
        {
            // The fade-out runs at half speed: scale goes from 1 to 2 and alpha from 1 to 0 over
            // about 1 s, then both are snapped before Clear runs.
            this.textTransform.localScale = this.textTransform.localScale + new UnityEngine.Vector3(deltaTime, deltaTime, deltaTime);
            this.textMesh.color = new UnityEngine.Color(this.textMesh.color.r, this.textMesh.color.g, this.textMesh.color.b, this.textMesh.color.a - deltaTime);
            if (this.textTransform.localScale.x > 2)
            {
                this.textTransform.localScale = new UnityEngine.Vector3(2, 2, 2);
                this.textMesh.color = new UnityEngine.Color(this.textMesh.color.r, this.textMesh.color.g, this.textMesh.color.b, 0);
                this.Clear();
            }
        }
    }

    public virtual void Clear()
    {
        this.enabled = false;
        this.state = DONE;
        this.gameObject.SetActive(false);
    }

    public virtual void Main()
    {
    }
}
