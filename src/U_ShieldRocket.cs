/*
 * Slowing field. When ready, Activate opens a trigger of radius slowEnerArea and sets particle
 * emission to 3000 for slowEnerDuration seconds, then Deactivate closes both. Each hostile
 * projectile entering gets one impulse of slowEnerFactor against its forward axis; for example,
 * factor 5 on a mass 1 shot moving forward at 20 leaves it at 15.
 */
using UnityEngine;

public class U_ShieldRocket : A_ShieldBase
{	
	public float slowEnerFactor = 0f;
	
	public float slowEnerDuration = 0f;
	
	public float slowEnerArea = 0f;
	
	private SphereCollider myCollider;
	private ParticleSystem myParticle;
	
	public override void Awake ()
	{
		base.Awake();
		
		this.myParticle = this.GetComponent<ParticleSystem>();
		// Emission starts at zero so the field shows nothing until activated.
		this.myParticle.emissionRate = 0f;
		
		this.myCollider = this.GetComponent<SphereCollider>();
		this.myCollider.radius = this.slowEnerArea;
		this.myCollider.enabled = false;
	}

	public void OnTriggerEnter(Collider colli)
	{
		if(colli.GetComponent<A_ProjectileBase>() && !colli.GetComponent<A_ProjectileBase>().isFriendly)
		{
			colli.rigidbody.AddForce((-colli.transform.forward) * this.slowEnerFactor, ForceMode.Impulse);			
		}		
	}
	
	public void OnTriggerExit(Collider colli)
	{		
	}
	
	public override void Activate ()
	{
		if(this.isReady)
		{
			this.myCollider.enabled = true;
			this.myParticle.emissionRate = 3000f;
			
			this.Invoke("Deactivate", this.slowEnerDuration);
		}
		
		base.Activate();
	}
	
	private void Deactivate()
	{
		this.myCollider.enabled = false;
		this.myParticle.emissionRate = 0f;
	}
}
