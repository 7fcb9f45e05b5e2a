/*
 * Stats shared by every unit: health, shield and a mod count that acts like lives, plus slot
 * prefabs, installed parts and timed effects. Property setters clamp the values and drive the life
 * cycle. Health reaching 0 spends a mod and refills health, and mods reaching 0 call the virtual
 * Death. Start fills every stat, then two once-a-second timers apply regeneration and tick
 * effects. RecieveEffect applies an effect's one-off changes and RemoveEffect reverses them.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class A_HistrioBase : MonoBehaviour
{
    [HideInInspector]
    public GameObject myGameObject;
    [HideInInspector]
    public Transform myTransform;
    [HideInInspector]
    public Rigidbody myRigidbody;
    [HideInInspector]
    public tk2dSpriteAnimator myAni;

    // variables for modules
    public bool modRepairable;

    // inhibitos
    [HideInInspector]
    public bool disarmed = false;

    // variables for shield and shield action range
    [SerializeField]
    private float _maxShield;
    [SerializeField]
    private float _curShield;
    [SerializeField]
    private float _regShield;

    [SerializeField]
    private float _maxMod = 1;
    [SerializeField]
    private float _curMod = 1;

    [SerializeField]
    private float _maxHealth = 1;
    [SerializeField]
    private float _curHealth = 1;
    [SerializeField]
    private float _regHealth = 1;

    [SerializeField]
    private float _movingSpeed = 1;

    // locks for randomizator
    public bool lockWP, lockTS, lockMD, lockSH;

    // light weapon=[
    public GameObject lightWeaponSlot;
    public float lwOffsetX, lwOffsetY;
    [HideInInspector]
    public A_WeaponBase lightWeapon;

    // heavy weapon
    public GameObject heavyWeaponSlot;
    public float hwOffsetX, hwOffsetY;
    [HideInInspector]
    public A_WeaponBase heavyWeapon;

    // shield=[

    public GameObject shieldSlot;
    [HideInInspector]
    public A_ShieldBase shield;

    // module 1
    public GameObject moduleSlot1;
    [HideInInspector]
    public A_ModuleBase module1;

    // module 2
    public GameObject moduleSlot2;
    [HideInInspector]
    public A_ModuleBase module2;

    // effects aka buffs/debuffs
    [HideInInspector]
    public float sufferAmount = 2;
    /// <summary>
    /// An effect stays in these lists only while its duration is positive. EffectsTick counts the
    /// durations down once per second.
    /// </summary>
    public List<I_PositiveEffect> positiveEffects = new List<I_PositiveEffect>();
    public List<I_NegativeEffect> negativeEffects = new List<I_NegativeEffect>();

    public float MaxMod
    {
        get { return _maxMod; }
        set
        {
            _maxMod = value;
            // Lowering the maximum pulls the current value down with it; raising it leaves the
            // current value as is.
            if (_curMod > _maxMod)
                _curMod = _maxMod;
        }
    }

    public float CurMod
    {
        get { return _curMod; }
        set
        {
            // The value is clamped to 0..MaxMod. Any write that lands on 0 calls Death, even a
            // repeated one.
            _curMod = (value > _maxMod) ? _maxMod : (((value < 0) ? 0 : value));

            if (_curMod == 0)
            {
                Death();
            }
        }
    }

    public float MaxHealth
    {
        get { return _maxHealth; }
        set
        {
            _maxHealth = value;
            if (_curHealth > _maxHealth)
                _curHealth = _maxHealth;
        }
    }

    public float CurHealth
    {
        get { return _curHealth; }
        set
        {
            // Only a drop in health raises sufferAmount, by 1.75 per point lost, capped at 6.
            // Starting from 2, a loss of 1 gives 3.75, and a loss of 3 gives 6 instead of 7.25.
            if(_curHealth > value)
            {
                float damage = _curHealth - value;

                if(sufferAmount + Mathf.Abs(damage) * 1.75f < 6)
                    sufferAmount += Mathf.Abs(damage) * 1.75f;
                else
                    sufferAmount = 6;
            }

            _curHealth = (value > _maxHealth) ? _maxHealth : (((value < 0) ? 0 : value));

            // With modRepairable, filling health while mods are below maximum trades the full bar
            // for a mod and restarts health at 1. Otherwise, reaching 0 spends a mod and refills
            // health: with MaxHealth 3 and two mods, a hit of 3 leaves one mod and health 3.
            // CurMod goes through its setter, so losing the last mod calls Death.
            if (modRepairable && _curHealth == _maxHealth && _curMod < _maxMod)
            {
                CurMod++;
                _curHealth = 1;
            }
            else if (_curHealth == 0)
            {
                CurMod--;
                _curHealth = MaxHealth;
            }
        }
    }

    public float RegHealth
    {
        get { return _regHealth; }
        set
        {
            _regHealth = value;
        }
    }

    public float MaxShield
    {
        get { return _maxShield; }
        set
        {
            _maxShield = value;
            if (_curShield > _maxShield)
                _curShield = _maxShield;
        }
    }

    public float CurShield
    {
        get { return _curShield; }
        set
        {
            _curShield = (value > _maxShield) ? _maxShield : (((value < 0) ? 0 : value));
        }
    }

    public float RegShield
    {
        get { return _regShield; }
        set
        {
            _regShield = value;
        }
    }

    public virtual float MovingSpeed
    {
        get { return _movingSpeed; }
        set
        {
            _movingSpeed = value;
        }
    }

    public virtual void Awake()
    {
        myGameObject = gameObject;
        myTransform = transform;
        myRigidbody = GetComponent<Rigidbody>();
        myAni = GetComponent<tk2dSpriteAnimator>();
    }

    public virtual void Start()
    {
        CurHealth = MaxHealth;
        CurMod = MaxMod;
        CurShield = MaxShield;

        // Both timers start one second after Start and repeat every second, so regeneration and
        // effect durations count in whole seconds.
        InvokeRepeating("RegenTick", 1, 1);
        InvokeRepeating("EffectsTick", 1, 1);
    }

    public virtual void Update()
    {
    }


    void RegenTick()
    {
        if (CurHealth <= MaxHealth)
        {
            // Regeneration goes through the setter, so it clamps at the maximum and, with
            // modRepairable, can restore mods.
            CurHealth += RegHealth;
        }

        if (CurShield <= MaxShield)
        {
            CurShield += RegShield;
        }
    }

    void EffectsTick()
    {
        // Durations count down in whole seconds; an effect is removed on the tick after it reaches
        // 0. Each list is walked as a copy, so removing an expired effect does not break the walk.
        new List<I_PositiveEffect>(positiveEffects).ForEach(positiveEffect =>
        {
            if (positiveEffect.PositiveEffectDuration > 0)
                positiveEffect.PositiveEffectDuration--;
            else
                RemoveEffect(positiveEffect, null);
        });

        new List<I_NegativeEffect>(negativeEffects).ForEach(negativeEffect =>
         {
             // Over-time damage is applied on every tick, including the tick on which the effect
             // is removed.
             if (negativeEffect.DamageHealthOverTime != 0)
                 CurHealth = CurHealth - negativeEffect.DamageHealthOverTime;
             if (negativeEffect.DamageShieldOverTime != 0)
                 CurShield = CurShield - negativeEffect.DamageShieldOverTime;
             if (negativeEffect.NegativeEffectDuration > 0)
                 negativeEffect.NegativeEffectDuration--;
             else
                 RemoveEffect(null, negativeEffect);
         });
    }

    public void RecieveEffect(I_PositiveEffect positiveEffect, I_NegativeEffect negativeEffect)
    {
        if (positiveEffect != null)
        {
            // An effect with the same name is removed first, which reverses its changes, so
            // effects of one name never stack. The new effect is then applied in full.
            if (positiveEffects.Exists(effect => effect.PositiveEffectName == positiveEffect.PositiveEffectName))
                RemoveEffect(positiveEffects.Find(effect => effect.PositiveEffectName == positiveEffect.PositiveEffectName), null);

            // An effect with duration 0 is applied once and never tracked, so nothing reverses it
            // later.
            if (positiveEffect.PositiveEffectDuration > 0)
                positiveEffects.Add(positiveEffect);

            if (positiveEffect.IncreaseHealth != 0)
                CurHealth += positiveEffect.IncreaseHealth;
            if (positiveEffect.IncreaseShield != 0)
                CurShield += positiveEffect.IncreaseShield;
            // MovingSpeed is virtual; on AI units this write also sets the agent's speed.
            if (positiveEffect.IncreaseMovingSpeed != 0)
                MovingSpeed = MovingSpeed + positiveEffect.IncreaseMovingSpeed;
        }

        if (negativeEffect != null)
        {
            if (negativeEffects.Exists(effect => effect.NegativeEffectName == negativeEffect.NegativeEffectName))
                RemoveEffect(null, negativeEffects.Find(effect => effect.NegativeEffectName == negativeEffect.NegativeEffectName));

            if (negativeEffect.NegativeEffectDuration > 0)
                negativeEffects.Add(negativeEffect);

            if (negativeEffect.DecreaseHealth != 0)
                CurHealth = CurHealth - negativeEffect.DecreaseHealth;
            if (negativeEffect.DecreaseShield != 0)
                CurShield = CurShield - negativeEffect.DecreaseShield;
            if (negativeEffect.DecreaseMovingSpeed != 0)
                MovingSpeed = MovingSpeed - negativeEffect.DecreaseMovingSpeed;
        }
    }

    public void RemoveEffect(I_PositiveEffect positiveEffect, I_NegativeEffect negativeEffect)
    {
        if (positiveEffect != null)
        {
            // Only positive amounts are reversed. Removing a positive effect therefore takes back
            // its one-time health and shield gain too: an expired +2 health effect subtracts 2,
            // which can cost a mod if health reaches 0.
            if (positiveEffect.IncreaseHealth > 0)
                CurHealth -= positiveEffect.IncreaseHealth;
            if (positiveEffect.IncreaseShield > 0)
                CurShield -= positiveEffect.IncreaseShield;
            if (positiveEffect.IncreaseMovingSpeed > 0)
                MovingSpeed -= positiveEffect.IncreaseMovingSpeed;

            positiveEffects.Remove(positiveEffect);
        }

        if (negativeEffect != null)
        {
            // Removing a negative effect likewise gives back its one-time health, shield and speed
            // loss. Over-time damage is not returned.
            if (negativeEffect.DecreaseHealth > 0)
                CurHealth += negativeEffect.DecreaseHealth;
            if (negativeEffect.DecreaseShield > 0)
                CurShield += negativeEffect.DecreaseShield;
            if (negativeEffect.DecreaseMovingSpeed > 0)
                MovingSpeed += negativeEffect.DecreaseMovingSpeed;

            negativeEffects.Remove(negativeEffect);
        }
    }

    /// <summary>
    /// Empty here; AI units override it to spawn debris and destroy themselves.
    /// </summary>
    public virtual void Death() { }
}
