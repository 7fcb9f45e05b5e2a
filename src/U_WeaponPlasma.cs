/*
 * Plasma weapon that fires a fan of three projectiles per ready trigger: one on the aim line and
 * one dispersionFactor degrees to each side. The player fans around a fixed 90° yaw, while an AI
 * user fans around the direction from the weapon to its target. Each projectile gets its own
 * weapon clone, and base.Fire runs whether or not a shot was made.
 */
using UnityEngine;

public class U_WeaponPlasma : A_WeaponBase
{
	public override void Fire ()
	{		
		if(this.isReady)
		{
			if(this.masterUser is U_HistrioPlayer)
			{
				// With dispersionFactor 15, the player's three shots leave at 75°, 90° and 105°
				// yaw.
				GameObject proj01 = Instantiate(this.projectilePrefab, this.weaponPosition, Quaternion.Euler(new Vector3(0, 90-this.dispersionFactor, 0))) as GameObject;
				GameObject proj02 = Instantiate(this.projectilePrefab, this.weaponPosition, Quaternion.Euler(new Vector3(0, 90, 0))) as GameObject;
				GameObject proj03 = Instantiate(this.projectilePrefab, this.weaponPosition, Quaternion.Euler(new Vector3(0, 90+this.dispersionFactor, 0))) as GameObject;
			
				// Separate clones keep each projectile's weapon data independent of the live
				// weapon and of the other two projectiles.
				proj01.GetComponent<A_ProjectileBase>().masterWeapon = this.Clone() as A_WeaponBase;
				proj02.GetComponent<A_ProjectileBase>().masterWeapon = this.Clone() as A_WeaponBase;
				proj03.GetComponent<A_ProjectileBase>().masterWeapon = this.Clone() as A_WeaponBase;
			}
			else
			{
				// Multiplying the look rotation by a Y-axis rotation turns each shot relative to
				// the target line rather than to world axes.
				GameObject proj01 = Instantiate(this.projectilePrefab, this.weaponPosition, Quaternion.LookRotation(((A_HistrioAI) this.masterUser).target.position - this.weaponPosition) * Quaternion.Euler(new Vector3(0, -this.dispersionFactor, 0))) as GameObject;
				GameObject proj02 = Instantiate(this.projectilePrefab, this.weaponPosition, Quaternion.LookRotation(((A_HistrioAI) this.masterUser).target.position - this.weaponPosition) * Quaternion.Euler(new Vector3(0, 0, 0))) as GameObject;
				GameObject proj03 = Instantiate(this.projectilePrefab, this.weaponPosition, Quaternion.LookRotation(((A_HistrioAI) this.masterUser).target.position - this.weaponPosition) * Quaternion.Euler(new Vector3(0, this.dispersionFactor, 0))) as GameObject;
			
				proj01.GetComponent<A_ProjectileBase>().masterWeapon = this.Clone() as A_WeaponBase;
				proj02.GetComponent<A_ProjectileBase>().masterWeapon = this.Clone() as A_WeaponBase;
				proj03.GetComponent<A_ProjectileBase>().masterWeapon = this.Clone() as A_WeaponBase;
			}
		}
		
		base.Fire ();
	}
}
