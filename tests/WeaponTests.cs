/*
 * Tests of player and enemy weapons, the projectiles they spawn and the two shield types. Fire
 * calls a weapon, runs one frame and returns only the projectiles tagged in that frame, so tests
 * see each volley alone. Gunship builds a static, non-aggressive enemy armed from Resources and
 * aimed at the player for the enemy-fire tests. Hits are sent straight to OnTriggerEnter with a
 * chosen collider instead of relying on physics.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Weapons, projectiles and shields.</summary>
public class WeaponTests : GameTest
{
    static A_ProjectileBase[] Shots() { return Tagged<A_ProjectileBase>("Projectile"); }

    static A_ProjectileBase[] Fire(A_WeaponBase weapon)
    {
        var before = Shots();
        weapon.Fire();
        Host.Frame();
        // Projectiles that already existed are removed, leaving only this call's shots.
        return Shots().Except(before).ToArray();
    }

    static U_HistrioEnemy Gunship(string weapon)
    {
        var enemy = Enemy(new Vector3(0, 0, 3), EnemyBehaviourModel.Static, e =>
        {
            // The enemy's light slot takes whatever prefab Resources returns for the given name.
            e.lightWeaponSlot = (GameObject)Resources.Load(weapon);
            e.isAggressive = false;
        });
        enemy.target = Player.transform;
        Host.Frame();
        return enemy;
    }

    [Fact]
    public void FiringSpendsAmmoAndTheLastRoundReloadsUnlessLocked()
    {
        var gun = StartLevel(1).lightWeapon;
        // One shot spends one of 30 rounds, and an immediate second call fires nothing because of
        // the attack cooldown.
        Assert.Single(Fire(gun));
        Assert.Equal(29, gun.CurAmmo);
        Assert.Empty(Fire(gun));
        Frames(5);
        // Firing the last round starts a reload that refills to 30 with the timer at reloadCD, and
        // no shot leaves during it.
        gun.CurAmmo = 1;
        Assert.Single(Fire(gun));
        Assert.Equal(30, gun.CurAmmo);
        Assert.Equal(gun.reloadCD, gun.reloadTimer, 1);
        Assert.Empty(Fire(gun));

        // While the user's lockWP is set the reload timer stays fixed; once cleared, 110 frames
        // are enough to finish it.
        gun.masterUser.lockWP = true;
        float timer = gun.reloadTimer;
        Frames(10);
        Assert.Equal(timer, gun.reloadTimer);
        gun.masterUser.lockWP = false;
        Frames(110);
        Assert.Equal(0, gun.reloadTimer);
        Assert.Single(Fire(gun));
    }

    [Fact]
    public void AmmoRegeneratesOnlyWhileNotCoolingDown()
    {
        var gun = StartLevel(1).lightWeapon;
        gun.CurAmmo = 10;
        // 70 frames, about 1.4 s, give one ammo regeneration step.
        Frames(70);
        Assert.Equal(10 + gun.RegAmmo, gun.CurAmmo);
        // A long attack cooldown after firing keeps ammo from regenerating for the next 30 frames.
        gun.attackCD = 100;
        Fire(gun);
        float left = gun.CurAmmo;
        Frames(30);
        Assert.Equal(left, gun.CurAmmo);
    }

    [Fact]
    public void MinigunSpreadsAndLaserPowerFollowsAmmo()
    {
        // The heavy weapon is removed so its shots cannot mix with the minigun's.
        var ship = StartLevel(1, p => p.heavyWeapon = "");
        for (int i = 0; i < 10; i++)
        {
            Frames(6);
            float yaw = Fire(ship.lightWeapon)[0].transform.eulerAngles.y;
            // Each minigun shot's yaw lies within 15 degrees of 90, with a small margin.
            Assert.InRange(yaw, 74.9f, 105.1f);
        }

        var laser = StartLevel(1, p => p.lightWeapon = "wpl_lsr_standart").lightWeapon;
        // The laser hits for 4 at full ammo and 2 at 5 rounds.
        Assert.Equal(4, laser.AttackPower, 3);
        laser.CurAmmo = 5;
        Assert.Equal(2, laser.AttackPower, 3);
    }

    [Fact]
    public void PlasmaFiresAFanOfThreeAndRocketsOne()
    {
        var ship = StartLevel(1, p => { p.heavyWeapon = "wph_plm_standart"; p.lightWeapon = "wph_rck_standart"; });
        // Yaws are rounded to whole degrees so the three plasma shots compare as 80, 90 and 100.
        var yaws = Fire(ship.heavyWeapon).Select(s => Mathf.FloorToInt(s.transform.eulerAngles.y + 0.5f)).OrderBy(y => y);
        Assert.Equal(new[] { 80, 90, 100 }, yaws);
        Assert.IsType<U_ProjectileRocket>(Assert.Single(Fire(ship.lightWeapon)));
    }

    [Fact]
    public void AutoRocketsTakeOneNearEnemyEachOrFlyAsADummy()
    {
        var ship = StartLevel(1);
        var launcher = ship.heavyWeapon;
        // With no enemy in reach the launcher fires one dummy rocket.
        var dummy = (U_ProjectileAutoRocket)Assert.Single(Fire(launcher));
        Assert.True(dummy.isDummy);

        Frames(60);
        // Two enemies are placed near the ship and one 30 units away; only the near two get a
        // rocket each.
        var near = new[] { 2f, 4f }.Select(z => Enemy(ship.transform.position + new Vector3(3, 0, z), EnemyBehaviourModel.Static)).ToArray();
        Enemy(ship.transform.position + new Vector3(30, 0, 0), EnemyBehaviourModel.Static);
        Host.Frame();
        var rockets = Fire(launcher).Cast<U_ProjectileAutoRocket>().ToArray();
        Assert.Equal(2, rockets.Length);
        Assert.Equal(near.Select(e => e.transform).OrderBy(t => t.position.z), rockets.Select(r => r.target).OrderBy(t => t.position.z));
        // Each rocket's corSpeed is one more than the launcher's projectile speed.
        Assert.All(rockets, r => Assert.Equal(1 + launcher.projectileSpeed, r.corSpeed));

        // A dummy that hits an enemy still explodes: its sphere collider grows and it survives ten
        // more frames.
        dummy.gameObject.SendMessage("OnTriggerEnter", near[0].collider);
        float radius = dummy.GetComponent<SphereCollider>().radius;
        Frames(10);
        Assert.True(dummy && dummy.GetComponent<SphereCollider>().radius > radius);
    }

    [Fact]
    public void TeslaFiresABurstOfFifty()
    {
        var ship = StartLevel(1);
        Host.Frame();
        ship.tesla.Fire();
        Frames(40);
        // One tesla fire spawns 50 projectiles over 40 frames.
        Assert.Equal(50, Tagged<U_ProjectileTesla>("Projectile").Length);
    }

    [Fact]
    public void AiWeaponsAimAtTheirTarget()
    {
        StartLevel(1);
        var enemy = Gunship("wph_rck_standart");
        var shot = Assert.Single(Fire(enemy.lightWeapon));
        Vector3 aim = (Player.transform.position - enemy.lightWeapon.weaponPosition).normalized;
        // A dot product above 0.99 means the shot points within about 8 degrees of the player, and
        // enemy shots are not friendly.
        Assert.True(Vector3.Dot(aim, shot.transform.forward) > 0.99f);
        Assert.False(shot.isFriendly);
    }

    [Fact]
    public void ShotsSplitDamageShieldFirstAndDieOnTheOtherSide()
    {
        var ship = StartLevel(1);
        var enemy = Enemy(new Vector3(5, 0, 0), EnemyBehaviourModel.Static);
        Host.Frame();
        var shot = Fire(ship.lightWeapon)[0];
        Assert.True(shot.isFriendly);
        // Shot speed is the level's main speed plus 20, so shots keep pace with the scroll.
        Assert.Equal(S_LevelManager.I.mainSpeed + 20, shot.rigidbody.velocity.magnitude, 2);
        // A friendly shot passes the player's own collider and only the enemy's takes damage,
        // leaving its shield at 1.25 and health at 5.
        shot.gameObject.SendMessage("OnTriggerEnter", ship.collider);
        shot.gameObject.SendMessage("OnTriggerEnter", enemy.collider);
        Assert.Equal(1.25f, enemy.CurShield, 3);
        Assert.Equal(5, enemy.CurHealth, 3);
        Host.Frame();
        Assert.False(shot);

        // With only 0.5 shield left, the shot empties the shield and takes 0.25 from health.
        enemy.CurShield = 0.5f;
        Frames(5);
        Fire(ship.lightWeapon)[0].gameObject.SendMessage("OnTriggerEnter", enemy.collider);
        Assert.Equal(0, enemy.CurShield);
        Assert.Equal(4.75f, enemy.CurHealth, 3);
    }

    [Fact]
    public void EnergyShotsHitTheShieldForAQuarter()
    {
        var ship = StartLevel(1, p => p.lightWeapon = "wpl_lsr_standart");
        var enemy = Enemy(new Vector3(5, 0, 0), EnemyBehaviourModel.Static);
        Host.Frame();
        // At full ammo the laser hits for 4: a quarter to the shield, which holds, so health is untouched.
        Fire(ship.lightWeapon)[0].gameObject.SendMessage("OnTriggerEnter", enemy.collider);
        Assert.Equal(1, enemy.CurShield, 3);
        Assert.Equal(5, enemy.CurHealth, 3);
    }

    [Fact]
    public void RocketsExplodeAndGrowWhileObstaclesArePushed()
    {
        var ship = StartLevel(1, p => p.heavyWeapon = "wph_rck_standart");
        var enemy = Enemy(new Vector3(5, 0, 0), EnemyBehaviourModel.Static);
        Host.Frame();
        var rocket = Fire(ship.heavyWeapon)[0];
        rocket.gameObject.SendMessage("OnTriggerEnter", enemy.collider);
        // A rocket hit spawns an explosion, stops the rocket, grows its collider, and the rocket
        // is gone within 55 frames.
        Assert.True(GameObject.Find("explosion(Clone)"));
        Assert.Equal(Vector3.zero, rocket.rigidbody.velocity);
        float radius = rocket.GetComponent<SphereCollider>().radius;
        Frames(10);
        Assert.True(rocket.GetComponent<SphereCollider>().radius > radius);
        Frames(45);
        Assert.False(rocket);

        var rock = Build("rock", ship.transform.position + new Vector3(2, 0, 0), go => { go.tag = "Obstacle"; go.AddComponent<Rigidbody>(); go.AddComponent<SphereCollider>(); });
        Frames(60);
        // The 60 frames let the light weapon cool down; a bullet that hits an obstacle pushes it
        // and is destroyed next frame.
        var bullet = Fire(ship.lightWeapon)[0];
        bullet.gameObject.SendMessage("OnTriggerEnter", rock.GetComponent<Collider>());
        Assert.NotEqual(Vector3.zero, rock.GetComponent<Rigidbody>().velocity);
        Host.Frame();
        Assert.False(bullet);
    }

    [Fact]
    public void ShotsLeavingTheActiveAreaStopColliding()
    {
        var ship = StartLevel(1);
        var shot = Fire(ship.lightWeapon)[0];
        // Leaving the active area turns the shot's collider off.
        shot.gameObject.SendMessage("OnTriggerExit", ActiveArea);
        Assert.False(shot.collider.enabled);
    }

    [Fact]
    public void ReflectionShieldTurnsEnemyShotsBack()
    {
        var ship = StartLevel(1, p => p.shield = "shd_reflection");
        var shot = Fire(Gunship("wph_rck_standart").lightWeapon)[0];
        Vector3 velocity = shot.rigidbody.velocity;
        // Holding D raises the reflection shield.
        Host.Key(KeyCode.D, true);
        Host.Frame();
        Assert.True(ship.shield.collider.enabled);
        ship.shield.gameObject.SendMessage("OnTriggerEnter", shot.collider);
        Assert.True(shot.isFriendly);
        // A reflected shot becomes friendly and its velocity turns against its old direction; the
        // shield's collider is off again after 105 frames.
        Assert.True(Vector3.Dot(velocity, shot.rigidbody.velocity) < 0);
        Frames(105);
        Assert.False(ship.shield.collider.enabled);
    }

    [Fact]
    public void RocketShieldSlowsEnemyShots()
    {
        var ship = StartLevel(1);
        var shot = Fire(Gunship("wph_rck_standart").lightWeapon)[0];
        float speed = shot.rigidbody.velocity.magnitude;
        Host.Key(KeyCode.D, true);
        Host.Frame();
        Assert.True(ship.shield.collider.enabled);
        // The rocket shield raises its particle emission to 3000 while up, slows a hit shot by 5,
        // and switches off within 155 frames.
        Assert.Equal(3000, ship.shield.GetComponent<ParticleSystem>().emissionRate);
        ship.shield.gameObject.SendMessage("OnTriggerEnter", shot.collider);
        Assert.Equal(speed - 5, shot.rigidbody.velocity.magnitude, 3);
        Frames(155);
        Assert.False(ship.shield.collider.enabled);
    }
}
