using UnityEngine;

/// <summary>
/// Hangar door whose two halves slide towards the marker children d1 and d2 once activated.
/// </summary>
public class U_TeslaObjectAngarDoor : A_TeslaObject {

    Transform obj1;
    Transform obj2;
    Transform d1;
    Transform d2;

    public override void Awake()
    {
        base.Awake();

        obj1 = transform.FindChild("1");
        obj2 = transform.FindChild("2");

        d1 = transform.FindChild("d1");
        d2 = transform.FindChild("d2");
    }

    public override void Update()
    {
        base.Update();

        if (activated)
        {
            // Lerp by frame time slows as each half nears its marker.
            obj1.position = Vector3.Lerp(obj1.position, d1.position, Time.deltaTime);
            obj2.position = Vector3.Lerp(obj2.position, d2.position, Time.deltaTime);
        }
    }
}
