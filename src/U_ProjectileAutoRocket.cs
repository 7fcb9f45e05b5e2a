using UnityEngine;

public class U_ProjectileAutoRocket : A_ProjectileBase {

	NavMeshAgent myNavAgent;
	SphereCollider myCollider;
	bool isExploding;

	// Other than players, since only players will have guided rocket system. NPC will use this.
	[HideInInspector]
	public Transform target;

	// Indicates whether is acting as a dummy(not tracking Objects). Used when target object is NULL.
	[HideInInspector]
	public bool isDummy;
	float confused;

	public override void Awake(){

		// Invoke base method first.
		base.Awake();

		myCollider = GetComponent<SphereCollider>();
		myNavAgent = GetComponent<NavMeshAgent>();
	}

	public override void Start(){

		// Invoke base method first.
		base.Start();

		// Agent speed is main speed times projectile speed over 1.5; for example 10 and 3 give 20.
		myNavAgent.speed = S_LevelManager.I.mainSpeed * masterWeapon.projectileSpeed /1.5f;

		if(isDummy) MakeDummy();
	}

	public override void Update(){

		// Invoke base method first.
		base.Update();

		// Control radius of detonation.
		if(isExploding) myCollider.radius = Mathf.Lerp(myCollider.radius, masterWeapon.explosionRadius, Time.deltaTime);

		// Automatically Try seeking for enemies. Other than rockets fired by PLAYERS, rockets must be dumy.
		if(!isDummy)
		{
			if(target && !isExploding)
			{
				myNavAgent.SetDestination(target.position);
			}
			else if(!isExploding) MakeDummy();

			// Time without a path builds up; after 0.25 seconds the rocket gives up and flies
			// straight.
			if(!myNavAgent.hasPath) confused += Time.deltaTime;

			if(confused > 0.25f && !isExploding) MakeDummy();
		}
		else
		{
			// A dummy whose physics speed drops below 1 is removed, so stalled rockets do not
			// linger; an exploding one is stopped on purpose and lives out its second.
			if(myRigidbody.velocity.magnitude<1 && !isExploding)
				Destroy(myGameObject);
		}
	}

	void MakeDummy()
	{
		// Add Physics instead of NavMesh.
		isDummy = true;
		// The agent must be off before the impulse, or it would keep overriding the rigidbody's
		// movement.
		myNavAgent.enabled = false;

		myRigidbody.AddForce(myTransform.forward * corSpeed, ForceMode.Impulse);
	}

	private void Explode()
	{
		// Stops new smoke while the particles already emitted fade out during the one second
		// before destruction.
		myTransform.FindChild("Particle System").GetComponent<ParticleSystem>().emissionRate = 0;

		myRigidbody.Sleep();
		if(myNavAgent.enabled) myNavAgent.Stop();

		isExploding = true;

		Instantiate(Resources.Load("explosion"), myTransform.position + new Vector3(0, 0.5f, 0), Quaternion.Euler(new Vector3(90f, Random.Range(-180, 180), 0)));
		Destroy(gameObject, 1);
	}

	// Logic to explode this Projectile if it hit relevant Colliders.
	public override void OnTriggerEnter( Collider colli ){

		// Invokde base method first.
		base.OnTriggerEnter(colli);

		if(colli.CompareTag("Player") || colli.CompareTag("Ally"))
		{
			if(!isFriendly)
			{
				ApplyDamage(colli.GetComponent<A_HistrioBase>());
				// isExploding makes sure a rocket explodes only once even if it touches several
				// colliders.
				if(!isExploding) Explode();
			}
		}
		else if(colli.CompareTag("Enemy") && isFriendly)
		{
			ApplyDamage(colli.GetComponent<A_HistrioBase>());
			if(!isExploding) Explode();
		}
		else if((colli.CompareTag("Obstacle") || colli.gameObject.CompareTag("Harmless")) && colli.rigidbody)
		{
			// Shoot Obstacles as far as possible.
			colli.rigidbody.AddExplosionForce(1000f, colli.transform.position + (myTransform.position-colli.transform.position).normalized*5, 10f);
			if(!isExploding) Explode();
		}
		else if(!colli.CompareTag("Projectile") && !colli.CompareTag("Player") && !colli.CompareTag("Ally") && !colli.CompareTag("Enemy"))
		{
			if(!isExploding) Explode();
		}
	}
}
