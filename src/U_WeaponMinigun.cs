/*
 * Minigun that fires one projectile per ready trigger with a random yaw spread. The player's
 * spread is usually narrow with an occasional wide shot, while an AI user's spread is a wider cone
 * around the direction to its target.
 */
using UnityEngine;

public class U_WeaponMinigun : A_WeaponBase
{
	public override void Fire ()
	{		
		if(this.isReady)
		{
			if(this.masterUser is U_HistrioPlayer)
			{
				// Range(0, 100) yields 0 to 99, so this wide branch runs about 30% of the time.
				// With dispersionFactor 60 it spreads ±15° around 90°, while the other branch
				// spreads ±4°.
				if(Random.Range(0, 100) < 30)
				{
					GameObject proj = Instantiate(this.projectilePrefab, this.weaponPosition, Quaternion.Euler(new Vector3(0, Random.Range(90 - this.dispersionFactor/4, 90 + this.dispersionFactor/4), 0))) as GameObject;
					
					proj.GetComponent<A_ProjectileBase>().masterWeapon = this.Clone() as A_WeaponBase;
				}
				else
				{
					GameObject proj = Instantiate(this.projectilePrefab, this.weaponPosition, Quaternion.Euler(new Vector3(0, Random.Range(90 - this.dispersionFactor/15, 90 + this.dispersionFactor/15), 0))) as GameObject;
				
					proj.GetComponent<A_ProjectileBase>().masterWeapon = this.Clone() as A_WeaponBase;
				}
			}
			else
			{
				// AI shots spread ±dispersionFactor/2 around the direction to the target, wider
				// than either player branch; a value of 60 gives ±30°.
				GameObject proj = Instantiate(this.projectilePrefab, this.weaponPosition, Quaternion.LookRotation(((A_HistrioAI) this.masterUser).target.position - this.weaponPosition) * Quaternion.Euler(new Vector3(0, Random.Range(-this.dispersionFactor/2, this.dispersionFactor/2), 0))) as GameObject;
			
				proj.GetComponent<A_ProjectileBase>().masterWeapon = this.Clone() as A_WeaponBase;
			}
		}
		
		base.Fire ();
	}
}
