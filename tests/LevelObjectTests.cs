/*
 * Checks level triggers, the directors of levels 1 to 3, tesla objects, a pickup and the meteor by
 * building each object in a started level and driving it through its messages. Triggers fire when
 * OnTriggerEnter is sent with the active area's collider, or with the ship's collider where the
 * player must touch them. Tesla objects are driven by Activate, OnTriggerEnter and
 * OnScannerTriggerEnter. Frame counts at 0.02 s set each timing, so 52 frames is 1.04 s.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Level triggers, directors, tesla objects and the meteor.</summary>
public class LevelObjectTests : GameTest
{
    /// <summary>
    /// Builds an object named after T at 10 on x and runs setup before the object wakes, so its
    /// fields are already set by then.
    /// </summary>
    static GameObject Trigger<T>(System.Action<T> setup = null) where T : MonoBehaviour
    {
        return Build(typeof(T).Name, new Vector3(10, 0, 0), go =>
        {
            var trigger = go.AddComponent<T>();
            setup?.Invoke(trigger);
        });
    }

    /// <summary>
    /// Fires a trigger by sending OnTriggerEnter with the active area's collider.
    /// </summary>
    static void Enter(GameObject trigger) { trigger.SendMessage("OnTriggerEnter", ActiveArea); }

    [Fact]
    public void DialogueShowsItsLineForItsDurationUnlessReplaced()
    {
        StartLevel(1);
        var dialogue = Trigger<U_0TriggerDialogue>(d => { d.portrait = Portrait.Verg; d.text = "Hello"; Child(d.gameObject, "text", Vector3.zero).AddComponent<Renderer>(); });
        Enter(dialogue);
        Assert.Equal(S_GUI.I.vergPortrait, S_GUI.I.curPortrait);
        Assert.Equal("Hello", S_GUI.I.curText);
        // Entering shows the line at once and hides the trigger's own text renderer.
        Assert.False(dialogue.transform.FindChild("text").renderer.enabled);
        // 52 frames, 1.04 s, clear the portrait and text and remove the trigger.
        Frames(52);
        Assert.Null(S_GUI.I.curText);
        Assert.Null(S_GUI.I.curPortrait);
        Assert.False(dialogue);

        var first = Trigger<U_0TriggerDialogue>(d => { d.text = "First"; Child(d.gameObject, "text", Vector3.zero).AddComponent<Renderer>(); });
        Enter(first);
        // This trigger's text is replaced before its time is up, so when it ends it leaves the
        // newer text in place.
        S_GUI.I.curText = "Second";
        Frames(52);
        Assert.Equal("Second", S_GUI.I.curText);
    }

    [Fact]
    public void LockerSetsTheLocksAndRefillsReloadTimers()
    {
        var ship = StartLevel(1);
        var locker = Trigger<U_0TriggerLocker>(l => l.weaponsLocked = l.shieldLocked = true);
        Enter(locker);
        // Only the weapon and shield locks are set, and the light weapon, tesla and shield reload
        // timers are refilled to reloadCD.
        Assert.True(ship.lockWP && ship.lockSH);
        Assert.False(ship.lockTS || ship.lockMD);
        Assert.Equal(ship.lightWeapon.reloadCD, ship.lightWeapon.reloadTimer);
        Assert.Equal(ship.tesla.reloadCD, ship.tesla.reloadTimer);
        Assert.Equal(ship.shield.reloadCD, ship.shield.reloadTimer);
        // After 10 frames the locker is gone; the locked light weapon's timer stays full while the
        // unlocked tesla's runs down.
        Frames(10);
        Assert.False(locker);
        Assert.Equal(ship.lightWeapon.reloadCD, ship.lightWeapon.reloadTimer);
        Assert.True(ship.tesla.reloadTimer < ship.tesla.reloadCD);
    }

    [Fact]
    public void EndLevelCheckpointRaisesProgressOnceAndReturnsToTheMenu()
    {
        // Both runs share one data folder, so the profile saved by the first persists. A second
        // pass through the level 1 checkpoint leaves levelProgress at 1 rather than 2.
        for (int run = 0; run < 2; run++)
        {
            var ship = StartLevel(1);
            var checkpoint = Trigger<U_CheckPointEndLevel>(c => c.thisLevelIs = 1);
            checkpoint.SendMessage("OnTriggerEnter", ship.collider);
            Host.Frame();
            Assert.Equal(0, Application.loadedLevel);
            Assert.Equal(1, C_PlayerProfile.Load().levelProgress);
        }
    }

    [Fact]
    public void LevelOneDebrisAndDarknessTriggersDriveItsDirector()
    {
        StartLevel(1);
        var director = S_1Director.I;
        var sprite = GameObject.Find("background_mist").GetComponent<tk2dSprite>();
        var light = GameObject.Find("light_directional").GetComponent<Light>();
        Frames(5);
        Assert.Equal(0, sprite.color.a);
        Enter(Trigger<U_1TriggerDebris>());
        Enter(Trigger<U_1TriggerDarkness>());
        Assert.True(director.insideDebris && director.inDarkness);
        // After 50 frames, 1 s, inside debris and darkness, the mist alpha is above 0.1, the light
        // below 0.7 and the sun shafts above 0.1.
        Frames(50);
        Assert.True(sprite.color.a > 0.1f);
        Assert.True(light.intensity < 0.7f);
        Assert.True(Camera.main.GetComponent<SunShafts>().sunShaftIntensity > 0.1f);

        // A second debris trigger makes the mist fade again over the next second.
        Enter(Trigger<U_1TriggerDebris>());
        float alpha = sprite.color.a;
        Frames(50);
        Assert.True(sprite.color.a < alpha);
    }

    [Fact]
    public void LevelTwoDarknessTriggerDimsTheLight()
    {
        StartLevel(2);
        var light = GameObject.Find("light_directional").GetComponent<Light>();
        Enter(Trigger<U_2TriggerDarkness>());
        Assert.True(S_2Director.I.inDarkness);
        Frames(100);
        // 100 frames, 2 s, bring the light into the range 0.15 to 0.4.
        Assert.InRange(light.intensity, 0.15f, 0.4f);
    }

    [Fact]
    public void LevelThreeDirectorIsFoundAndEasesToDarkness()
    {
        StartLevel(3);
        var director = S_3Director.I;
        // Level 3's director instance is the component on the _manager object, and setting
        // inDarkness directly, without a trigger, starts the easing.
        Assert.Same(GameObject.Find("_manager").GetComponent<S_3Director>(), director);
        director.inDarkness = true;
        var shafts = Camera.main.GetComponent<SunShafts>();
        Frames(100);
        Assert.InRange(GameObject.Find("light_directional").GetComponent<Light>().intensity, 0.15f, 0.4f);
        Assert.True(shafts.maxRadius > 0.75f && shafts.sunShaftIntensity > 0.35f);
    }

    /// <summary>
    /// Builds a door for U_TeslaObjectAngarDoor: half 1 carries the collider and the TeslaObject
    /// tag, half 2 neither, and d1 and d2 sit 3 units either side on z.
    /// </summary>
    static GameObject Door()
    {
        return Build("door", new Vector3(5, 0, 0), go =>
        {
            go.tag = "TeslaObject";
            go.AddComponent<U_TeslaObjectAngarDoor>();
            var half = Child(go, "1", Vector3.zero);
            half.tag = "TeslaObject";
                half.AddComponent<BoxCollider>();
            Child(go, "2", Vector3.zero);
            Child(go, "d1", new Vector3(0, 0, 3));
            Child(go, "d2", new Vector3(0, 0, -3));
        });
    }

    [Fact]
    public void TeslaBoltsOpenDoorsAndStunEnemies()
    {
        var ship = StartLevel(1);
        var door = Door();
        var enemy = Enemy(new Vector3(8, 0, 0), EnemyBehaviourModel.Duelant, e => e.gameObject.AddComponent<tk2dSpriteAnimator>());
        enemy.myNavAgent.enabled = true;
        enemy.target = ship.transform;
        Host.Frame();
        // One tesla Fire must give at least two bolts, since bolts[0] is sent into the door half
        // and bolts[1] into the enemy.
        ship.tesla.Fire();
        Frames(2);
        var bolts = Tagged<U_ProjectileTesla>("Projectile");
        var half = door.transform.FindChild("1");
        bolts[0].gameObject.SendMessage("OnTriggerEnter", half.GetComponent<Collider>());
        bolts[1].gameObject.SendMessage("OnTriggerEnter", enemy.collider);
        // After 30 frames, 0.6 s, the bolt that hit the door is gone while the one on the enemy
        // remains. The halves have parted past 0.5 on z and the enemy's agent is off; 50 frames
        // later, 1.6 s in all, it is on again.
        Frames(30);
        Assert.False(bolts[0]);
        Assert.True(bolts[1]);
        Assert.True(half.position.z > 0.5f && door.transform.FindChild("2").position.z < -0.5f);
        Assert.False(enemy.myNavAgent.enabled);
        Frames(50);
        Assert.True(enemy.myNavAgent.enabled);
    }

    /// <summary>
    /// Builds a fire barrel 3 units from the player on x. Its U_TeslaObjectBarrelFire is added
    /// after Build returns, when the object has already woken.
    /// </summary>
    static U_TeslaObjectBarrelFire Barrel()
    {
        return Build("barrel", Player.transform.position + new Vector3(3, 0, 0), go =>
        {
            go.tag = "TeslaObject";
            go.AddComponent<Rigidbody>();
            go.AddComponent<BoxCollider>();
            Child(go, "scanner", Vector3.zero).AddComponent<BoxCollider>();
            Child(go, "firebreath", Vector3.zero).AddComponent<ParticleSystem>();
        }).AddComponent<U_TeslaObjectBarrelFire>();
    }

    [Fact]
    public void FireBarrelAttachesBurnsIsThrownAndExplodes()
    {
        var ship = StartLevel(1);
        var barrel = Barrel();
        barrel.Activate();
        Assert.True(barrel.Attached && ship.disarmed);
        var enemy = Enemy(new Vector3(8, 0, 0), EnemyBehaviourModel.Static);
        barrel.gameObject.SendMessage("OnScannerTriggerEnter", enemy.collider);
        // Within 80 frames, 1.6 s, the barrel has burned the enemy its scanner reported. It sits
        // within 1 unit of a point 1.5 along the ship's right, tilted to about 300 degrees on z
        // and emitting fire.
        Frames(80);
        Assert.False(enemy);
        Assert.True(Vector3.Distance(barrel.transform.position, ship.transform.position + ship.transform.right * 1.5f) < 1);
        Assert.InRange(barrel.transform.eulerAngles.z, 295, 305);
        Assert.True(barrel.transform.FindChild("firebreath").GetComponent<ParticleSystem>().emissionRate > 0);

        // Pressing E for one frame throws the barrel: it is detached, the ship rearmed and the
        // barrel moving faster than 10 on x. By 430 more frames, 8.6 s, it is gone and an
        // explosive clone exists.
        Host.Key(KeyCode.E, true);
        Host.Frame();
        Host.Key(KeyCode.E, false);
        Assert.False(barrel.Attached || ship.disarmed);
        Assert.True(barrel.rigidbody.velocity.x > 10);
        Frames(430);
        Assert.False(barrel);
        Assert.True(GameObject.Find("explosive(Clone)"));

        var shotAt = Barrel();
        shotAt.Activate();
        Frames(5);
        ship.lightWeapon.Fire();
        Host.Frame();
        // A minigun round's collider entering the attached barrel destroys it after a frame and
        // rearms the ship.
        shotAt.gameObject.SendMessage("OnTriggerEnter", Tagged<U_ProjectileMinigun>("Projectile")[0].collider);
        Host.Frame();
        Assert.False(shotAt);
        Assert.False(ship.disarmed);

        var blown = Barrel();
        blown.Activate();
        var blast = (GameObject)Object.Instantiate(Resources.Load("explosive"), blown.transform.position, Quaternion.identity);
        blast.GetComponent<U_Explosive>().Activate();
        // An active explosive touching the attached barrel destroys it; holding Q afterwards adds
        // minigun rounds, so the ship can fire again.
        blast.SendMessage("OnTriggerEnter", blown.collider);
        Host.Frame();
        Assert.False(blown);
        int shots = Tagged<U_ProjectileMinigun>("Projectile").Length;
        Host.Key(KeyCode.Q, true);
        Frames(10);
        Assert.True(Tagged<U_ProjectileMinigun>("Projectile").Length > shots);
    }

    [Fact]
    public void ItemPickupAddsToStockOnceAndShowsItsMessage()
    {
        StartLevel(1, p => p.stock.Remove("wph_plm_standart"));
        var item = Build("item", new Vector3(5, 0, 0), go =>
        {
            go.AddComponent<tk2dSprite>();
            go.AddComponent<tk2dSpriteAnimator>();
            go.AddComponent<U_TeslaObjectItem>().itemName = "wph_plm_standart";
        }).GetComponent<U_TeslaObjectItem>();
        item.Activate();
        // Activating twice still leaves exactly one plasma gun entry in the saved stock, since
        // Assert.Single with a value counts the matching items.
        item.Activate();
        Assert.Single(C_PlayerProfile.Load().stock, "wph_plm_standart");
        Assert.Equal("icon_wph_plm_standart", S_GUI.I.curPortrait.name);
        Assert.Contains("Plasma gun", S_GUI.I.curText);
        Assert.True(item.GetComponent<tk2dSpriteAnimator>().Playing);
        // 102 frames, 2.04 s, clear the message and remove the item.
        Frames(102);
        Assert.Null(S_GUI.I.curText);
        Assert.False(item);
    }

    [Fact]
    public void NozzleBurnsEnemiesAndThePlayerAndPushesItself()
    {
        var ship = StartLevel(1);
        var nozzle = Build("nozzle", new Vector3(50, 0, 0), go =>
        {
            go.tag = "TeslaObject";
            go.AddComponent<Rigidbody>();
            foreach (var part in new[] { "scanner1", "scanner2" }) Child(go, part, Vector3.zero).AddComponent<BoxCollider>();
            foreach (var part in new[] { "firebreath1", "firebreath2" }) Child(go, part, Vector3.zero).AddComponent<ParticleSystem>();
            go.AddComponent<U_TeslaObjectSoplo>();
        }).GetComponent<U_TeslaObjectSoplo>();
        var scanner = nozzle.transform.FindChild("scanner1").GetComponent<BoxCollider>();
        // The ship's CurMod reads 3 after a scanner touch made before Activate.
        nozzle.gameObject.SendMessage("OnScannerTriggerEnter", ship.collider);
        Assert.Equal(3, ship.CurMod);
        nozzle.Activate();
        Assert.True(scanner.enabled);
        var enemy = Enemy(new Vector3(8, 0, 0), EnemyBehaviourModel.Static);
        nozzle.gameObject.SendMessage("OnScannerTriggerEnter", enemy.collider);
        // After 10 frames the enemy is burned away and the nozzle is moving toward lower x,
        // pushing itself.
        Frames(10);
        Assert.False(enemy);
        Assert.True(nozzle.rigidbody.velocity.x < 0);
        // After 500 more frames, 10 s, the scanner is off. A scanner message sent straight to the
        // nozzle still destroys the ship, and loadedLevel reads 1 after the frame.
        Frames(500);
        Assert.False(scanner.enabled);
        nozzle.gameObject.SendMessage("OnScannerTriggerEnter", ship.collider);
        Host.Frame();
        Assert.False(ship);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void MeteorStaysHiddenThenGrowsBrightensAndTurns()
    {
        StartLevel(1);
        var meteor = Build("meteor", new Vector3(0, -5, 0), go =>
        {
            go.AddComponent<tk2dSprite>();
            go.AddComponent<tk2dSpriteAnimator>();
            go.AddComponent<U_Level1Chelyabinsk>();
        });
        var sprite = meteor.GetComponent<tk2dSprite>();
        // For 495 frames, 9.9 s, the meteor keeps an x scale of 0 and its animator stays still.
        // 100 frames later it plays, its x scale is below −0.5, its red channel is above 0.45, it
        // has turned past 5 degrees on z and its local z is below −0.5.
        Frames(495);
        Assert.Equal(Vector3.zero.x, sprite.scale.x);
        Assert.False(meteor.GetComponent<tk2dSpriteAnimator>().Playing);
        Frames(100);
        Assert.True(meteor.GetComponent<tk2dSpriteAnimator>().Playing);
        Assert.True(sprite.scale.x < -0.5f);
        Assert.True(sprite.color.r > 0.45f);
        Assert.True(meteor.transform.localEulerAngles.z > 5);
        Assert.True(meteor.transform.localPosition.z < -0.5f);
    }
}
