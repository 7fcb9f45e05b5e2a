/*
 * Barrel that, once activated, rides at the player's right, disarms the player while held, and
 * breathes fire through a growing scanner trigger that sets CurMod to 0 on enemies. Invoke timers
 * ramp the flame up, ease it from 7 seconds and detonate the barrel at 10 seconds. After 1.5
 * seconds, E throws it. Any non-tesla projectile entering its trigger detonates it early.
 */
using UnityEngine;

public class U_TeslaObjectBarrelFire : A_TeslaObject, I_Explosive, I_Sensor
{
    BoxCollider myCollider;

    Transform player;

    ParticleSystem breathEffect;

    bool _attached;

    /// <summary>
    /// Setting this also sets the player's disarmed flag, so the player's own weapons, modules and
    /// shield stop responding while the barrel is attached.
    /// </summary>
    public bool Attached
    {
        get { return _attached; }
        set
        {
            _attached = value;
            player.GetComponent<U_HistrioPlayer>().disarmed = value;
        }
    }

    bool readyToDisattach;

    Vector3 correctRotation;

    public override void Awake()
    {
        base.Awake();

        myCollider = myTransform.FindChild("scanner").GetComponent<BoxCollider>();
        myCollider.enabled = false;

        // Needs an object tagged Player that has U_HistrioPlayer.
        player = GameObject.FindGameObjectWithTag("Player").transform;

        breathEffect = myTransform.FindChild("firebreath").GetComponent<ParticleSystem>();
        breathEffect.emissionRate = 0f;
    }

    public override void Update()
    {
        base.Update();

        if(activated)
        {
            // The scanner grows from its authored shape toward a box 8 units tall, closing a
            // deltaTime fraction of the gap per frame.
            myCollider.center = Vector3.Lerp(myCollider.center, new Vector3(0.01f, 4f, 0f), Time.deltaTime);
            myCollider.size = Vector3.Lerp(myCollider.size, new Vector3(0.38f, 8f, 0.2f), Time.deltaTime);

            if (Attached)
            {
                // The added mainSpeed/20 means that at mainSpeed 4 at least 20% of the gap to 1.5
                // units right of the player closes each frame.
                myTransform.position = Vector3.Lerp(myTransform.position, player.position + player.right * 1.5f, Time.deltaTime * 5f + S_LevelManager.I.mainSpeed / 20f);
                // Each angle eases the short way round, as eulerAngles reads back in 0..360.
                Vector3 angles = myTransform.eulerAngles;
                myTransform.eulerAngles = new Vector3(Mathf.LerpAngle(angles.x, 90f, Time.deltaTime * 3f), Mathf.LerpAngle(angles.y, 0f, Time.deltaTime * 3f), Mathf.LerpAngle(angles.z, -60f, Time.deltaTime * 3f));
            }

            // Throwing clears Attached, which rearms the player, and applies an impulse of 20 plus
            // mainSpeed along the player's right.
            if (Attached && readyToDisattach && Input.GetKeyDown(KeyCode.E))
            {
                Attached = false;
                rigidbody.AddForce(player.right * (20f + S_LevelManager.I.mainSpeed), ForceMode.Impulse);
            }
        }
    }

    public override void Activate()
    {
        // Repeat activations skip the timers, but base.Activate still runs.
        if(!activated)
        {
            Attached = true;
            myCollider.enabled = true;

            Destroy(Instantiate(Resources.Load("explosion_trash"), myTransform.position, Quaternion.Euler(new Vector3(90f, 0f, 0f))), 2f);

            Invoke("ReadyToDisattach", 1.5f);

            // BeginThis repeats until EaseThis cancels it at 7 s. EaseThis repeats until EndThis
            // destroys the object at 10 s.
            InvokeRepeating("BeginThis", 0f, 0.1f);
            InvokeRepeating("EaseThis", 7f, 0.1f);
            Invoke("EndThis", 10f);
        }

        base.Activate();
    }

    void ReadyToDisattach()
    {
        readyToDisattach = true;
    }

    void BeginThis()
    {
        // Called every 0.1 s but blended by the current frame's deltaTime, so the ramp toward 250
        // depends on the frame rate.
        breathEffect.emissionRate = Mathf.Lerp(breathEffect.emissionRate, 250f, Time.deltaTime);
    }

    void EaseThis()
    {
        CancelInvoke("BeginThis");
        breathEffect.emissionRate = Mathf.Lerp(breathEffect.emissionRate, 0f, Time.deltaTime * 5f);
    }

    void EndThis()
    {
        Attached = false;
        Destroy(Instantiate(Resources.Load("explosion_trash"), myTransform.position, Quaternion.Euler(new Vector3(0f, 90f, 0f))), 2f);
        Destroy(Instantiate(Resources.Load("explosion_trash"), myTransform.position, Quaternion.Euler(new Vector3(0f, 90f, 0f))), 2f);
        Destroy(Instantiate(Resources.Load("explosion_trash"), myTransform.position, Quaternion.Euler(new Vector3(0f, 90f, 0f))), 2f);
        
        Detonate();
    }

    void OnTriggerEnter(Collider colli)
    {
        if (colli.GetComponent<A_ProjectileBase>() && !colli.GetComponent<U_ProjectileTesla>()) {
            Destroy(Instantiate(Resources.Load("explosion_trash"), myTransform.position, Quaternion.Euler(new Vector3(0f, 90f, 0f))), 2f);
            Detonate();
        }
    }

    public void OnScannerTriggerEnter(Collider colli)
    {
        if (activated && colli.CompareTag("Enemy"))
        {
            colli.GetComponent<A_HistrioBase>().CurMod = 0f;
        }
    }

    public void OnScannerTriggerExit(Collider colli)
    {

    }

    public void OnScannerTriggerStay(Collider colli)
    {

    }

    public void Detonate()
    {
        // Releasing first rearms the player before the object is destroyed.
        if (Attached)
            Attached = false;

        GameObject _ExpObject = Instantiate(
            Resources.Load("explosive"),
            myTransform.position + new Vector3(0f, 0.5f, 0f),
            Quaternion.Euler(new Vector3(90f, Random.Range(-180, 180), 0f))
            ) as GameObject;

        _ExpObject.GetComponent<U_Explosive>().Activate();

        Destroy(gameObject);
    }
}
