using UnityEngine;

public class U_ProjectileLaser : A_ProjectileBase {
	
	TrailRenderer myTrail;
	ParticleSystem myParticle;

	/// Awake -> Start -> Update -> ...;

	public override void Awake(){

		// Invoke base method first.
		base.Awake();

		myTrail = myTransform.FindChild("trail").GetComponent<TrailRenderer>();
		myParticle = myTransform.FindChild("trail").GetComponent<ParticleSystem>();
	}
	public override void Start(){

		// Invoke base method first.
		base.Start();

		// Destroy the laser after 4 sec which is enough time finally reaching the destination.
		Destroy(gameObject, 4f);

		// Adjust thickness and density of the laser to typical light, plasma, gamma ray.
		myTrail.startWidth = 0.33f - masterWeapon.CurAmmo * 0.3f/masterWeapon.MaxAmmo;
		myParticle.emissionRate = 8000 - masterWeapon.CurAmmo * 7900/masterWeapon.MaxAmmo;
		myParticle.startSize = 0.5f - masterWeapon.CurAmmo * 0.45f/masterWeapon.MaxAmmo;

		// Uses projectileSpeed alone, without the level speed that corSpeed adds.
		myRigidbody.AddForce(myTransform.forward * masterWeapon.projectileSpeed, ForceMode.Impulse);
	}

	// Logic to destroy this Projectile if it hit relevant Colliders.
	public override void OnTriggerEnter( Collider colli ){
		
		// Invoke base method first.
		base.OnTriggerEnter(colli);
		
		if(colli.CompareTag("Player") || colli.CompareTag("Ally"))
		{
			if(!isFriendly)
			{
				ApplyDamage(colli.GetComponent<A_HistrioBase>());
				Destroy(gameObject);
			}
		}
		else if(colli.CompareTag("Enemy") && isFriendly)
		{
			ApplyDamage(colli.GetComponent<A_HistrioBase>());
			Destroy(gameObject);
		}
		else if((colli.CompareTag("Obstacle") || colli.gameObject.CompareTag("Harmless")) && colli.rigidbody)
		{
			// A tiny push from 5 units behind the laser's right side, so struck debris barely
			// moves.
			colli.rigidbody.AddExplosionForce(1f, myTransform.position+-myTransform.right*5, 10f);
			Destroy(gameObject);
		}
		else if(!colli.CompareTag("Projectile") && !colli.CompareTag("Player") && !colli.CompareTag("Ally") && !colli.CompareTag("Enemy"))
		{
			Destroy(gameObject);
		}
	}
}
