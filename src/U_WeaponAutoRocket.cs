/*
 * Homing rocket launcher. For the player it collects enemies within 10 units, sorts them nearest
 * first and fires one rocket per target up to projPerActivation, each rocket getting its own
 * target. With no enemy in range it fires a single rocket marked isDummy. AI users fire one rocket
 * aimed at their target.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class U_WeaponAutoRocket : A_WeaponBase
{
	public override void Fire ()
	{		
		if(this.isReady)
		{
			if(this.masterUser is U_HistrioPlayer)
			{
				List<GameObject> myTargets = new List<GameObject>(GameObject.FindGameObjectsWithTag("Enemy"));
				
				myTargets = myTargets.Where (item => Vector3.Distance(myTransform.position, item.transform.position) < 10).ToList();
				
				myTargets = myTargets.OrderBy (item => Vector3.Distance(myTransform.position, item.transform.position)).ToList();
				
				if(myTargets.Count > 0)
				{
					// The count is the smaller of projPerActivation and the target count; with 3
					// per activation and 2 enemies in range, two rockets go to the two nearest.
					for (int i = 0; i < (this.projPerActivation < myTargets.Count ? projPerActivation : myTargets.Count); i++)
					{					
						GameObject proj = Instantiate(this.projectilePrefab, this.weaponPosition, Quaternion.Euler(new Vector3(0, 90, 0))) as GameObject;
						
						// Each projectile gets its own clone of the weapon rather than a shared
						// reference.
						proj.GetComponent<A_ProjectileBase>().masterWeapon = this.Clone() as A_WeaponBase;
						
						proj.GetComponent<U_ProjectileAutoRocket>().target = myTargets[i].transform;
					}
				}
				else
				{
					GameObject proj = Instantiate(this.projectilePrefab, this.weaponPosition, Quaternion.Euler(new Vector3(0, 90, 0))) as GameObject;
					
					proj.GetComponent<A_ProjectileBase>().masterWeapon = this.Clone() as A_WeaponBase;
					
					proj.GetComponent<U_ProjectileAutoRocket>().isDummy = true;
				}
			}
			else
			{
				// The rotation looks from the weapon position to the AI's target. masterUser must
				// be an A_HistrioAI here or the cast throws.
				GameObject proj = Instantiate(this.projectilePrefab, this.weaponPosition, Quaternion.LookRotation(((A_HistrioAI) this.masterUser).target.position - this.weaponPosition)) as GameObject;
			
				proj.GetComponent<A_ProjectileBase>().masterWeapon = this.Clone() as A_WeaponBase;
			}
		}
		
		base.Fire ();
	}
}
