/// <summary>
/// Plays a short press animation on a sprite button. Init enables the component, sets PRESSED,
/// picks the graphic effect and plays a sound effect when LoopHandler.gameSoundsFXOn equals
/// SET_TO_ON. Update then either tints the sprite toward pressedColor or shrinks it to 70% of its
/// base scale. After that it moves to WAITING, and on the following frame Clear(false) disables the
/// component and sets RELEASED. Awake must have cached the renderer, transform, base colour and
/// base scale first, and Init calls Awake itself when the transform is still missing. Clear(true)
/// is the full reset, which also drops the selection.
/// </summary>
[System.Serializable]
public class ButtonStandardHandler : UnityEngine.MonoBehaviour
{
    [System.NonSerialized]
    public static int WAITING = -1;
    [System.NonSerialized]
    public static int PRESSED = 1;
    [System.NonSerialized]
    public static int SELECTED = 2;
    [System.NonSerialized]
    public static int RELEASED;
    [System.NonSerialized]
    public static int FX_NONE = -1;
    [System.NonSerialized]
    public static int SCALE_DOWN = 1;
    [System.NonSerialized]
    public static int COLOR_CHANGE;
    
    [UnityEngine.HideInInspector]
    public int state;
    private int graphicFxType;

    public bool isSelected;

    [UnityEngine.HideInInspector]
    public bool selectionOn;

    public UnityEngine.Color pressedColor;
    public UnityEngine.Color baseColor;

    private float changeColorTimer;

    private UnityEngine.Vector3 baseScale;

    private UnityEngine.SpriteRenderer buttonRenderer;
    private UnityEngine.Transform buttonTransform;

    /// <summary>
    /// RELEASED and COLOR_CHANGE are both 0 by default. baseScale stays zero until Awake reads the
    /// real local scale.
    /// </summary>
    public ButtonStandardHandler() : base()
    {
        state = RELEASED;
        graphicFxType = COLOR_CHANGE;
        pressedColor = UnityEngine.Color.cyan;
        baseColor = UnityEngine.Color.white;
        baseScale = UnityEngine.Vector3.zero;
    }

    public virtual void Awake()
    {
        // The renderer is optional, and every colour step checks it for null. The transform is
        // always used.
        this.buttonRenderer = (UnityEngine.SpriteRenderer) this.GetComponent(typeof(UnityEngine.SpriteRenderer));
        this.buttonTransform = (UnityEngine.Transform) this.GetComponent(typeof(UnityEngine.Transform));
        if (this.buttonRenderer != null)
            this.baseColor = this.buttonRenderer.color;
        this.baseScale = this.buttonTransform.localScale;
    }

    public virtual void Init(int gfxType, int sfxType)
    {
        // Init can run before Unity has called Awake, so it caches the components itself when
        // needed.
        if (this.buttonTransform == null)
            this.Awake();
        this.enabled = true;
        this.state = PRESSED;
        this.graphicFxType = gfxType;
        this.changeColorTimer = 0;
        // Restoring baseColor first makes each press tint start from the unpressed colour, even if
        // an earlier press left a selection tint.
        if (this.graphicFxType == COLOR_CHANGE && this.buttonRenderer != null)
            this.buttonRenderer.color = this.baseColor;
        if (LoopHandler.gameSoundsFXOn == LoopHandler.SET_TO_ON)
            AudioManager.PlaySoundFX(sfxType);
    }

    public virtual void Update()
    {
        float deltaTime = UnityEngine.Time.deltaTime;
        // Clamping the step to 1/16 s keeps one long frame from finishing the effect in a single
        // jump.
        if (deltaTime > 0.0625f)
            deltaTime = 0.0625f;
        if (this.state == PRESSED)
            if (this.graphicFxType == COLOR_CHANGE)
            {
                // The timer advances four units per second. Color.Lerp clamps t to 0..1, so the
                // colour equals pressedColor once the timer reaches 1, about 0.25 s of frames.
                this.changeColorTimer += deltaTime * 4;
                if (this.buttonRenderer != null)
                    this.buttonRenderer.color = UnityEngine.Color.Lerp(this.baseColor, this.pressedColor, this.changeColorTimer);
                if (this.buttonRenderer != null && this.buttonRenderer.color == this.pressedColor)
                    this.state = WAITING;
            }
            else if (this.graphicFxType == SCALE_DOWN)
            {
                UnityEngine.Vector3 vector = this.buttonTransform.localScale;
                // Each frame removes 4*deltaTime of the current x and y scale, so the shrink slows
                // as it goes. At 60 fps the button is about 0.708 of base after five frames and
                // passes 0.7 on the sixth, where it is snapped to exactly 0.7.
                this.buttonTransform.localScale = this.buttonTransform.localScale - new UnityEngine.Vector3(vector.x * deltaTime * 4, vector.y * deltaTime * 4, 0);
                if (this.buttonTransform.localScale.x <= this.baseScale.x * 0.7f || this.buttonTransform.localScale.y <= this.baseScale.y * 0.7f)
                {
                    this.state = WAITING;
                    this.buttonTransform.localScale = this.baseScale * 0.7f;
                }
            }
            else
                this.state = WAITING;
        else if (this.state == WAITING)
            this.Clear(false);
    }

    public virtual void Clear(bool full)
    {
        if (!full)
        {
            this.enabled = false;
            this.state = RELEASED;
            // A selectable button that was not yet selected becomes selected when it is released.
            if (!this.selectionOn || this.isSelected)
            {
            }
            else
                this.isSelected = true;
            this.changeColorTimer = 0;
            // With selectionOn set, the pressed tint is kept rather than reset, so it stays on as
            // the selection highlight. A scaled-down button always gets its base scale back.
            if (!this.selectionOn && this.graphicFxType == COLOR_CHANGE && this.buttonRenderer != null)
                this.buttonRenderer.color = this.baseColor;
            else if (this.graphicFxType == SCALE_DOWN)
                this.buttonTransform.localScale = this.baseScale;
        }
        else
        {
            // The full clear drops the selection and restores baseColor even when selectionOn is
            // set.
            this.enabled = false;
            this.state = RELEASED;
            this.isSelected = false;
            this.changeColorTimer = 0;
            if (this.buttonRenderer != null && this.graphicFxType == COLOR_CHANGE)
                this.buttonRenderer.color = this.baseColor;
            else if (this.graphicFxType == SCALE_DOWN)
                this.buttonTransform.localScale = this.baseScale;
        }
    }

    public virtual void Main()
    {
    }
}
