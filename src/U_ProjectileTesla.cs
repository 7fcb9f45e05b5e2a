/*
 * Tesla bolt that flies on an impulse of the weapon's projectileSpeed for up to 4 seconds. Tesla
 * objects are activated and consume the bolt, enemies are disabled for 1.5 s while the bolt keeps
 * going, and anything outside the combat tags ends it.
 */
using UnityEngine;

public class U_ProjectileTesla : A_ProjectileBase
{	
	public override void Start ()
	{		
		base.Start();
		
		Destroy(this.gameObject, 4);
		
		this.myRigidbody.AddForce(this.myTransform.forward * this.masterWeapon.projectileSpeed, ForceMode.Impulse);
	}
	
	public override void OnTriggerEnter (Collider colli)
	{
		if(colli.CompareTag("TeslaObject"))
		{			
			if(colli.GetComponent<A_TeslaObject>())
			{
				colli.GetComponent<A_TeslaObject>().Activate();
			}			
			else
			{
				// Falls back to the parent when the tagged collider is a child without its own
				// A_TeslaObject.
				colli.transform.parent.GetComponent<A_TeslaObject>().Activate();
			}
			
			Destroy(this.myGameObject);
		}
		else if(colli.CompareTag("Enemy"))
		{				
			// The bolt is not destroyed here, so one bolt can disable several enemies in its path.
			colli.GetComponent<U_HistrioEnemy>().TeslaDisable(1.5f);
		}
		else if(!colli.CompareTag("Projectile") && !colli.CompareTag("Player") && !colli.CompareTag("Ally") && !colli.CompareTag("Enemy"))
		{			
			Destroy(this.myGameObject);
		}		
	}
}
