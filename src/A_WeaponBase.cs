using UnityEngine;

/// <summary>
/// Base weapon: ammo, attack cooldown, reload cooldown and the point where projectiles spawn.
/// </summary>
public abstract class A_WeaponBase : A_Equipment {

	// [+] Inspector inputs.
	// Basic settings.
	public WeaponType weaponType;
	public DamageType damageType;
	// Projectile prefab that will be instantiated by Weapon. Assing Projectiles, like missile or laser prefab.
	public GameObject projectilePrefab;
	// Offset coordinates where Projectiles should be instantiated.
	public float xOffset;
	public float yOffset;
	[HideInInspector]
	public Vector3 weaponPosition;
	// Required Shield for Weapon installation.
	public float shieldCost;
	
	// Damage output.
	[SerializeField] float _attackPower;
	// Time that should be wasted between shootings. - Attack speed
	public float attackCD;
	private float attackTimer;
	// Time that should be wasted to remain if Weapon ran empty ammo.
	public float reloadCD;
	[HideInInspector]
	public float reloadTimer;
	
	// Maximum number of ammos.
	[SerializeField] float _maxAmmo;
	// Real-time ammo remained.
	private float _curAmmo;
	// The amount of ammo that regenerates in 1 seconds.
	[SerializeField] float _regAmmo;
	
	// Begins where weapon is fired. End when some collision is confirmed.
	public float projectileSpeed;
	// The factor by which projectiles are randomly dispersed.
	public float dispersionFactor;
	// The factor which decides how much damage should be given to the neighborning Histrios - for Rocket Weapons
	public float explosionRadius;
	// The number of Projectiles ejected per shooting - for Mega Motar
	public int projPerActivation;
	// [-] Inspector inputs.

	// Properties
	public virtual float AttackPower{ get{return _attackPower;} set{ _attackPower = value; } }

	public float MaxAmmo{
		get{
			return _maxAmmo;
		}
		set{
			_maxAmmo = value;
			// Lowering the maximum also pulls current ammo down so it never exceeds the cap.
			if(CurAmmo > _maxAmmo)
				CurAmmo = _maxAmmo;
		}
	}
	public float CurAmmo{
		get{
			return _curAmmo;
		}
		set{
			// Clamped to the range 0 to MaxAmmo. Hitting 0 starts a full reload and refills
			// instantly, so the weapon waits out reloadCD instead of regenerating.
			_curAmmo = (value > MaxAmmo)? MaxAmmo : (value < 0)? 0 : value;
			if(_curAmmo == 0)
			{
				reloadTimer = reloadCD;
				_curAmmo = MaxAmmo;
			}
		}
	}
	public float RegAmmo{ get{return _regAmmo;} set{ _regAmmo = value; } }

	//////////////////// Indispensable Methods ////////////////////
	/// Awake -> Start -> Update -> ...;

	// Clearly, Overrided Awake()
	public override void Awake(){

		// Invoke base method first for basic initialization.
		base.Awake();

		// Initialize CurAmmo, so it becomes MaxAmmo.
		CurAmmo = MaxAmmo;
	}

	// Clearly, Overrided Start()
	public override void Start(){

		// Invoke base method first.
		base.Start();
		// Tell system to regenerate ammo in 1 seconds.
		InvokeRepeating("RegenTick", 1f, 1f);
	}

	// Logic update method.
	public override void Update(){

		// Invoke base method first for basic inputs.
		base.Update();

		// Set the position where weapon will eject projectiles.
		float hypo = Vector3.Distance(masterUser.transform.position, new Vector3(masterUser.transform.position.x+xOffset, masterUser.transform.position.y, masterUser.transform.position.z+yOffset));
		// Rotates the muzzle offset around the owner's z angle; at angle 0 it lies hypo units
		// toward negative x. The y offset ends up on the z axis.
		weaponPosition = new Vector3(masterUser.transform.position.x - (hypo * Mathf.Cos(-masterUser.transform.localEulerAngles.z/180*Mathf.PI)),
		                             masterUser.transform.position.y,
		                             masterUser.transform.position.z + (hypo * Mathf.Sin(-masterUser.transform.localEulerAngles.z/180*Mathf.PI)));

		// Decrement the conductive timer and reload timer.
		attackTimer = (attackTimer>0)? attackTimer-Time.deltaTime : 0;
		// Tesla reload obeys the tesla lock and every other weapon obeys the weapon lock.
		if(this is U_WeaponTesla)
		{
			if(!masterUser.lockTS)
				reloadTimer = (reloadTimer>0)? reloadTimer-Time.deltaTime : 0;
		}
		else
		{
			if(!masterUser.lockWP)
				reloadTimer = (reloadTimer>0)? reloadTimer-Time.deltaTime : 0;
		}

		// If any conductive timer is remained, let the Weapon be not ready.
		isReady = (attackTimer==0 && reloadTimer==0 && CurAmmo>0)? true : false;
	}

	// Method to regenerate CurAmmo.
	private void RegenTick()
	{
		// Regeneration pauses while the attack cooldown runs, so sustained fire does not refill
		// ammo.
		if(CurAmmo < MaxAmmo && attackTimer == 0)
			CurAmmo += RegAmmo;
	}

	///////////////////// Equipment Functions /////////////////////

	// Install the Weapon to the Histrio.
	public override void Install(A_HistrioBase histrio)
	{
		// First, invoke the base method of Install() to initialize references for required objects.
		base.Install(histrio);
		
		// Waste shield resource to install this Weapon.
		histrio.MaxShield -= shieldCost;

		// Define offset values where Projectiles will be instantiated.
		xOffset = weaponType == WeaponType.Heavy? histrio.hwOffsetX : weaponType == WeaponType.Light? histrio.lwOffsetX : 0;
		yOffset = weaponType == WeaponType.Heavy? histrio.hwOffsetY : weaponType == WeaponType.Light? histrio.lwOffsetY : 0;
	}
	// Uninstall the Weapon from the Histrio.
	public override void Uninstall(A_HistrioBase histrio)
	{
		// Take back required shield resource.
		histrio.MaxShield += shieldCost;

		// Lastly invoke the base method.
		base.Uninstall(histrio);
	}
	
	// Method describes how to shoot Projectiles. Weapon-wise.
	public virtual void Fire(){

		if(isReady)
		{
			// To wait until next activation possible.
			attackTimer = attackCD;
			// The last shot sends ammo to 0, which the setter turns into a reload and a full
			// refill.
			CurAmmo -= 1;
		}
	}
}
