// Stand-in for the engine's standard image effects (UnityStandardAssets.ImageEffects): scripts
// that keep their values and draw nothing.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class ContrastEnhance : MonoBehaviour { }
    public class Fisheye : MonoBehaviour { }
    public class SunShafts : MonoBehaviour { }
    public class VignetteAndChromaticAberration : MonoBehaviour { public float chromaticAberration = 0.2f; }
    public class NoiseAndGrain : MonoBehaviour { public float intensityMultiplier = 0.25f; }
}
