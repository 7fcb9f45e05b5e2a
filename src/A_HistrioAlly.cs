/*
 * Friendly AI that targets the nearest enemy inside the level bounds. It either chases that enemy
 * or trails the player with a jittered offset, and it fires its weapons whenever the target is
 * within attackRange. FindTarget runs every second, and again whenever the current target leaves
 * the bounds. RandomizeFollow refreshes the offset every half second.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public enum AllyBehaviourModel { Static, Aggressive, SuicidalDrone }

public class A_HistrioAlly : A_HistrioAI
{
    public AllyBehaviourModel behaviourModel;

    public Transform player;

    private float randX, randY;
    /// <summary>
    /// Centre of the z jitter. The drone subclass sets it to 0.5 or -0.5, so two drones keep to
    /// opposite sides of the player.
    /// </summary>
    public float dronP;

    public override void Awake()
    {
        base.Awake();
        player = GameObject.FindWithTag("Player").transform;
    }

    public override void Start()
    {
        base.Start();
        InvokeRepeating("FindTarget", 0, 1);
        InvokeRepeating("RandomizeFollow", 0, 0.5f);
    }

    public override void Update()
    {
        base.Update();

        // Speed follows the level's mainSpeed every frame: mainSpeed 5 and baseSpeed 3 give 9. The
        // write goes through the setter that also drives the agent.
        MovingSpeed = S_LevelManager.I.mainSpeed * 1.2f + baseSpeed;
        myNavAgent.acceleration = S_LevelManager.I.mainSpeed + baseAccel;

        if (target && (target.transform.position.x > S_LevelManager.I.rightConstraint.position.x || target.transform.position.x < S_LevelManager.I.leftConstraint.position.x
            || target.transform.position.z > S_LevelManager.I.topConstraint.position.z || target.transform.position.z < S_LevelManager.I.bottomConstraint.position.z))
        {
            FindTarget();
        }
        else
        {
            // Aggressive allies aim 3 units along their own -right from the target. Otherwise the
            // destination is only part of the way to the jittered player point, with a lerp factor
            // of deltaTime plus mainSpeed/25, for example 0.2 plus deltaTime at mainSpeed 5.
            if(behaviourModel == AllyBehaviourModel.Aggressive && target)
                myNavAgent.SetDestination(target.position - myTransform.right * 3);
            else
                myNavAgent.SetDestination(Vector3.Lerp(myTransform.position, player.position + new Vector3(randX, 0, randY), Time.deltaTime + S_LevelManager.I.mainSpeed / 25));
        }

        // Allies fire on range alone, with no facing or line-of-sight check. Static allies never
        // fire.
        if (!disarmed && behaviourModel != AllyBehaviourModel.Static)
        {
            if (target)
            {
                if (Vector3.Distance(myTransform.position, target.position) <= attackRange)
                {
                    if (lightWeapon)
                        lightWeapon.Fire();
                    if (heavyWeapon)
                        heavyWeapon.Fire();
                }
            }
        }
    }

    public void FindTarget()
    {
        List<GameObject> all_targets = new List<GameObject>(GameObject.FindGameObjectsWithTag("Enemy"));
        // Only enemies strictly inside the four constraint transforms qualify. Sorting by distance
        // then puts the nearest at index 0.
        all_targets = all_targets.Where(item => item.transform.position.x < S_LevelManager.I.rightConstraint.position.x && item.transform.position.x > S_LevelManager.I.leftConstraint.position.x
            && item.transform.position.z < S_LevelManager.I.topConstraint.position.z && item.transform.position.z > S_LevelManager.I.bottomConstraint.position.z).ToList();

        all_targets = all_targets.OrderBy(item => Vector3.Distance(myTransform.position, item.transform.position)).ToList();

        if (all_targets.Capacity > 0)
        {
            target = all_targets[0].transform;
        }
        else
        {
            target = null;
        }
    }

    private void RandomizeFollow()
    {
        randX = Random.Range(-0.2f, 0.2f);
        randY = Random.Range(-0.2f + dronP, 0.2f + dronP);
    }
}
