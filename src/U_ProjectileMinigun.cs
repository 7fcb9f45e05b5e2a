using UnityEngine;

public class U_ProjectileMinigun : A_ProjectileBase {

	/// Awake -> Start -> Update -> ...;

	public override void Start(){

		// Invoke base method first.
		base.Start();
		
		// Destroy the bullet after 4 sec which is enough time finally reaching the destination.
		Destroy(gameObject, 4f);

		// Uses corSpeed so bullets add the level scroll speed to their own.
		myRigidbody.AddForce(myTransform.forward * corSpeed, ForceMode.Impulse);
	}

	// Logic to destroy this Projectile if it hit relevant Colliders.
	public override void OnTriggerEnter( Collider colli ){

		// Invoke base method
		base.OnTriggerEnter(colli);

		if(colli.CompareTag("Player") || colli.CompareTag("Ally"))
		{
			if(!isFriendly)
			{
				ApplyDamage(colli.GetComponent<A_HistrioBase>());
				Destroy(myGameObject);
			}
		}
		else if(colli.CompareTag("Enemy") && isFriendly)
		{
			ApplyDamage(colli.GetComponent<A_HistrioBase>());
			Destroy(myGameObject);
		}
		else if((colli.CompareTag("Obstacle") || colli.gameObject.CompareTag("Harmless")) && colli.rigidbody)
		{
			// A stronger push than the laser gives, aimed from behind the bullet's right side.
			colli.rigidbody.AddExplosionForce(25f, myTransform.position+-myTransform.right*5, 10f);
			Destroy(myGameObject);
		}
		else if(!colli.CompareTag("Projectile") && !colli.CompareTag("Player") && !colli.CompareTag("Ally") && !colli.CompareTag("Enemy"))
		{
			Destroy(myGameObject);
		}
	}
}
