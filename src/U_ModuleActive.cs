/*
 * Acts as a module that, when activated while ready, shows its trail for positiveDuration seconds
 * and starts the reload cooldown. It also gives its owner copies of itself as a positive and a
 * negative effect. Inspector fields supply the effect values, which the two effect interfaces
 * expose; both effect names reuse equipName.
 */
using UnityEngine;

public class U_ModuleActive : A_ModuleBase, I_NegativeEffect, I_PositiveEffect {

	public TrailRenderer myTrail;

	// Positive Effects
	public float positiveDuration;
	public float increaseHealth;
	public float increaseShield;
	public float increaseMovingSpeed;
	
	// Negative Effects
	public float negativeDuration;
	public float decreaseHealth;
	public float damageHealthOverTime;
	public float decreaseShield;
	public float damageShieldOverTime;
	public float decreaseMovingSpeed;

	public override void Awake(){

		// Invoke base method first.
		base.Awake();

		myTrail = GetComponent<TrailRenderer>();
		myTrail.enabled = false;
	}
	
	// Activate Active Module.
	public override void Activate()
	{
		if(isReady)
		{
			// Deactivate only hides the trail; the effects' own durations are handled by whoever
			// receives them.
			Invoke("Deactivate", positiveDuration);
			myTrail.enabled = true;

			// Afterwards, set reload timer.
			reloadTimer = reloadCD;

			// MemberwiseClone copies the fields, so duration setters called on either copy leave
			// this module's values unchanged. Both casts succeed because the class implements both
			// interfaces.
			masterUser.RecieveEffect(Clone() as I_PositiveEffect, Clone() as I_NegativeEffect);
		}

		// isReady is only recomputed in Update, so the base call sees the same value within this
		// call.
		base.Activate();
	}

	// Deactivate Module.
	void Deactivate()
	{
		myTrail.enabled = false;
	}

	/// Properties of Positive Effects.
	public string PositiveEffectName{ get{ return equipName; } }
	public float PositiveEffectDuration{ get{ return positiveDuration; } set{ positiveDuration = value; } }
	public float IncreaseHealth{ get{ return increaseHealth; } }
	public float IncreaseShield{ get{ return increaseShield; } }
	public float IncreaseMovingSpeed{ get{ return increaseMovingSpeed; } }
	
	/// Properties of Negative Effects.
	public string NegativeEffectName{ get{ return equipName; } }
	public float NegativeEffectDuration{ get{ return negativeDuration; } set{ negativeDuration = value; } }
	public float DecreaseHealth{ get{ return decreaseHealth; } }
	public float DamageHealthOverTime{ get{ return damageHealthOverTime; } }
	public float DecreaseShield{ get{ return decreaseShield; } }
	public float DamageShieldOverTime{ get{ return damageShieldOverTime; } }
	public float DecreaseMovingSpeed{ get{ return decreaseMovingSpeed; } }
}
