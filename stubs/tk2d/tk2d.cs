// Stand-in for 2D Toolkit's sprite, animator and sprite collection: state only, nothing is drawn.
// Not 2D Toolkit's code.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public bool Playing { get; private set; }
    public bool Paused { get; private set; }
    public void Play() { Playing = true; Paused = false; }
    public void Pause() { Paused = true; }
    public void Resume() { Paused = false; }
}

public class tk2dSpriteCollectionData { }
