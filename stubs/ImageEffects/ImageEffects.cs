// Stand-in for Unity's image effects on the camera: settings only, nothing is rendered.
// Not Unity's code.
using UnityEngine;

public class SunShafts : MonoBehaviour
{
    public float sunShaftIntensity = 1.15f;
    public float maxRadius = 0.75f;
    public float sunShaftBlurRadius = 2.5f;
}

public class Bloom : MonoBehaviour { }

public class Vignetting : MonoBehaviour
{
    public float intensity = 0.375f;
    public float chromaticAberration = 0.2f;
}

public class NoiseAndGrain : MonoBehaviour { }
