using UnityEngine;

public class U_ModuleDrone : A_ModuleBase {

	// Drone prefab which serves HP restoration.
	public GameObject dronePrefab;
	// Instantiated Drone game object.
	public U_HistrioDrone drone;

	public float shieldCost;

	public float resCD;
	public float resTimer;
	public float bonusRegen;

	public bool droneAlive = true;

	public override void Install(A_HistrioBase histrio){
		// First, invoke the base method of Install() to initialize references for required objects.
		base.Install(histrio);
		
		// Waste shield resource to install this Module.
		histrio.MaxShield -= shieldCost;
	}
	// Uninstall the Module from the Histrio.
	public override void Uninstall(A_HistrioBase histrio)
	{
		// Take back required shield resource.
		histrio.MaxShield += shieldCost;
		
		// Lastly invoke the base method.
		base.Uninstall(histrio);
	}

	public override void Start()
	{
		// Invoke base method.
		base.Start();

		// The first drone spawns in Start, so it is present as soon as the module is installed.
		SpawnDrone();
	}
	
	public override void Update()
	{
		// Invoke base method.
		base.Update();

		if(masterUser.disarmed)
		{
			// Releasing the module key (A for slot 1, S otherwise) re-arms the owner after holding
			// it to respawn.
			if(Input.GetKeyUp((masterUser.module1==this)? KeyCode.A : KeyCode.S))
			{
				masterUser.disarmed = false;
			}
		}

		if(!droneAlive)
		{
			// Holding the key counts the respawn timer down, disarms the owner, and skips the
			// reset below.
			if(Input.GetKey((masterUser.module1==this)? KeyCode.A : KeyCode.S))
			{
				masterUser.disarmed = true;

				resTimer = (resTimer>0)? resTimer-Time.deltaTime : 0;

				// resTimer is clamped to 0, so the drone spawns on the frame the hold reaches
				// resCD seconds.
				if(resTimer == 0)
				{
					SpawnDrone();
				}
				return;
			}
		}
		
		// While the key is not held, keep the respawn timer reset.
		if(!droneAlive)
		{
			// Letting go resets the countdown, so a respawn needs one unbroken hold of resCD.
			resTimer = resCD;
		}
	}

	public void SpawnDrone()
	{
		droneAlive = true;

		if(bonusRegen > 0)
		{
			// Bonus regen is added on every spawn; nothing here removes it.
			masterUser.RegHealth += bonusRegen;
			masterUser.modRepairable = true;
		}

		// First, instantiate the drone.
		drone = ((GameObject)Instantiate(dronePrefab, masterUser.transform.position-new Vector3(1,0,0), Quaternion.Euler(new Vector3(90f,0f,0f)))).GetComponent<U_HistrioDrone>();
		drone.masterModule = this;
	}
}
