/*
 * Nozzle that, once activated, fires two flame jets on a fixed timeline. Both scanner triggers are
 * enabled and grow toward set boxes. Emission ramps up, eases off from 7 seconds, and the triggers
 * switch off at 10 seconds. Any enemy or player entering a scanner gets CurMod 0. Physics forces
 * push the body away from a point on its right and along its down axis.
 */
using UnityEngine;

public class U_TeslaObjectSoplo : A_TeslaObject, I_Sensor {

    BoxCollider myCollider1;
    BoxCollider myCollider2;

    ParticleSystem breathEffect1;
    ParticleSystem breathEffect2;

    Rigidbody myRigidbody;

    public override void Awake()
    {
        base.Awake();

        myCollider1 = myTransform.FindChild("scanner1").GetComponent<BoxCollider>();
        myCollider1.enabled = false;

        myCollider2 = myTransform.FindChild("scanner2").GetComponent<BoxCollider>();
        myCollider2.enabled = false;

        breathEffect1 = myTransform.FindChild("firebreath1").GetComponent<ParticleSystem>();
        breathEffect1.emissionRate = 0f;

        breathEffect2 = myTransform.FindChild("firebreath2").GetComponent<ParticleSystem>();
        breathEffect2.emissionRate = 0f;

        myRigidbody = rigidbody;
    }

    public override void Update()
    {
        base.Update();

        if (activated)
        {
            // The triggers keep growing after EndThis disables them, since this block checks only
            // activated.
            myCollider1.center = Vector3.Lerp(myCollider1.center, new Vector3(0.01f, 3.17f, 0f), Time.deltaTime);
            myCollider1.size = Vector3.Lerp(myCollider1.size, new Vector3(1.18f, 5.22f, 0.2f), Time.deltaTime);

            myCollider2.center = Vector3.Lerp(myCollider2.center, new Vector3(0.01f, 1.56f, 0f), Time.deltaTime);
            myCollider2.size = Vector3.Lerp(myCollider2.size, new Vector3(1f, 2.3f, 0.2f), Time.deltaTime);
        }
    }

    public override void Activate()
    {
        // Repeat activations skip the timeline but still call base.Activate.
        if (!activated)
        {
            myCollider1.enabled = true;
            myCollider2.enabled = true;

            Destroy(Instantiate(Resources.Load("explosion_trash"), myTransform.position, Quaternion.Euler(new Vector3(90f, 0f, 0f))), 2f);

            // EaseThis cancels BeginThis at 7 s and then keeps repeating, holding emission near
            // zero.
            InvokeRepeating("BeginThis", 0f, 0.1f);
            InvokeRepeating("EaseThis", 7f, 0.1f);
            Invoke("EndThis", 10f);
        }

        base.Activate();
    }

    void BeginThis()
    {
        breathEffect1.emissionRate = Mathf.Lerp(breathEffect1.emissionRate, 350f, Time.deltaTime);
        breathEffect2.emissionRate = Mathf.Lerp(breathEffect2.emissionRate, 100f, Time.deltaTime);
    }

    void EaseThis()
    {
        CancelInvoke("BeginThis");
        
        breathEffect1.emissionRate = Mathf.Lerp(breathEffect1.emissionRate, 0f, Time.deltaTime * 5f);
        breathEffect2.emissionRate = Mathf.Lerp(breathEffect2.emissionRate, 0f, Time.deltaTime * 5f);
    }

    /// <summary>
    /// Only the triggers are turned off. activated stays true, so the forces in FixedUpdate
    /// continue.
    /// </summary>
    void EndThis()
    {
        myCollider1.enabled = false;
        myCollider2.enabled = false;
    }

    public void OnScannerTriggerEnter(Collider colli)
    {
        if (activated && colli.CompareTag("Enemy"))
        {
            colli.GetComponent<A_HistrioBase>().CurMod = 0f;
        }

        if (activated && colli.CompareTag("Player"))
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

    void FixedUpdate()
    {
        if (activated)
        {
            // Explosion origin is 5 units along the nozzle's right, so it is pushed the other way.
            myRigidbody.AddExplosionForce(70f, myTransform.position + myTransform.right * 5f, 10f);
            // A constant force of 10 along the body's down axis each physics step.
            myRigidbody.AddForce(-myTransform.up * 10f);
        }
    }
}
