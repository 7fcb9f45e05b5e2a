/*
 * When the active area enters, this copies its four lock flags onto the player and restarts the
 * reload timer of each installed item at its full cooldown. It then destroys itself.
 */
using UnityEngine;

public class U_0TriggerLocker : MonoBehaviour {

	private U_HistrioPlayer player;

	public bool weaponsLocked;
	public bool teslaLocked;
	public bool modulesLocked;
	public bool shieldLocked;

	private void Awake()
	{
		player = GameObject.Find("player").GetComponent<U_HistrioPlayer>();
	}

	public void OnTriggerEnter( Collider colli )
	{
		if(colli.name == "activeAreaTrigger")
		{
			player.lockWP = weaponsLocked;
			// Empty slots are skipped. A_WeaponBase counts the tesla's timer down under lockTS and
			// other weapons' timers under lockWP.
			if(player.lightWeapon){ player.lightWeapon.reloadTimer = player.lightWeapon.reloadCD; }
			if(player.heavyWeapon){ player.heavyWeapon.reloadTimer = player.heavyWeapon.reloadCD; }

			player.lockTS = teslaLocked;
			if(player.tesla){ player.tesla.reloadTimer = player.tesla.reloadCD; }

			player.lockMD = modulesLocked;
			if(player.module1){ player.module1.reloadTimer = player.module1.reloadCD; }
			if(player.module2){ player.module2.reloadTimer = player.module2.reloadCD; }

			player.lockSH = shieldLocked;
			if(player.shield){ player.shield.reloadTimer = player.shield.reloadCD; }

			Destroy(gameObject);
		}
	}
}
