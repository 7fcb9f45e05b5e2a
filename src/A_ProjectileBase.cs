using UnityEngine;

/// <summary>
/// Base projectile; masterWeapon must be assigned before Start, which reads its speed and owner.
/// </summary>
public abstract class A_ProjectileBase : MonoBehaviour {

	// [+] Component Reference-related variables.
	[HideInInspector]
	public GameObject myGameObject;
	[HideInInspector]
	public Transform myTransform;
	[HideInInspector]
	public Rigidbody myRigidbody;
	// [-] Component Reference-related variables.

	// Weapon Used to fire this Projectile.
	[HideInInspector]
	public A_WeaponBase masterWeapon;

	[HideInInspector]
	public bool isFriendly;

	// At what speed does the Projectile actually move.
	public float corSpeed;

	// Whether delete the Projectile on hitting another collider.
	public bool autoDestroy = true;

	/// Awake -> Start -> Update -> ...;

	public virtual void Awake(){
		myGameObject = gameObject;
		myTransform = transform;
		myRigidbody = rigidbody;
	}
	// At first, three components(myGameObject, myTransform, myRigidbody) will be initialized.
	public virtual void Start(){

		// Calculate the speed to accelerate the Projectile.
		corSpeed = S_LevelManager.I.mainSpeed + masterWeapon.projectileSpeed;

		// Check whether this Projectile should attack enemies.
		isFriendly = masterWeapon.masterUser.CompareTag("Player") || masterWeapon.masterUser.CompareTag("Ally")? true : false;
	}

	// Logic update. A bunch of frame-by-frame instructions will be written here.
	public virtual void Update(){
	}

	public virtual void ApplyDamage(A_HistrioBase victim){
		// Physical damage deals 75% of AttackPower, any other type 25%; the shield takes it first.
		float shDamage = masterWeapon.damageType == DamageType.Physical? masterWeapon.AttackPower*0.75f : masterWeapon.AttackPower*0.25f;	// Damage for shield.
		
		// Calculate damage.
		// If shield is added up to shDamage, deplete all shield and attack health point by remaining damage.
		float dif = victim.CurShield - shDamage;
		// If not, deplete shield and Histrio is treated as undamaged.
		if(dif > 0)
			victim.CurShield = victim.CurShield - shDamage;
		else
		{
			victim.CurShield = 0;
			victim.CurHealth = victim.CurHealth + dif;
		}
	}

	// Logic to spawn an explosion effect when this Projectile hits a relevant Collider.
	public virtual void OnTriggerEnter( Collider colli ){
		// Spawns only the visual explosion; damage and destruction are left to subclasses.
		if(colli.CompareTag("Player") || colli.CompareTag("Ally"))
		{
			if(!isFriendly)
			{
				// The effect object is removed after 2 seconds.
				Destroy(Instantiate(Resources.Load("explosion_trash"), myTransform.position, Quaternion.Euler(new Vector3(0f,90f,0f))), 2f);
			}
		}
		else if(colli.CompareTag("Enemy") && isFriendly)
		{
			Destroy(Instantiate(Resources.Load("explosion_trash"), myTransform.position, Quaternion.Euler(new Vector3(0f,90f,0f))), 2f);
		}
		else if(!colli.CompareTag("Projectile") && !colli.CompareTag("Player") && !colli.CompareTag("Ally") && !colli.CompareTag("Enemy"))
		{
			Destroy(Instantiate(Resources.Load("explosion_trash"), myTransform.position, Quaternion.Euler(new Vector3(0f,90f,0f))), 2f);
		}
	}
	// Logic to disable this Projectile's Collider when projectile flied beyond the area.
	public virtual void OnTriggerExit( Collider colli ){
		if(colli.gameObject.name == "activeAreaTrigger")
		{
			// Once a shot leaves the play area its collider is disabled so it stops triggering
			// hits off screen.
			collider.enabled = false;
		}
	}
}
