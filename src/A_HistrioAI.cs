/*
 * Shared AI for ally and enemy units, built on the stat base. Awake spawns and installs each
 * filled slot prefab, then syncs the NavMeshAgent with the moving-speed stat and records base
 * speed and acceleration. Update turns the body about its z axis toward the target. TargetLocked
 * decides whether a weapon may fire, and Death spawns debris and destroys the unit. Subclasses
 * choose the target and call Fire.
 */
using UnityEngine;

public abstract class A_HistrioAI : A_HistrioBase
{
    [HideInInspector]
    public NavMeshAgent myNavAgent;
    public Transform target;

    public float attackRange;
    /// <summary>
    /// Thresholds for the facing test in TargetLocked, picked by weapon type. The test compares a
    /// dot product against them, so a higher value demands a narrower cone.
    /// </summary>
    public float hwSpinDegree;
    public float lwSpinDegree;
    public GameObject deathPrefab;

    /// <summary>
    /// When false, Update leaves the z rotation untouched.
    /// </summary>
    public bool isRotating = true;

    public float baseSpeed;
    public float baseAccel;

    public override float MovingSpeed
    {
        get
        {
            return base.MovingSpeed;
        }

        set
        {
            base.MovingSpeed = value;
            // Keeps the agent in step with the stat, so buffs and debuffs that change MovingSpeed
            // also change actual travel speed. Needs myNavAgent, which Awake assigns before the
            // slots are installed.
            myNavAgent.speed = value;
        }
    }

    public override void Awake()
    {
        base.Awake();
        // The agent is fetched before the slots are installed, since a module that changes
        // MovingSpeed sets the agent's speed too.
        myNavAgent = GetComponent<NavMeshAgent>();

        if (lightWeaponSlot)
        {
            // The light weapon spawns at the prefab's own position, while the heavy weapon spawns
            // at the unit. Install binds each spawned part to this unit.
            GameObject newWeapon = Instantiate(lightWeaponSlot, lightWeaponSlot.transform.position, Quaternion.identity) as GameObject;
            lightWeapon = newWeapon.GetComponent<A_WeaponBase>();
            lightWeapon.Install(this);
        }
        if (heavyWeaponSlot)
        {
            GameObject newWeapon = Instantiate(heavyWeaponSlot, myTransform.position, Quaternion.identity) as GameObject;
            heavyWeapon = newWeapon.GetComponent<A_WeaponBase>();
            heavyWeapon.Install(this);
        }
        if (shieldSlot)
        {
            GameObject newShield = Instantiate(shieldSlot, new Vector3(myTransform.position.x, myTransform.position.y + 0.1f, myTransform.position.z), Quaternion.identity) as GameObject;
            shield = newShield.GetComponent<A_ShieldBase>();
            shield.Install(this);
        }
        if (moduleSlot1)
        {
            GameObject newModule = Instantiate(moduleSlot1, new Vector3(myTransform.position.x, myTransform.position.y + 0.1f, myTransform.position.z), Quaternion.identity) as GameObject;
            module1 = newModule.GetComponent<A_ModuleBase>();
            module1.Install(this);
        }
        if (moduleSlot2)
        {
            GameObject newModule = Instantiate(moduleSlot2, new Vector3(myTransform.position.x, myTransform.position.y + 0.1f, myTransform.position.z), Quaternion.identity) as GameObject;
            module2 = newModule.GetComponent<A_ModuleBase>();
            module2.Install(this);
        }
        // These values are captured after every Install, so baseSpeed and baseAccel include any
        // changes the modules made. Subclasses build their per-frame speed on top of them.
        myNavAgent.speed = MovingSpeed;
        baseSpeed = MovingSpeed;
        baseAccel = myNavAgent.acceleration;
        // Agent rotation is off because Update sets the z angle itself.
        myNavAgent.updateRotation = false;
    }

    public override void Update()
    {
        base.Update();

        // The unit faces along -right. The dot test measures the target from a point one unit
        // along +right and needs more than 0.25 to turn toward it; otherwise the angle eases back
        // to 0. Each frame closes deltaTime / 2 of the gap, about 0.008 at 60 fps.
        if (myNavAgent.enabled && isRotating && target)
        {
            Vector3 target_here = target.position;
            // Flattening y keeps the look rotation in the horizontal plane.
            target_here.y = myTransform.position.y;

            if (target_here - myTransform.position != Vector3.zero && Vector3.Dot((target_here - myTransform.right - myTransform.position).normalized, -myTransform.right) > 0.25f)
            {
                myTransform.localEulerAngles = new Vector3(0, 0, Mathf.LerpAngle(myTransform.localEulerAngles.z, -Quaternion.LookRotation(target_here - myTransform.position).eulerAngles.y - 90, Time.deltaTime / 2));
            }
            else
            {
                myTransform.localEulerAngles = new Vector3(0, 0, Mathf.LerpAngle(myTransform.localEulerAngles.z, 0, Time.deltaTime / 2));
            }
        }
    }

    public virtual bool TargetLocked(WeaponType weapon)
    {
        // All of these must hold for true: not disarmed, a target within attackRange, the target
        // inside the spinDegree cone, and a ray whose first hit on the masked layers carries the
        // opposing tag.
        float spinDegree = (weapon == WeaponType.Heavy) ? hwSpinDegree : lwSpinDegree;

        RaycastHit hit;
        if (!disarmed)
        {
            if (target)
            {
                if (Vector3.Distance(myTransform.position, target.position) <= attackRange)
                {
                    if (Vector3.Dot((target.position - myTransform.right - myTransform.position).normalized, -myTransform.right) > spinDegree)
                    {
                        // The ray reaches 5 units past the target. Only the first hit counts, so
                        // any other masked collider in between blocks the shot.
                        if (Physics.Raycast(myTransform.position, (target.position - myTransform.position).normalized, out hit, Vector3.Distance(myTransform.position, target.position) + 5, 5120))
                        {
                            // A unit with U_HistrioEnemy looks for "Player"; any other unit looks
                            // for "Enemy".
                            if (hit.collider.CompareTag((GetComponent<U_HistrioEnemy>()) ? "Player" : "Enemy"))
                            {
                                Debug.DrawLine(myTransform.position, hit.point, new Color(0, 1, 0, 0.3f), Time.deltaTime);
                                return true;
                            }
                        }
                    }
                }
            }
        }
        return false;
    }

    public override void Death()
    {
        base.Death();
        // Debris gets an x rotation of 90 and a random integer y from -180 to 179. The prefab
        // needs a child named "parts" whose children each have a rigidbody.
        GameObject obj = Instantiate(deathPrefab, myTransform.position, Quaternion.Euler(new Vector3(90, Random.Range(-180, 180), 0))) as GameObject;
        if(obj.transform.FindChild("parts").childCount > 3)
        {
            foreach (Transform part in obj.transform.FindChild("parts"))
            {
                // With more than three parts, a part is pushed only when the roll from 1 to 99
                // exceeds 50, which is 49 of 99 cases. With three or fewer parts, every part is
                // pushed.
                if (Random.Range(1, 100) > 50)
                    part.rigidbody.AddExplosionForce(25, myTransform.position, 10);
            }
        } else {
            foreach (Transform part in obj.transform.FindChild("parts"))
            {
                part.rigidbody.AddExplosionForce(25, myTransform.position, 10);
            }
        }
        // Debris is removed after 30 seconds; the unit itself goes at once.
        Destroy(obj, 30);
        Destroy(myGameObject);
    }
}
