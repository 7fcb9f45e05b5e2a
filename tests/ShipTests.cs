/*
 * Tests of the player ship's stat rules: clamping, trading health for mods, once-a-second
 * regeneration and timed positive and negative effects. Each test starts level 1 or 2 and sets
 * stats directly on the ship, then runs frames at 0.02 s so that 50 frames make one second. The
 * frame counts are chosen a few frames past each one-second tick.
 */
using UnityEngine;
using Xunit;

/// <summary>A ship's health, shield and mods, regen and effects (A_HistrioBase).</summary>
public class ShipTests : GameTest
{
    [Fact]
    public void StatsClampAndHealthBarTradesMods()
    {
        var ship = StartLevel(1);
        ship.CurHealth = 100;
        ship.CurShield = -4;
        // Health above the maximum clamps to the maximum and a negative shield to zero.
        Assert.Equal(ship.MaxHealth, ship.CurHealth);
        Assert.Equal(0, ship.CurShield);

        // Emptying health costs one of the three mods and refills health.
        ship.CurHealth = 0;
        Assert.Equal(2, ship.CurMod);
        Assert.Equal(ship.MaxHealth, ship.CurHealth);

        // A repairable ship at full health trades the bar back for a mod, leaving 1 health.
        ship.modRepairable = true;
        ship.CurHealth = ship.MaxHealth;
        Assert.Equal(3, ship.CurMod);
        Assert.Equal(1, ship.CurHealth);
    }

    [Fact]
    public void RegenRunsEverySecond()
    {
        var ship = StartLevel(1);
        ship.CurHealth = 2;
        ship.CurShield = 0;
        // 52 frames is just past one second, so exactly one regeneration tick has applied.
        Frames(52);
        Assert.Equal(2 + ship.RegHealth, ship.CurHealth, 3);
        Assert.Equal(ship.RegShield, ship.CurShield, 3);
    }

    [Fact]
    public void EffectsApplyReplaceCountDownAndUndo()
    {
        var ship = StartLevel(1);
        var nitro = (U_ModuleActive)ship.module2;
        float speed = ship.MovingSpeed;
        // Receiving the same nitro effect twice replaces it, so one effect and one speed bonus
        // remain.
        ship.RecieveEffect(nitro.Clone() as I_PositiveEffect, null);
        ship.RecieveEffect(nitro.Clone() as I_PositiveEffect, null);
        Assert.Single(ship.positiveEffects);
        Assert.Equal(speed + nitro.increaseMovingSpeed, ship.MovingSpeed);

        // 53 frames pass one tick, taking one second off the duration.
        Frames(53);
        Assert.Equal(nitro.positiveDuration - 1, ship.positiveEffects[0].PositiveEffectDuration);
        // After the whole duration the effect is gone and the moving speed is back where it
        // started.
        Frames(50 * (int)nitro.positiveDuration);
        Assert.Empty(ship.positiveEffects);
        Assert.Equal(speed, ship.MovingSpeed);
    }

    [Fact]
    public void ExpiringEffectLeavesTheOthersTicking()
    {
        var ship = StartLevel(1);
        var nitro = (U_ModuleActive)ship.module2;
        nitro.positiveDuration = 1;
        nitro.negativeDuration = 3;
        nitro.damageShieldOverTime = 0;
        nitro.damageHealthOverTime = 1;
        // Health regeneration is zeroed so the damage ticks can be counted exactly.
        ship.RegHealth = 0;
        ship.RecieveEffect(nitro.Clone() as I_PositiveEffect, nitro.Clone() as I_NegativeEffect);
        Frames(103);
        // Second tick: the positive effect expires, and the negative one still hurts and counts down.
        Assert.Empty(ship.positiveEffects);
        Assert.Equal(ship.MaxHealth - 2, ship.CurHealth);
        Assert.Equal(1, ship.negativeEffects[0].NegativeEffectDuration);
        Frames(100);
        // The negative effect runs out two ticks later.
        Assert.Empty(ship.negativeEffects);
    }

    [Fact]
    public void NoModsLeftRestartsTheLevel()
    {
        var ship = StartLevel(2);
        // Setting the mods to zero destroys the ship next frame and reloads level 2 with a player
        // holding three mods.
        ship.CurMod = 0;
        Host.Frame();
        Assert.False(ship);
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(3, Player.MaxMod);
    }
}
