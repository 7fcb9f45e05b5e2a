using UnityEngine;

public abstract class A_ShieldBase : A_Equipment {

	// [+] Inspector inputs.
	public float bonusShieldCapacity;
	public float bonusShieldRegen;

	public float reloadCD;
	// [-] Inspector inputs.

	// Real-time effective variables - Not displayed in the Inspector window.
	[HideInInspector]
	public float reloadTimer;

	public override void Update(){

		// Invoke base method for basic inputs.
		base.Update();

		// While shields are locked the reload timer does not count down.
		if(!masterUser.lockSH)
			reloadTimer = (reloadTimer>0)? reloadTimer-Time.deltaTime : 0;

		isReady = (reloadTimer == 0)? true : false;
	}

	public override void Install(A_HistrioBase histrio){
		// First, invoke the base method of Install() to initialize references for required objects.
		base.Install(histrio);

		// Bonuses are added on Install and the same amounts are taken away on Uninstall; changing
		// the fields while equipped unbalances the two.
		histrio.MaxShield += bonusShieldCapacity;
		histrio.RegShield += bonusShieldRegen;
	}
	/// <summary>
	/// Stats are removed before base.Uninstall, which destroys the object.
	/// </summary>
	public override void Uninstall(A_HistrioBase histrio){
		histrio.MaxShield -= bonusShieldCapacity;
		histrio.RegShield -= bonusShieldRegen;
		
		// Lastly invoke the base method.
		base.Uninstall(histrio);
	}

	public virtual void Activate()
	{
		if(isReady)
			reloadTimer = reloadCD;
	}
}
