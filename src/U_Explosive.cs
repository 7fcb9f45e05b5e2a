/*
 * A blast whose sphere trigger starts disabled at radius 0. Activate enables it, spawns the
 * explosion effect and destroys the object after one second, while Update grows the trigger toward
 * radius. Anything the growing trigger enters is handled by tag: Player, Ally and Enemy lose
 * damage, I_Explosive components are detonated, and obstacles with a rigidbody are pushed.
 */
using UnityEngine;

public class U_Explosive : MonoBehaviour {

    Transform myTransform;
    SphereCollider myCollider;
    bool activated = false;
    public float damage;
    public float radius = 3;

    void Awake() {
        myTransform = transform;
        myCollider = GetComponent<SphereCollider>();
        myCollider.radius = 0;
        myCollider.enabled = false;
    }
    void Update() {
        if (activated) {
            myCollider.radius = Mathf.Lerp(myCollider.radius, radius, Time.deltaTime);
        }
    }

    public void Activate() {
        activated = true;
        myCollider.enabled = true;
        Instantiate(Resources.Load("explosion"), myTransform.position + new Vector3(0, 0.5f, 0), Quaternion.Euler(new Vector3(90, Random.Range(-180, 180), 0)));
        Destroy(gameObject, 1);
    }

    void OnTriggerEnter(Collider colli) {
        if (colli.CompareTag("Player") || colli.CompareTag("Ally") || colli.CompareTag("Enemy"))
            colli.GetComponent<A_HistrioBase>().CurHealth -= damage;
        else if (colli.GetComponent(typeof(I_Explosive))) {
            ((I_Explosive)colli.GetComponent(typeof(I_Explosive))).Detonate();
        }
        else if (colli.CompareTag("Obstacle") || colli.gameObject.CompareTag("Harmless")) {
            if (colli.rigidbody) {
                // The force origin is 5 units from the target toward the blast.
                colli.rigidbody.AddExplosionForce(1000, colli.transform.position + (myTransform.position - colli.transform.position).normalized * 5, 10);
            }
        }
    }
}
