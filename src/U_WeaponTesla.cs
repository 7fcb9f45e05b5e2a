/*
 * Tesla weapon that, when ready, spawns 50 bolts at the user's position through InvokeRepeating
 * every 0.01 s. The repeated counter tracks them across calls, and the call after the 50th cancels
 * the repeat and resets the count.
 */
using UnityEngine;

public class U_WeaponTesla : A_WeaponBase
{
	int repeated = 0;
	
	public override void Fire ()
	{		
		if(this.isReady)
		{
			this.InvokeRepeating("TeslaFireSequence", 0, 0.01f);			
		}
		
		base.Fire ();
	}
	
	private void TeslaFireSequence()
	{
		if(repeated < 50)
		{
			GameObject proj = Instantiate(this.projectilePrefab, this.masterUser.transform.position, Quaternion.Euler(new Vector3(0, 90, 0))) as GameObject;
		
			proj.GetComponent<A_ProjectileBase>().masterWeapon = this.Clone() as A_WeaponBase;
			
			repeated ++;
		}
		else
		{
			// CancelInvoke with no arguments stops every pending Invoke on this component, not
			// only this sequence.
			this.CancelInvoke();
			
			repeated = 0;
		}
	}
}
