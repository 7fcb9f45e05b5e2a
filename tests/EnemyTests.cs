/*
 * Runs enemy ships, drones, modules and the explosive through a started level. Ships come from
 * Enemy or Hunting, Frames advances the game at 0.02 s a frame, and the asserts read positions,
 * health, timers and spawned clones. Times follow from frame counts, so 45 frames is 0.9 s. A
 * destroyed object tests false through Unity's bool conversion, which is how deaths and removals
 * are checked. Keys are held through Host.Key for as many frames as a press must last.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Modules, enemies, allies and drones, and the explosive.</summary>
public class EnemyTests : GameTest
{
    /// <summary>
    /// Builds an enemy at an offset from the player with isAggressive cleared. It then switches on
    /// the agent that Enemy leaves off and aims it at the player, so steering starts without the
    /// scanner engagement the first test goes through.
    /// </summary>
    static U_HistrioEnemy Hunting(Vector3 offset, EnemyBehaviourModel model)
    {
        var enemy = Enemy(Player.transform.position + offset, model, e => e.isAggressive = false);
        enemy.myNavAgent.enabled = true;
        enemy.target = Player.transform;
        return enemy;
    }

    [Fact]
    public void ScannerEngagesAndTheShipFliesInThenTargetsThePlayer()
    {
        StartLevel(1);
        GameObject scanner = null;
        var enemy = Enemy(new Vector3(10, 0, 0), EnemyBehaviourModel.Duelant, e =>
        {
            e.engageDelay = 0.5f;
            scanner = Child(e.gameObject, "scanner", Vector3.zero);
            scanner.AddComponent<BoxCollider>();
            scanner.AddComponent<U_ScannerRelay>();
        });
        enemy.MovingSpeed = 200;
        Host.Frame();
        // Sending OnTriggerEnter with the active area's collider to the scanner child is what sets
        // the engagement going.
        scanner.SendMessage("OnTriggerEnter", ActiveArea);
        Frames(20);
        // 20 frames is 0.4 s, still under the 0.5 s engageDelay, and the input marker is still a
        // child of the ship.
        Assert.NotNull(enemy.transform.FindChild("input"));
        Frames(20);
        // By 40 frames, 0.8 s, the delay is past: the agent runs toward the player at the
        // MovingSpeed of 200 set above.
        Assert.True(enemy.myNavAgent.enabled);
        Assert.Equal(Player.transform, enemy.target);
        Assert.Equal(200, enemy.myNavAgent.speed);
    }

    [Fact]
    public void BehaviourModelsSteerAsWritten()
    {
        StartLevel(1);
        S_LevelManager.I.mainSpeed = 0;
        var trash = Hunting(new Vector3(6, 0, 4), EnemyBehaviourModel.PassiveTrash);
        var still = Hunting(new Vector3(6, 0, 0), EnemyBehaviourModel.Static);
        var duelant = Hunting(new Vector3(4, 0, 3), EnemyBehaviourModel.Duelant);
        var kamikaze = Hunting(new Vector3(6, 0, -3), EnemyBehaviourModel.Kamikadze);
        Frames(2);
        // Positions are read after 2 frames in the order still, duelant, kamikaze, trash, which is
        // not the order the ships were made, so start[3] belongs to the trash ship.
        var start = new[] { still, duelant, kamikaze, trash }.Select(e => e.transform.position).ToArray();
        Frames(10);
        Assert.True(still.transform.position.x < start[0].x);
        Assert.True(duelant.transform.position.x > start[1].x);
        Assert.True(Vector3.Distance(kamikaze.transform.position, Player.transform.position) < Vector3.Distance(start[2], Player.transform.position));
        Assert.True(trash.transform.position.x < start[3].x);
        Assert.False(trash.isRotating || still.isRotating);
        Assert.Equal(ObstacleAvoidanceType.NoObstacleAvoidance, trash.myNavAgent.obstacleAvoidanceType);

        // The first "output" marker in the scene is the trash ship's, made first.
        trash.transform.position = GameObject.Find("output").transform.position;
        // Once its agent stops at its own output marker, the trash ship switches the agent off
        // within 2 frames.
        trash.myNavAgent.Stop();
        Frames(2);
        Assert.False(trash.myNavAgent.enabled);
    }

    [Fact]
    public void KamikazeNearThePlayerHitsAndDiesLeavingItsWreck()
    {
        var ship = StartLevel(1);
        // At 1.5 units from the player the kamikaze strikes within one frame. It is gone, the
        // player's CurHealth reads 4, and every part under the wreck clone's parts child has a
        // velocity.
        var kamikaze = Hunting(new Vector3(1.5f, 0, 0), EnemyBehaviourModel.Kamikadze);
        Host.Frame();
        Assert.False(kamikaze);
        Assert.Equal(4, ship.CurHealth);
        var parts = GameObject.Find("wreck(Clone)").transform.FindChild("parts");
        foreach (Transform part in parts) Assert.NotEqual(Vector3.zero, part.rigidbody.velocity);
    }

    [Fact]
    public void EnemyFiresOnlyWhenTheTargetIsLocked()
    {
        var ship = StartLevel(1);
        S_LevelManager.I.mainSpeed = 0;
        var enemy = Enemy(ship.transform.position + new Vector3(5, 0, 0), EnemyBehaviourModel.Static, e => e.lightWeaponSlot = (GameObject)Resources.Load("wph_rck_standart"));
        // A sphere of radius 0.5 halfway along the 5-unit line between ship and enemy keeps the
        // lock off until it is destroyed.
        var blocker = Build("block", ship.transform.position + new Vector3(2.5f, 0, 0), go => { go.layer = 12; go.AddComponent<SphereCollider>(); });
        enemy.target = ship.transform;
        Frames(2);
        Assert.False(enemy.TargetLocked(WeaponType.Light));
        // Destroy takes effect at the end of a frame, as in Unity, so one frame runs before the
        // lock is checked again; a second frame lets the enemy fire its rocket.
        Object.Destroy(blocker);
        Host.Frame();
        Assert.True(enemy.TargetLocked(WeaponType.Light));
        Host.Frame();
        Assert.Contains(Tagged<U_ProjectileRocket>("Projectile"), p => p.masterWeapon.masterUser == enemy);

        // Each remaining check breaks one condition of the lock: a range of 4 under the 5-unit
        // distance, then the ship turned 180 degrees about y, then disarmed while facing the
        // target again.
        enemy.attackRange = 4;
        Assert.False(enemy.TargetLocked(WeaponType.Light));
        enemy.attackRange = 8;
        enemy.transform.eulerAngles = new Vector3(0, 180, 0);
        Assert.False(enemy.TargetLocked(WeaponType.Light));
        enemy.disarmed = true;
        enemy.transform.eulerAngles = Vector3.zero;
        Assert.False(enemy.TargetLocked(WeaponType.Light));
    }

    [Fact]
    public void LeavingTheActiveAreaDestroysTheShipAfterASecond()
    {
        StartLevel(1);
        var enemy = Enemy(new Vector3(5, 0, 0), EnemyBehaviourModel.Static);
        enemy.gameObject.SendMessage("OnTriggerExit", ActiveArea);
        // At 45 frames, 0.9 s, the ship remains; by 55 frames, 1.1 s, it has been destroyed.
        Frames(45);
        Assert.True(enemy);
        Frames(10);
        Assert.False(enemy);
    }

    [Fact]
    public void ExplodingEnemyLeavesAnActiveExplosive()
    {
        StartLevel(1);
        U_Level1Enemy5 enemy = null;
        Build("bomber", new Vector3(5, 0, 0), go =>
        {
            go.tag = "Enemy";
            go.AddComponent<NavMeshAgent>();
            enemy = go.AddComponent<U_Level1Enemy5>();
            enemy.deathPrefab = (GameObject)Resources.Load("wreck");
            Child(go, "output", Vector3.zero);
            Child(go, "output_attractor", Vector3.zero);
        });
        // Setting CurMod to 0 kills the bomber at once: with no frame run, an enabled explosive
        // clone and an explosion clone are already in the scene.
        enemy.CurMod = 0;
        var explosive = GameObject.Find("explosive(Clone)");
        Assert.True(explosive.GetComponent<Collider>().enabled);
        Assert.True(GameObject.Find("explosion(Clone)"));
    }

    [Fact]
    public void EnemyWithAPassiveModuleWakesWithItsBonuses()
    {
        StartLevel(1);
        var enemy = Enemy(new Vector3(5, 0, 0), EnemyBehaviourModel.Duelant, e => e.moduleSlot1 = (GameObject)Resources.Load("mdl_psv_shieldBooster"));
        Assert.IsType<U_ModulePassive>(enemy.module1);
        // MaxShield rises from the 2 set by Enemy to 7 with the booster installed.
        Assert.Equal(7, enemy.MaxShield);
        Assert.Equal(enemy.MovingSpeed, enemy.myNavAgent.speed);
        // Passes only when isRotating is true and the output marker child is gone.
        Assert.False(enemy.isRotating == false || enemy.transform.FindChild("output"));
    }

    [Fact]
    public void FighterDroneFollowsThenChasesAndShootsTheNearestEnemyInsideTheBounds()
    {
        var ship = StartLevel(1, p => p.module1 = "mdl_drn_fighter");
        var drone = Tagged<U_HistrioDrone>("Ally").Single();
        Frames(30);
        Assert.True(Vector3.Distance(drone.transform.position, ship.transform.position) < 2);
        // The drone's speed follows the level: mainSpeed times 1.2 plus baseSpeed, compared to 3
        // decimals.
        Assert.Equal(S_LevelManager.I.mainSpeed * 1.2f + drone.baseSpeed, drone.MovingSpeed, 3);
        Assert.Equal(0.5f, drone.dronP);

        // The outside enemy sits 20 units off on z, beyond the drone's bounds. After 55 frames,
        // 1.1 s, the drone has taken the inside enemy as target, fired minigun rounds and closed
        // within 5 units, while the outside one still stands.
        var outside = Enemy(ship.transform.position + new Vector3(1, 0, 20), EnemyBehaviourModel.Static);
        var inside = Enemy(ship.transform.position + new Vector3(4, 0, 2), EnemyBehaviourModel.Static);
        Frames(55);
        Assert.Equal(inside.transform, drone.target);
        Assert.Contains(Tagged<U_ProjectileMinigun>("Projectile"), p => p.masterWeapon.masterUser == drone);
        Assert.True(Vector3.Distance(drone.transform.position, inside.transform.position) < 5);
        Assert.True(outside);
    }

    [Fact]
    public void NitroGivesItsEffectsAndShowsItsTrail()
    {
        var ship = StartLevel(1);
        var nitro = (U_ModuleActive)ship.module2;
        float speed = ship.MovingSpeed;
        // Holding S across a single frame uses the nitro once: speed goes up by 3, the trail turns
        // on and reloadTimer is back at reloadCD.
        Host.Key(KeyCode.S, true);
        Host.Frame();
        Host.Key(KeyCode.S, false);
        Assert.Equal(speed + 3, ship.MovingSpeed);
        Assert.True(nitro.myTrail.enabled);
        Assert.Equal(nitro.reloadCD, nitro.reloadTimer, 1);
        // With lockMD set, after 160 frames, 3.2 s, the trail is off and the reload timer has not
        // run down.
        ship.lockMD = true;
        Frames(160);
        Assert.False(nitro.myTrail.enabled);
        Assert.Equal(nitro.reloadCD, nitro.reloadTimer, 1);
    }

    [Fact]
    public void DeadDroneRespawnsAfterHoldingTheKeyAndItsRegenComesAndGoes()
    {
        var ship = StartLevel(1, p => p.module1 = "mdl_drn_repairer");
        var module = (U_ModuleDrone)ship.module1;
        // Setting the drone's CurMod to 0 kills it; without it the ship regenerates 0.05 health
        // and modRepairable is false.
        module.drone.CurMod = 0;
        Assert.False(module.droneAlive);
        Assert.Equal(0.05f, ship.RegHealth, 4);
        Assert.False(ship.modRepairable);

        // Holding A disarms the ship. 100 frames, 2 s, do not bring the drone back, 155 frames,
        // 3.1 s, do, and regen rises to 0.25; releasing A rearms the ship after one frame.
        Host.Key(KeyCode.A, true);
        Frames(100);
        Assert.True(ship.disarmed);
        Assert.False(module.droneAlive);
        Frames(55);
        Assert.True(module.droneAlive);
        Assert.True(module.drone);
        Assert.Equal(0.25f, ship.RegHealth, 4);
        Host.Key(KeyCode.A, false);
        Host.Frame();
        Assert.False(ship.disarmed);
    }

    [Fact]
    public void UninstallTakesTheBonusesBack()
    {
        var ship = StartLevel(1);
        ship.module1.Uninstall(ship);
        ship.shield.Uninstall(ship);
        ship.lightWeapon.Uninstall(ship);
        Assert.Equal(10 - 2, ship.MaxShield);
        Assert.Equal(1, ship.RegShield);
        // The uninstalled parts test false only once a frame has run.
        Host.Frame();
        Assert.False(ship.module1 || ship.shield || ship.lightWeapon);
    }

    [Fact]
    public void ExplosiveHurtsShipsDetonatesExplosivesAndPushesObstacles()
    {
        var ship = StartLevel(1);
        var explosive = (GameObject)Object.Instantiate(Resources.Load("explosive"), ship.transform.position, Quaternion.identity);
        var blast = explosive.GetComponent<SphereCollider>();
        explosive.GetComponent<U_Explosive>().Activate();
        Assert.True(blast.enabled);
        // After 10 frames, 0.2 s, of growth the blast radius is above zero, and a touch on the
        // ship takes its CurHealth to 3.
        Frames(10);
        Assert.True(blast.radius > 0);
        blast.gameObject.SendMessage("OnTriggerEnter", ship.collider);
        Assert.Equal(3, ship.CurHealth);

        // A rigidbody tagged Obstacle 1 unit from the blast is given a velocity.
        var rock = Build("rock", ship.transform.position + new Vector3(1, 0, 0), go => { go.tag = "Obstacle"; go.AddComponent<Rigidbody>(); go.AddComponent<BoxCollider>(); });
        blast.gameObject.SendMessage("OnTriggerEnter", rock.GetComponent<Collider>());
        Assert.NotEqual(Vector3.zero, rock.GetComponent<Rigidbody>().velocity);

        var bomber = Enemy(new Vector3(30, 0, 0), EnemyBehaviourModel.Static);
        var other = Build("barrel", new Vector3(20, 0, 0), go =>
        {
            go.AddComponent<BoxCollider>();
            go.AddComponent<U_TeslaObjectBarrelFire>();
            Child(go, "scanner", Vector3.zero).AddComponent<BoxCollider>();
            Child(go, "firebreath", Vector3.zero).AddComponent<ParticleSystem>();
        });
        // The blast detonates the fire barrel at 20 on x. After a frame the barrel is gone and two
        // Untagged objects named explosive(Clone) exist, this one and another.
        blast.gameObject.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
        Host.Frame();
        Assert.False(other);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name == "explosive(Clone)"));
        // Within 50 more frames, 1 s, the first explosive has been destroyed.
        Frames(50);
        Assert.False(explosive);
    }
}
