/*
 * Enemy AI with one steering rule per behaviour model. A unit waits with its agent off until a
 * scanner trigger calls Engage after engageDelay. It then slides to the detached input marker,
 * switches the agent on and targets the player. Each frame it steers by model and fires each
 * weapon whose TargetLocked check passes. PassiveTrash units walk to the output marker, then slide
 * off to the output attractor.
 */
using UnityEngine;

public enum EnemyBehaviourModel { Static, PassiveTrash, Duelant, Kamikadze }

public class U_HistrioEnemy : A_HistrioAI, I_Sensor
{
    public EnemyBehaviourModel behaviourModel;

    bool isDisabled = false;

    /// <summary>
    /// Shared by every Transport call; zero means the value is not yet latched.
    /// </summary>
    private float startTime;
    private float journeyLength;

    [HideInInspector]
    [SerializeField]
    private bool isEscaping = false;
    float targetYoffset;

    public float engageDelay;

    public bool isAggressive = true;

    Vector3 inputAttractor = Vector3.zero, outputTrigger = Vector3.zero, outputAttractor = Vector3.zero;

    public override void Awake()
    {
        base.Awake();

        // The marker positions are read, and the children are unparented so they stay fixed in the
        // world as the unit moves. The prefab needs both children.
        outputTrigger = myTransform.FindChild("output").position;
        myTransform.FindChild("output").parent = null;
        outputAttractor = myTransform.FindChild("output_attractor").position;
        myTransform.FindChild("output_attractor").parent = null;
        if (behaviourModel == EnemyBehaviourModel.PassiveTrash)
            myNavAgent.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;
        if (behaviourModel == EnemyBehaviourModel.PassiveTrash || behaviourModel == EnemyBehaviourModel.Static)
            isRotating = false;

        // Random z offset for the Duelant holding point.
        targetYoffset = Random.Range(-3f, 3f);
    }

    public override void Update()
    {
        base.Update();

        // The entry slide runs only while the agent is off. Arriving within 0.05 resets the
        // Transport state, so a later slide latches fresh values.
        if (inputAttractor != Vector3.zero && !myNavAgent.enabled)
        {
            myTransform.position = Transport(myTransform.position, inputAttractor);
            if (Vector3.Distance(myTransform.position, inputAttractor) < 0.05f)
            {
                startTime = 0;
                journeyLength = 0;
                inputAttractor = Vector3.zero;
                myNavAgent.enabled = true;
                if (myAni)
                    myAni.Play();

                target = GameObject.FindWithTag("Player").transform;
            }
        }

        if (target && !isDisabled)
        {
            // Static units, and a Kamikadze whose target is behind it, head 10 units past the left
            // constraint, against the target's right.
            if (behaviourModel == EnemyBehaviourModel.Static)
                myNavAgent.SetDestination(S_LevelManager.I.leftConstraint.position - target.right * 10);

            // A Duelant holds attackRange along the target's right, shifted by targetYoffset in z.
            if (behaviourModel == EnemyBehaviourModel.Duelant)
                myNavAgent.SetDestination(target.position + target.right * attackRange + new Vector3(0, 0, targetYoffset));

            if (behaviourModel == EnemyBehaviourModel.Kamikadze)
                if (Vector3.Dot((target.position - myTransform.position).normalized, -myTransform.right) > 0)
                    myNavAgent.SetDestination(target.position);
                else
                    myNavAgent.SetDestination(S_LevelManager.I.leftConstraint.position - target.right * 10);

            if (behaviourModel == EnemyBehaviourModel.PassiveTrash)
            {
                // Within 1 unit of the output marker, escaping latches on. The unit then leaves
                // the navmesh and slides to the attractor.
                if (Vector3.Distance(myTransform.position, outputTrigger) < 1 && !isEscaping)
                    isEscaping = true;

                if (isEscaping)
                {
                    if (myNavAgent.enabled)
                        myNavAgent.enabled = false;
                    myTransform.position = Transport(myTransform.position, outputAttractor);
                }
                else
                {
                    if (myNavAgent.enabled)
                        myNavAgent.SetDestination(outputTrigger);
                }
            }
        }

        if (isAggressive && !isDisabled)
        {
            if (lightWeapon && TargetLocked(WeaponType.Light))
            {
                lightWeapon.Fire();
            }
            if (heavyWeapon && TargetLocked(WeaponType.Heavy))
            {
                heavyWeapon.Fire();
            }
        }

        if (target)
        {
            if (behaviourModel == EnemyBehaviourModel.Kamikadze && Vector3.Distance(myTransform.position, target.position) < 2)
            {
                // The target must carry U_HistrioPlayer. Setting CurMod to 0 calls Death through
                // the setter.
                target.GetComponent<U_HistrioPlayer>().CurHealth--;
                CurMod = 0;
            }
        }
    }

    Vector3 Transport(Vector3 from, Vector3 to)
    {
        // Start time and length are latched on the first call. From is the current position each
        // frame, so the fraction applies to the remaining gap. With MovingSpeed 10 and length 5
        // the fraction grows by 0.1 per elapsed second and reaches 1 after 10 s, when the unit
        // sits on the point.
        if (startTime == 0)
            startTime = Time.time;
        if (journeyLength == 0)
            journeyLength = Vector3.Distance(from, to);
        float distCovered = (Time.time - startTime) * 0.05f * MovingSpeed;
        float fracJourney = distCovered / journeyLength;
        return Vector3.Lerp(from, to, fracJourney);
    }

    public void TeslaDisable(float duration)
    {
        // Acts only on a unit that has a target and an enabled agent. isDisabled stops steering
        // and firing, and Play then Pause freezes the animation until TeslaEnable.
        if (target && myNavAgent.enabled)
        {
            isDisabled = true;
            myNavAgent.enabled = false;
            if (myAni)
            {
                myAni.Play();
                myAni.Pause();
            }
            Invoke("TeslaEnable", duration);
        }
    }

    public void TeslaEnable()
    {
        myNavAgent.enabled = true;
        isDisabled = false;
        if (myAni)
            myAni.Resume();
    }

    private void OnTriggerEnter(Collider colli)
    {

    }

    private void OnTriggerExit(Collider colli)
    {
        // Leaving the active area removes the enemy after one second.
        if (colli.name == "activeAreaTrigger")
            Destroy(myGameObject, 1);
    }

    public void OnScannerTriggerEnter(Collider colli)
    {
        if (colli.name == "activeAreaTrigger")
        {
            // Engage is scheduled only for a waiting unit, one with no slide in progress and its
            // agent off.
            if(inputAttractor == Vector3.zero && !myNavAgent.enabled)
                Invoke("Engage", engageDelay);
        }
    }
    
    public void OnScannerTriggerExit(Collider colli)
    {
    }
    
    public void OnScannerTriggerStay(Collider colli)
    {
    }

    public void Engage()
    {
        // The first call detaches the input child, so a later one (a scanner entered again) does
        // nothing.
        if (!myTransform.FindChild("input"))
            return;
        inputAttractor = myTransform.FindChild("input").position;
        myTransform.FindChild("input").parent = null;
    }
}
