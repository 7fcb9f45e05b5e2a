/*
 * Base for scene objects that react when activated. Awake caches the GameObject, Transform and
 * sprite animator for subclasses, and Activate sets the shared activated flag and silences an
 * optional highlight particle effect.
 */
using UnityEngine;

public abstract class A_TeslaObject : MonoBehaviour {

    [HideInInspector]
    public GameObject myGameObject;
    [HideInInspector]
    public Transform myTransform;
    [HideInInspector]
    public tk2dSpriteAnimator myAni;

    private ParticleSystem hightlightEffect;

    [HideInInspector]
    public bool activated;

    public virtual void Awake()
    {
        myGameObject = gameObject;
        myTransform = transform;
        myAni = GetComponent<tk2dSpriteAnimator>();

        // The tesla_highlight child is optional; without it the effect stays null and Activate
        // skips it.
        if (myTransform.FindChild("tesla_highlight"))
            hightlightEffect = myTransform.FindChild("tesla_highlight").GetComponent<ParticleSystem>();
    }

    public virtual void Update() { }

    public virtual void Activate()
    {
        activated = true;

        if (hightlightEffect)
            hightlightEffect.emissionRate = 0f;
    }
}
