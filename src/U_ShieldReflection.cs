/*
 * Reflecting shield. When ready, Activate turns on a sphere trigger of radius reflectArea for
 * reflectDuration seconds, and any hostile projectile entering it is pushed back and becomes
 * friendly. Update eases a child sphere's scale toward its open size while active and back to zero
 * afterwards, so the visual trails the collider.
 */
using UnityEngine;

public class U_ShieldReflection : A_ShieldBase
{
	public float reflectDuration = 0f;
	public float reflectArea = 0f;
	
	private SphereCollider myCollider;
	private Transform mySphere;
	
	private bool activated = false;
	
	public override void Awake ()
	{
		base.Awake();
		
		this.mySphere = this.transform.FindChild("sphere");
		this.mySphere.localScale = Vector3.zero;
		
		this.myCollider = this.GetComponent<SphereCollider>();
		// The radius is read from reflectArea only here, so later changes to reflectArea affect
		// the visual but not the trigger.
		this.myCollider.radius = this.reflectArea;
		this.myCollider.enabled = false;
	}
	
	public override void Update ()
	{
		base.Update();
		
		if(this.activated)
		{
			this.mySphere.localScale = Vector3.Lerp(this.mySphere.localScale, new Vector3(this.reflectArea*2, 0.5f, this.reflectArea*1.5f), Time.deltaTime);
		}
		else
		{
			this.mySphere.localScale = Vector3.Lerp(this.mySphere.localScale, Vector3.zero, Time.deltaTime);
		}
	}

	public void OnTriggerEnter (Collider colli)
	{		
		if(colli.GetComponent<A_ProjectileBase>() && !colli.GetComponent<A_ProjectileBase>().isFriendly)
		{
			// Applies an impulse of twice the speed against the projectile's forward axis. A mass
			// 1 shot moving forward at 10 gets 20 back and leaves at 10 in the reverse direction.
			colli.rigidbody.AddForce((-colli.transform.forward) * colli.rigidbody.velocity.magnitude * 2, ForceMode.Impulse);
			// Flipping isFriendly lets the reflected shot damage enemies and keeps it from being
			// reflected again.
			colli.GetComponent<A_ProjectileBase>().isFriendly = true;
		}
	}

	public override void Activate ()
	{
		if(this.isReady)
		{
			this.myCollider.enabled = true;
			
			this.activated = true;
			
			this.Invoke("Deactivate", this.reflectDuration);
		}
		
		base.Activate();
	}
	
	private void Deactivate()
	{
		this.myCollider.enabled = false;
		
		this.activated = false;
	}
}
