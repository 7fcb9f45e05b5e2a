/*
 * Single-rocket launcher. When ready it fires one projectile, at a fixed 90° yaw for the player or
 * aimed at the AI's target, and hands it a weapon clone; it then calls base.Fire in every case.
 */
using UnityEngine;

public class U_WeaponRocket : A_WeaponBase
{
	public override void Fire ()
	{		
		if(this.isReady)
		{
			if(this.masterUser is U_HistrioPlayer)
			{
				GameObject proj = Instantiate(this.projectilePrefab, this.weaponPosition, Quaternion.Euler(new Vector3(0, 90, 0))) as GameObject;
			
				proj.GetComponent<A_ProjectileBase>().masterWeapon = this.Clone() as A_WeaponBase;
			}
			else
			{
				GameObject proj = Instantiate(this.projectilePrefab, this.weaponPosition, Quaternion.LookRotation(((A_HistrioAI) this.masterUser).target.position - this.weaponPosition)) as GameObject;
			
				proj.GetComponent<A_ProjectileBase>().masterWeapon = this.Clone() as A_WeaponBase;
			}
		}
		
		base.Fire ();
	}
}
