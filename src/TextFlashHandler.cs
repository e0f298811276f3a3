/// <summary>
/// Blinks a TextMesh without end by ramping its alpha up and down at 2 per second. It never reaches
/// DONE by itself; only Clear stops it, and Clear also deactivates the GameObject.
/// </summary>
[System.Serializable]
public class TextFlashHandler : UnityEngine.MonoBehaviour
{
    [System.NonSerialized]
    public static int NONE;
    [System.NonSerialized]
    public static int FLASH_IN = 1;
    [System.NonSerialized]
    public static int FLASH_OUT = 2;
    [System.NonSerialized]
    public static int DONE = 3;

    [UnityEngine.HideInInspector]
    public int state;
    private float timer;

    private UnityEngine.Transform textTransform;
    private UnityEngine.TextMesh textMesh;

    public TextFlashHandler() : base()
    { state = NONE; }

    public virtual void Awake()
    {
        this.textTransform = (UnityEngine.Transform) this.GetComponent(typeof(UnityEngine.Transform));
        this.textMesh = (UnityEngine.TextMesh) this.GetComponent(typeof(UnityEngine.TextMesh));
    }

    public virtual void Start()
    {
        // Unity calls Start once before the first Update, so the blink begins by raising alpha
        // from whatever value the mesh already has.
        this.enabled = true;
        this.state = FLASH_IN;
        this.timer = 0;
        this.gameObject.SetActive(true);
    }

    public virtual void Update()
    {
        float deltaTime = UnityEngine.Time.deltaTime;
        if (deltaTime > 0.0625f)
            deltaTime = 0.0625f;
        if (this.state == FLASH_IN)
        {
            // From alpha 0 the rise takes about 0.5 s, so a full blink lasts about 1 s. At each
            // turn the alpha is snapped to exactly 1 or 0.
            this.textMesh.color = new UnityEngine.Color(this.textMesh.color.r, this.textMesh.color.g, this.textMesh.color.b, this.textMesh.color.a + deltaTime * 2);
            if (this.textMesh.color.a >= 1)
            {
                this.state = FLASH_OUT;
                this.textMesh.color = new UnityEngine.Color(this.textMesh.color.r, this.textMesh.color.g, this.textMesh.color.b, 1);
            }
        }
        else if (this.state == FLASH_OUT)
        {
            this.textMesh.color = new UnityEngine.Color(this.textMesh.color.r, this.textMesh.color.g, this.textMesh.color.b, this.textMesh.color.a - deltaTime * 2);
            if (this.textMesh.color.a <= 0)
            {
                this.state = FLASH_IN;
                this.textMesh.color = new UnityEngine.Color(this.textMesh.color.r, this.textMesh.color.g, this.textMesh.color.b, 0);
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
