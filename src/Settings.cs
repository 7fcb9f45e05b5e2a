/*
 * Shared contracts and enums: timed positive and negative effects carrying health, shield and
 * speed modifiers, scanner-trigger callbacks, detonation, and the weapon, damage and portrait
 * kinds.
 */
using UnityEngine;
public interface I_PositiveEffect
{
    string PositiveEffectName
    {
        get;
    }

    float PositiveEffectDuration
    {
        get;
        set;
    }

    float IncreaseHealth
    {
        get;
    }

    float IncreaseShield
    {
        get;
    }

    float IncreaseMovingSpeed
    {
        get;
    }
}

public interface I_NegativeEffect
{
    string NegativeEffectName
    {
        get;
    }

    float NegativeEffectDuration
    {
        get;
        set;
    }

    float DecreaseHealth
    {
        get;
    }

    float DamageHealthOverTime
    {
        get;
    }

    float DecreaseShield
    {
        get;
    }

    float DamageShieldOverTime
    {
        get;
    }

    float DecreaseMovingSpeed
    {
        get;
    }
}

/// <summary>
/// Receives trigger events from a scanner collider. U_TeslaObjectBarrelFire and U_TeslaObjectSoplo
/// implement it and act only in the Enter callback.
/// </summary>
public interface I_Sensor
{
    void OnScannerTriggerEnter(Collider colli);

    void OnScannerTriggerExit(Collider colli);

    void OnScannerTriggerStay(Collider colli);
}

public interface I_Explosive
{
    void Detonate();
}

public enum WeaponType { Light, Heavy, Tesla }

public enum DamageType { Energy, Physical }

public enum Portrait { Player, Verg, Info}
