using UnityEngine;

public class A_ModuleBase : A_Equipment {

	// [+] Inspector inputs.
	public float reloadCD;
	// [-] Inspector inputs.

	// Real-time effective variables - Not displayed in the Inspector window.
	[HideInInspector]
	public float reloadTimer;
	
	public override void Update (){

		base.Update ();

		// While modules are locked the timer freezes instead of counting down; masterUser must be
		// set before the first Update.
		if(!masterUser.lockMD)
			reloadTimer = (reloadTimer>0)? reloadTimer-Time.deltaTime : 0;

		// The timer is clamped to exactly 0, so the equality test is reliable.
		isReady = (reloadTimer == 0)? true : false;
	}

	public virtual void Activate()
	{
		if(isReady)
			reloadTimer = reloadCD;
	}
}
