/*
 * Door that opens once activated. Each frame, children 1 and 2 close a deltaTime fraction of the
 * gap to markers d1 and d2, so they slow as they near them.
 */
using UnityEngine;

public class U_TeslaObjectAngarDoor : A_TeslaObject {

    Transform half1;
    Transform half2;
    Transform d1;
    Transform d2;

    public override void Awake()
    {
        base.Awake();

        half1 = transform.FindChild("1");
        half2 = transform.FindChild("2");

        d1 = transform.FindChild("d1");
        d2 = transform.FindChild("d2");
    }

    public override void Update()
    {
        base.Update();

        if (activated)
        {
            half1.position = Vector3.Lerp(half1.position, d1.position, Time.deltaTime);
            half2.position = Vector3.Lerp(half2.position, d2.position, Time.deltaTime);
        }
    }
}
