/*
 * Rocket that flies on a corSpeed impulse. On its first qualifying hit it stops, spawns the
 * explosion prefab from Resources and removes itself one second later. During that second, Update
 * widens the sphere trigger toward the weapon's explosionRadius, so the growing trigger can touch
 * more colliders. The Player/Ally and Enemy branches call ApplyDamage on every such contact, while
 * isExploding keeps the explosion from being spawned twice.
 */
using UnityEngine;

public class U_ProjectileRocket : A_ProjectileBase
{
	private SphereCollider myCollider;	
	
	/// <summary>
	/// Set once by the first hit; it gates the radius growth in Update and stops the explosion
	/// block from repeating.
	/// </summary>
	private bool isExploding = false;

	public override void Awake ()
	{
		base.Awake();
		
		this.myCollider = this.GetComponent<SphereCollider>();		
	}

	public override void Start ()
	{		
		base.Start();
		
		// Upper bound on lifetime if nothing is hit; an explosion schedules an earlier destroy
		// after 1 s.
		Destroy(this.gameObject, 5);
		
		this.myRigidbody.AddForce(this.myTransform.forward * this.corSpeed, ForceMode.Impulse);
	}
	
	public override void Update ()
	{
		base.Update();
		
		if(this.isExploding)
		{
			// Moves a deltaTime fraction of the remaining gap each frame. For example, radius 0.5
			// toward 5 with deltaTime 0.02 gives 0.5 + 4.5 × 0.02 = 0.59. Over the one second
			// before removal this covers roughly two thirds of the gap.
			myCollider.radius = Mathf.Lerp(myCollider.radius, this.masterWeapon.explosionRadius, Time.deltaTime);
		}
	}
	
	public override void OnTriggerEnter (Collider colli)
	{
		base.OnTriggerEnter (colli);
		
		if(colli.CompareTag("Player") || colli.CompareTag("Ally"))
		{	
			if(!this.isFriendly)
			{
				this.ApplyDamage(colli.GetComponent<A_HistrioBase>());
				
				if(!this.isExploding)
				{
					// Sleep halts the rigidbody so the rocket stays at the hit point while it
					// explodes.
					this.myRigidbody.Sleep();
					this.isExploding = true;
					
					// Spawned 0.5 units above the rocket and turned 90° about Y. It is not
					// parented, so it outlives the rocket.
					Instantiate(Resources.Load("explosion"), this.myTransform.position + new Vector3(0, 0.5f, 0), Quaternion.Euler(new Vector3(0, 90, 0)));
					
					Destroy(this.gameObject, 1f);
				}
			}
		}
		else if(colli.CompareTag("Enemy") && this.isFriendly)
		{	
			this.ApplyDamage(colli.GetComponent<A_HistrioBase>());
			
			if(!this.isExploding)
			{
				this.myRigidbody.Sleep();
				this.isExploding = true;
				
				Instantiate(Resources.Load("explosion"), this.myTransform.position + new Vector3(0, 0.5f, 0), Quaternion.Euler(new Vector3(0, 90, 0)));
				
				Destroy(this.gameObject, 1f);
			}
		}
		else if((colli.CompareTag("Obstacle") || colli.gameObject.CompareTag("Harmless")) && colli.rigidbody)
		{	
			// Applies force 1000 from a point 5 units out from the obstacle's centre toward the
			// rocket, with radius 10, so the obstacle is pushed away from the rocket.
			colli.rigidbody.AddExplosionForce(1000f, colli.transform.position + (myTransform.position - colli.transform.position).normalized*5f, 10);				
	
			if(!this.isExploding)
			{
				this.myRigidbody.Sleep();
				this.isExploding = true;
				
				Instantiate(Resources.Load("explosion"), this.myTransform.position + new Vector3(0, 0.5f, 0), Quaternion.Euler(new Vector3(0, 90, 0)));
				
				Destroy(this.gameObject, 1f);
			}
		}
		else if(!colli.CompareTag("Projectile") && !colli.CompareTag("Player") && !colli.CompareTag("Ally") && !colli.CompareTag("Enemy") && !isExploding)
		{
			this.myRigidbody.Sleep();
			this.isExploding = true;
			
			Instantiate(Resources.Load("explosion"), this.myTransform.position + new Vector3(0, 0.5f, 0), Quaternion.Euler(new Vector3(0, 90, 0)));
			
			Destroy(this.gameObject, 1f);
		}		
	}
}
