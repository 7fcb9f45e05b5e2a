/*
 * Laser whose damage scales with remaining ammo. It fires one shot per ready trigger, at a fixed
 * 90° yaw for the player or toward the AI's target.
 */
using UnityEngine;

public class U_WeaponLaser : A_WeaponBase
{
	public float heatFactor = 2f;
	
	public override float AttackPower {
		get 
		{
			// Scaled by CurAmmo × heatFactor / MaxAmmo. With the default heatFactor of 2, full
			// ammo doubles base power, half ammo leaves it unchanged and empty ammo gives zero.
			return base.AttackPower * ((this.CurAmmo * this.heatFactor) / this.MaxAmmo);
		}
		set 
		{
			// The setter writes the unscaled base value; the scaling applies only on read.
			base.AttackPower = value;
		}
	}
	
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
