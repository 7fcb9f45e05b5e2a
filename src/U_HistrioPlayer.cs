/*
 * Drives the player ship. Awake loads the saved profile and instantiates and installs each
 * equipment prefab it names. Update maps keys to weapons, modules and shield, and drives the
 * engine particles and screen vignette. FixedUpdate turns input into velocity changes and pushes
 * the ship back from the level's constraint transforms. Enemy and obstacle hits cost one health
 * each, and death reloads the scene. The code needs a GameObject named _manager with
 * S_LevelManager and a main camera with a Vignetting component.
 */
using UnityEngine;

public class U_HistrioPlayer : A_HistrioBase {

    /// <summary>
    /// Loaded in Awake; U_TeslaObjectItem adds picked-up items to this instance and saves it.
    /// </summary>
    public C_PlayerProfile playerProfile;

    private S_LevelManager manager;

    private Vignetting myVignetting;
    private ParticleSystem[] myEngines = new ParticleSystem [2];

    public GameObject teslaSlot;

    [HideInInspector]
    public U_WeaponTesla tesla;

    public override void Awake()
    {
        base.Awake();

        // A null profile installs no equipment, but the rest of Awake still runs.
        playerProfile = C_PlayerProfile.Load();

        if (playerProfile != null)
        {
            // A path that Resources.Load cannot resolve leaves the slot null, so that equipment is
            // skipped here and in Update.
            lightWeaponSlot = Resources.Load(playerProfile.lightWeapon) as GameObject;

            if (lightWeaponSlot)
            {
                GameObject _Light = Instantiate(lightWeaponSlot, myTransform.position, Quaternion.identity) as GameObject;
                lightWeapon = _Light.GetComponent<A_WeaponBase>();
                lightWeapon.Install(this);
            }

            heavyWeaponSlot = Resources.Load(playerProfile.heavyWeapon) as GameObject;

            if (heavyWeaponSlot)
            {
                GameObject _Heavy = Instantiate(heavyWeaponSlot, myTransform.position, Quaternion.identity) as GameObject;
                heavyWeapon = _Heavy.GetComponent<A_WeaponBase>();
                heavyWeapon.Install(this);
            }

            shieldSlot = Resources.Load(playerProfile.shield) as GameObject;

            if (shieldSlot)
            {
                // The shield and the modules spawn 0.1 units above the ship; the weapons spawn at
                // its position.
                GameObject _Shield = Instantiate(shieldSlot, new Vector3(myTransform.position.x, myTransform.position.y + 0.1f, myTransform.position.z), Quaternion.identity) as GameObject;
                shield = _Shield.GetComponent<A_ShieldBase>();
                shield.Install(this);
            }

            moduleSlot1 = Resources.Load(playerProfile.module1) as GameObject;

            if (moduleSlot1)
            {
                GameObject _Module1 = Instantiate(moduleSlot1, new Vector3(myTransform.position.x, myTransform.position.y + 0.1f, myTransform.position.z), Quaternion.identity) as GameObject;
                module1 = _Module1.GetComponent<A_ModuleBase>();
                module1.Install(this);
            }

            moduleSlot2 = Resources.Load(playerProfile.module2) as GameObject;

            if (moduleSlot2)
            {
                GameObject _Module2 = Instantiate(moduleSlot2, new Vector3(myTransform.position.x, myTransform.position.y + 0.1f, myTransform.position.z), Quaternion.identity) as GameObject;
                module2 = _Module2.GetComponent<A_ModuleBase>();
                module2.Install(this);
            }

            teslaSlot = Resources.Load(playerProfile.tesla) as GameObject;

            if (teslaSlot)
            {
                GameObject _Tesla = Instantiate(teslaSlot, myTransform.position, Quaternion.identity) as GameObject;
                tesla = _Tesla.GetComponent<U_WeaponTesla>();
                tesla.Install(this);
            }
        }

        // The ship must have children named engine1 and engine2.
        myEngines[0] = transform.FindChild("engine1").GetComponent<ParticleSystem>();
        myEngines[1] = transform.FindChild("engine2").GetComponent<ParticleSystem>();

        manager = GameObject.Find("_manager").GetComponent<S_LevelManager>();

        myVignetting = Camera.main.GetComponent<Vignetting>();

        // High drag bleeds off the velocity changes that FixedUpdate applies, so the ship stops
        // soon after input ends.
        myRigidbody.mass = 0.1f;
        myRigidbody.drag = 30f;
    }

