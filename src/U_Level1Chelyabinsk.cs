/*
 * Plays a delayed reveal. Awake hides the sprite at zero scale with a muted tint, and Start
 * schedules Activate for 10 seconds later. From then on, Update eases the scale toward -20, the
 * colour toward opaque white, local z toward -25 and the z rotation toward 200.
 */
using UnityEngine;

public class U_Level1Chelyabinsk : MonoBehaviour {

    tk2dSprite mySprite;

    tk2dSpriteAnimator myAni;

    Transform myTransform;

    void Awake()
    {
        mySprite = GetComponent<tk2dSprite>();
        mySprite.scale = new Vector3(0f, 0f, 1f);
        mySprite.color = new Color(0.4f, 0.54f, 0.56f, 0.75f);

        myAni = GetComponent<tk2dSpriteAnimator>();

        myTransform = transform;
    }

    void Start()
    {
        Invoke("Activate", 10f);
    }

    bool activated;

    void Update()
    {
        if (activated)
        {
            mySprite.scale = Vector3.Lerp(mySprite.scale, new Vector3(-20f, -20f, 1f), Time.deltaTime / 10f);
            mySprite.color = Color.Lerp(mySprite.color, new Color(1f, 1f, 1f, 1f), Time.deltaTime / 5f);

            transform.localPosition = Vector3.Lerp(myTransform.localPosition, new Vector3(myTransform.localPosition.x, myTransform.localPosition.y, -25f), Time.deltaTime / 10f);
            // Lerping raw Euler angles takes the numeric path between the current z angle and 200,
            // not the shortest one.
            transform.localEulerAngles = Vector3.Lerp(myTransform.localEulerAngles, new Vector3(myTransform.localEulerAngles.x, myTransform.localEulerAngles.y, 200f), Time.deltaTime / 10f);
        }
    }

    public void Activate()
    {
        activated = true;
        myAni.Play();
    }
}
