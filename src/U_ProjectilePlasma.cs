/*
 * Plasma shot that launches with an impulse of corSpeed along its forward axis, lives at most 5
 * seconds, and resolves hits by tag in OnTriggerEnter. Hostile shots damage players and allies,
 * friendly shots damage enemies, physics obstacles get a small push, and anything outside the
 * combat tags removes the shot.
 */
using UnityEngine;

public class U_ProjectilePlasma : A_ProjectileBase
{
	public override void Start ()
	{		
		base.Start();
		
		Destroy(this.gameObject, 5);
		
		this.myRigidbody.AddForce(this.myTransform.forward * this.corSpeed, ForceMode.Impulse);
	}
	
	public override void OnTriggerEnter (Collider colli)
	{
		base.OnTriggerEnter (colli);
		
		// A friendly shot entering a Player or Ally matches here but does nothing, so it passes
		// through. Likewise, a hostile shot passes through enemies because no later branch takes
		// Enemy.
		if(colli.CompareTag("Player") || colli.CompareTag("Ally"))
		{	
			if(!this.isFriendly)
			{
				this.ApplyDamage(colli.GetComponent<A_HistrioBase>());
				
				Destroy(this.gameObject);
			}
		}
		else if(colli.CompareTag("Enemy") && this.isFriendly)
		{	
			this.ApplyDamage(colli.GetComponent<A_HistrioBase>());
			
			Destroy(this.gameObject);
		}
		else if((colli.CompareTag("Obstacle") || colli.gameObject.CompareTag("Harmless")) && colli.rigidbody)
		{	
			// Applies force 40 from a point 5 units along the shot's -right axis, with radius 10.
			// An obstacle without a rigidbody skips this branch and is caught by the last one.
			colli.rigidbody.AddExplosionForce(40f, myTransform.position + (-myTransform.right * 5), 10);
	
			Destroy(this.gameObject);
		}
		else if(!colli.CompareTag("Projectile") && !colli.CompareTag("Player") && !colli.CompareTag("Ally") && !colli.CompareTag("Enemy") )
		{
			Destroy(this.gameObject);
		}		
	}
}
