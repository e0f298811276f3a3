/// <summary>
/// Rocks the object around its z axis in a sine wave of plus or minus 6 degrees. The period is
/// 2π/4, about 1.57 s, and the object's current x and y angles are kept.
/// </summary>
[System.Serializable]
public class TiltModeAnimHandler : UnityEngine.MonoBehaviour
{
    
    private float angleRot;
    private UnityEngine.Transform objectTransform;

    public TiltModeAnimHandler() : base()
    {
    }

    public virtual void Start()
    {
        this.objectTransform = (UnityEngine.Transform) this.GetComponent(typeof(UnityEngine.Transform));
    }

    public virtual void Update()
    {
        // angleRot counts elapsed seconds, not degrees. Unlike the other handlers, this one does
        // not cap deltaTime.
        this.angleRot += UnityEngine.Time.deltaTime;
        if (this.angleRot >= 360)
            this.angleRot -= 360;
        float val = UnityEngine.Mathf.Sin(this.angleRot * 4) * 6;
        this.objectTransform.localEulerAngles = new UnityEngine.Vector3(this.objectTransform.localEulerAngles.x, this.objectTransform.localEulerAngles.y, val);
    }

    public virtual void Main()
    {
    }
}