    public override void Update()
    {
        base.Update();

        // The vignette shows sufferAmount, which then eases toward 2 by a deltaTime fraction of
        // the gap each frame.
        myVignetting.intensity = sufferAmount;
        myVignetting.chromaticAberration = sufferAmount;

        sufferAmount = Mathf.Lerp(sufferAmount, 2f, Time.deltaTime);

        // Moving forward with velocity x 1 and mainSpeed 2 gives 100 + 400 = 500; moving back at x
        // -2 gives -70 + 250 = 180.
        float _acceler = myRigidbody.velocity.x >= 0f ?
            myRigidbody.velocity.x * 100f + manager.mainSpeed * 200f :
            myRigidbody.velocity.x * 35f + 250f;

        myEngines[1].emissionRate = _acceler;
        myEngines[0].emissionRate = _acceler;

        if (!disarmed)
        {
            // Holding W and Q fires the heavy weapon when its reloadTimer is exactly zero,
            // otherwise the light weapon.
            if (heavyWeapon && Input.GetKey(KeyCode.W) && heavyWeapon.reloadTimer == 0f)
                heavyWeapon.Fire();

            else if (lightWeapon && Input.GetKey(KeyCode.Q) && lightWeapon.reloadTimer == 0f)
                lightWeapon.Fire();

            // The tesla, both modules and the shield are checked independently, so several can
            // trigger in one frame.
            if (tesla && Input.GetKey(KeyCode.E) && tesla.reloadTimer == 0f)
                tesla.Fire();

            if (module1 && Input.GetKey(KeyCode.A) && module1.reloadTimer == 0f)
                module1.Activate();

            if (module2 && Input.GetKey(KeyCode.S) && module2.reloadTimer == 0f)
                module2.Activate();

            if (shield && Input.GetKey(KeyCode.D) && shield.reloadTimer == 0f)
                shield.Activate();
        }

        // A negative dot product means the left constraint no longer lies along the ship's -right.
        // The ship has then passed it and is translated by twice the constraint's right vector.
        if (Vector3.Dot((S_LevelManager.I.leftConstraint.position - myTransform.position).normalized, -myTransform.right) < 0f)
            myTransform.Translate(S_LevelManager.I.leftConstraint.right * 2f);
    }

    void FixedUpdate()
    {
        myRigidbody.AddForce(new Vector3(Input.GetAxis("Horizontal") * MovingSpeed, 0f, Input.GetAxis("Vertical") * MovingSpeed), ForceMode.VelocityChange);

        // Each bound has a 0.5 margin. With topConstraint at z 10, a ship at z 9.6 gives 10.1 > 10
        // and is pushed toward -z by MovingSpeed.
        if (myTransform.position.z + 0.5f > S_LevelManager.I.topConstraint.position.z)
            myRigidbody.AddForce(new Vector3(0f, 0f, -MovingSpeed), ForceMode.VelocityChange);

        if (myTransform.position.z - 0.5f < S_LevelManager.I.bottomConstraint.position.z)
            myRigidbody.AddForce(new Vector3(0f, 0f, MovingSpeed), ForceMode.VelocityChange);

        if (myTransform.position.x + 0.5f > S_LevelManager.I.rightConstraint.position.x)
            myRigidbody.AddForce(new Vector3(-MovingSpeed, 0f, 0f), ForceMode.VelocityChange);

        if (myTransform.position.x - 0.5f < S_LevelManager.I.leftConstraint.position.x)
            myRigidbody.AddForce(new Vector3(MovingSpeed, 0f, 0f), ForceMode.VelocityChange);
    }

    void OnCollisionEnter(Collision colli)
    {
        if (colli.gameObject.CompareTag("Enemy"))
        {
            CurHealth -= 1f;

            Destroy(Instantiate(
                Resources.Load("explosion_trash"),
                colli.contacts[0].point,
                Quaternion.Euler(new Vector3(0f, 90f, 0f))
                ), 1f);
        }

        else if (colli.gameObject.CompareTag("Obstacle") || colli.gameObject.CompareTag("TeslaObject") && myRigidbody.drag != 1f)
        {
            // Obstacles always land here, but TeslaObjects only while drag is not 1, because &&
            // binds tighter than ||. The struck body gets an impulse of 5 away from the ship.
            if (colli.rigidbody)
                colli.rigidbody.AddForce((colli.gameObject.transform.position - myTransform.position).normalized * 5, ForceMode.Impulse);

            CurHealth -= 1f;

            Destroy(Instantiate(
                Resources.Load("explosion_trash"),
                colli.contacts[0].point,
                Quaternion.Euler(new Vector3(0f, 90f, 0f))
            ), 1f);
        }
    }

    /// <summary>
    /// The only checkpoints are a level's start and end, so the player's death restarts the level.
    /// </summary>
    public override void Death()
    {
        base.Death();
        Application.LoadLevel(Application.loadedLevel);
    }
}
