/*
 * Ally drone owned by a drone module. It picks its follow side from the module slot that owns it
 * and scales its engine particles with velocity. On death it clears the module's alive flag,
 * restarts the respawn timer and withdraws the regen bonus it grants.
 */
using UnityEngine;

public class U_HistrioDrone : A_HistrioAlly
{
    public U_ModuleDrone masterModule;

    ParticleSystem myEngine;

    public override void Awake()
    {
        base.Awake();
        myEngine = transform.FindChild("engine1").GetComponent<ParticleSystem>();
    }

    public override void Start()
    {
        base.Start();
        // masterModule and its masterUser are read here, so both must be assigned before Start.
        if (masterModule == masterModule.masterUser.module1)
        {
            dronP = 0.5f;
        }
        else
        {
            dronP = -0.5f;
        }
    }

    public override void Update()
    {
        base.Update();

        // Moving backward cuts emission: a velocity x of -2 gives 40.
        if (myRigidbody.velocity.x >= 0)
            myEngine.emissionRate = myRigidbody.velocity.x * 25 + S_LevelManager.I.mainSpeed * 100;
        else
            myEngine.emissionRate = myRigidbody.velocity.x * 30 + 100;
    }

    public override void Death()
    {
        masterModule.droneAlive = false;
        masterModule.resTimer = masterModule.resCD;
        if (masterModule.bonusRegen > 0)
        {
            masterModule.masterUser.RegHealth -= masterModule.bonusRegen;
            masterModule.masterUser.modRepairable = false;
        }
        base.Death();
    }
}
