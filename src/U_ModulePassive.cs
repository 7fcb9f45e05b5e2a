using UnityEngine;

public class U_ModulePassive : A_ModuleBase {

	public int bonusMod;
	public float bonusHealth;
	public float bonusShield;
	public float bonusMoveSpeed;
	
	public override void Install(A_HistrioBase histrio){
		// First, invoke the base method of Install() to initialize references for required objects.
		base.Install(histrio);

		// Every added stat is taken away in Uninstall before the object is destroyed.
		histrio.MaxMod += bonusMod;
		histrio.MaxHealth += bonusHealth;
		histrio.MaxShield += bonusShield;
		histrio.MovingSpeed += bonusMoveSpeed;
	}
	public override void Uninstall(A_HistrioBase histrio)
	{
		histrio.MaxMod -= bonusMod;
		histrio.MaxHealth -= bonusHealth;
		histrio.MaxShield -= bonusShield;
		histrio.MovingSpeed -= bonusMoveSpeed;
		
		// Lastly invoke the base method.
		base.Uninstall(histrio);
	}
}
