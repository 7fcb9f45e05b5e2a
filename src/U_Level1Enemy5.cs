/*
 * Enemy variant that, on death, spawns and activates an explosive prefab half a unit above itself
 * with a random yaw, then runs the base death.
 */
using UnityEngine;

public class U_Level1Enemy5 : U_HistrioEnemy, I_Explosive {

    public override void Death()
    {
        Detonate();
        base.Death();
    }

    public void Detonate()
    {
        GameObject _ExpObject = Instantiate(
            Resources.Load("explosive"),
            myTransform.position + new Vector3(0f, 0.5f, 0f),
            Quaternion.Euler(new Vector3(90f, Random.Range(-180, 180), 0f))
            ) as GameObject;

        _ExpObject.GetComponent<U_Explosive>().Activate();
    }
}
