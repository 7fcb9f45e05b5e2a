/*
 * Play-mode tests that load a level through the scene loader, drive it with the test host's
 * simulated frames, keys and axes, and assert on the level manager, camera effects, the player's
 * ship and the HUD draw list. Most tests start from StartLevel, which can edit the profile first,
 * and step time with Frames or Host.Frame; the scroll test's arithmetic relies on a 0.02 s frame
 * step. HUD and menu checks read Host.Drawn, the strings the GUI produced on the last frame,
 * through Shown and Click. The pause tests share the Pause helper, which needs two frames before
 * the menu is up.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A level's start, loadout, scrolling, the player's ship and the HUD.</summary>
public class LevelTests : GameTest
{
    /// <summary>
    /// Fetches one post-processing component from the main camera, so the effect tests can read its
    /// enabled flag.
    /// </summary>
    static T OnCamera<T>() where T : Behaviour { return Camera.main.GetComponent<T>(); }

    [Fact]
    public void LevelStartSetsBoundsFromTheAspectAndHidesTheCursor()
    {
        // Loads the menu before level 3, presumably so the profile exists before the level reads
        // it.
        Application.LoadLevel(0);
        Application.LoadLevel(3);
        // The bounds scale with a 1280x720 aspect, about 1.778, so the left edge sits at about
        // 1.778 * -10.3 / 2.069 = -8.85, the right edge mirrors it, and the active area is about
        // 19.0 wide.
        float aspect = 1280f / 720f;
        Assert.Equal(aspect * -10.3f / 2.069111f, S_LevelManager.I.leftConstraint.position.x, 4);
        Assert.Equal(aspect * 10.3f / 2.069111f, S_LevelManager.I.rightConstraint.position.x, 4);
        Assert.Equal(aspect * 20.7f / 2.069111f, S_LevelManager.I.activeArea.localScale.x, 4);
        // The cursor is only checked after one frame has run.
        Host.Frame();
        Assert.False(Screen.showCursor);
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void LevelWithoutProfileReturnsToTheMenu()
    {
        // Standard error is captured while the level loads and restored before the asserts, so any
        // logged error shows up as the failure message.
        var errors = new System.IO.StringWriter();
        var stderr = System.Console.Error;
        System.Console.SetError(errors);
        Application.LoadLevel(1);
        Host.Frame();
        System.Console.SetError(stderr);
        Assert.Equal(0, Application.loadedLevel);
        Assert.True(errors.ToString() == "", errors.ToString());
    }

    [Fact]
    public void CameraEffectsFollowTheProfileAndBlinkOffOnce()
    {
        StartLevel(1, p => p.enableBloom = false);
        Assert.False(OnCamera<Bloom>().enabled);
        Assert.True(OnCamera<SunShafts>().enabled);
        // At 0.02 s a frame, 26 frames is about 0.52 s, by which point sun shafts, vignetting and
        // noise must all be off together.
        Frames(26);
        Assert.False(OnCamera<SunShafts>().enabled || OnCamera<Vignetting>().enabled || OnCamera<NoiseAndGrain>().enabled);
        // 25 more frames, about 1.02 s in all, and the three effects are back on, while bloom,
        // which the profile disabled, stays off.
        Frames(25);
        Assert.True(OnCamera<SunShafts>().enabled && OnCamera<Vignetting>().enabled && OnCamera<NoiseAndGrain>().enabled);
        Assert.False(OnCamera<Bloom>().enabled);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void MusicAndSoundsFollowTheirSettings(bool on)
    {
        // Music and sounds are set together, and the theory runs once with both on and once with
        // both off.
        StartLevel(1, p => p.enableMusic = p.enableSounds = on);
        Assert.Equal(on, GameObject.Find("_manager").GetComponent<AudioSource>().enabled);
        // The switcher is added to an object built after the level has started, so it reads the
        // profile setting itself rather than being set at level load.
        var sound = Build("sound", Vector3.zero, go => { go.AddComponent<AudioSource>(); go.AddComponent<U_SoundSwitcher>(); });
        Assert.Equal(on, sound.GetComponent<AudioSource>().enabled);
    }

    [Fact]
    public void DefaultLoadoutIsInstalled()
    {
        var ship = StartLevel(1);
        Assert.IsType<U_WeaponMinigun>(ship.lightWeapon);
        Assert.IsType<U_WeaponAutoRocket>(ship.heavyWeapon);
        Assert.IsType<U_ShieldRocket>(ship.shield);
        Assert.IsType<U_ModulePassive>(ship.module1);
        Assert.IsType<U_ModuleActive>(ship.module2);
        Assert.NotNull(ship.tesla);
        // 10, less the weapons' 1 and 2, plus the shield's 5 and the booster's 5.
        Assert.Equal(17, ship.MaxShield);
        // Shield regeneration is checked exactly here, and the light weapon must be a child of the
        // ship's transform.
        Assert.Equal(1.5f, ship.RegShield);
        Assert.Equal(ship.transform, ship.lightWeapon.transform.parent);
    }

    [Fact]
    public void DroneModuleSpawnsItsDroneAndAnEmptySlotStaysEmpty()
    {
        // An empty module2 string must leave that slot null rather than fail.
        var ship = StartLevel(1, p => { p.module1 = "mdl_drn_repairer"; p.module2 = ""; p.shield = "shd_reflection"; });
        Assert.Null(ship.module2);
        // Exactly one drone is tagged Ally.
        Assert.Single(Tagged<U_HistrioDrone>("Ally"));
        // 10, less 1 and 2 for the weapons and 2 for the drone, plus the reflection shield's 3.
        Assert.Equal(8, ship.MaxShield);
        // The repairer drone also brings health regeneration of 0.25 and makes the ship
        // repairable, which lets a full health bar buy back a mod.
        Assert.Equal(0.25f, ship.RegHealth, 4);
        Assert.True(ship.modRepairable);
    }

    [Fact]
    public void LayersCameraBoundsAndPlayerScroll()
    {
        var ship = StartLevel(1);
        var manager = S_LevelManager.I;
        // The positions of the six parallax layers, the camera, the left bound and the ship are
        // recorded before a single frame.
        float[] before = manager.layers.Select(l => l.transform.position.x).ToArray();
        float camera = Camera.main.transform.position.x, left = manager.leftConstraint.position.x, x = ship.transform.position.x;
        Host.Frame();
        // One frame scrolls by mainSpeed * 0.02; with mainSpeed 2 that is 0.04, and each layer
        // moves by its own LayerSpeed times that.
        float step = manager.mainSpeed * 0.02f;
        for (int i = 0; i < 6; i++)
            Assert.Equal(before[i] + manager.LayerSpeed[i] * step, manager.layers[i].transform.position.x, 4);
        Assert.Equal(camera + step, Camera.main.transform.position.x, 4);
        Assert.Equal(left + step, manager.leftConstraint.position.x, 4);
        // The ship is carried along with the camera by the same step, so its place on screen holds
        // without input.
        Assert.Equal(x + step, ship.transform.position.x, 4);
    }

    [Fact]
    public void WideLevelEasesToThePlayersLane()
    {
        var ship = StartLevel(1);
        S_LevelManager.I.isWideLevel = true;
        // The ship is moved to lane z = 4 while the camera starts elsewhere.
        ship.transform.position = new Vector3(ship.transform.position.x, 0, 4);
        Frames(20);
        // After 20 frames the camera, the top bound and the first layer must have moved toward the
        // ship's lane, but the ranges only require easing, not an exact snap.
        Assert.InRange(Camera.main.transform.position.z, 1, 5);
        Assert.InRange(S_LevelManager.I.topConstraint.position.z, 6, 10);
        Assert.InRange(S_LevelManager.I.layers[0].transform.position.z, 1, 5);
    }

    [Fact]
    public void DirectorEasesSpeedToTheTriggersTarget()
    {
        StartLevel(2);
        var trigger = Build("speed", Vector3.zero, go => { var t = go.AddComponent<U_0TriggerSpeed>(); t.speed = 4; t.acceleration = 2; });
        // The trigger fires as if the level's active area had entered it.
        trigger.SendMessage("OnTriggerEnter", ActiveArea);
        Assert.Equal(4, S_2Director.I.targetSpeed);
        Assert.Equal(2, S_2Director.I.acceleration);
        Frames(10);
        // Unity's bool conversion is false for a destroyed object, so the trigger must remove
        // itself once used.
        Assert.False(trigger);
        // After 10 frames the speed has eased toward 4 at acceleration 2 but not reached it.
        Assert.InRange(S_LevelManager.I.mainSpeed, 1.5f, 3.9f);
    }

    [Fact]
    public void AxesMoveTheShipWithinTheBounds()
    {
        var ship = StartLevel(1);
        // The gap is measured against the camera because both scroll forward each frame.
        float gap = ship.transform.position.x - Camera.main.transform.position.x;
        Host.Axis("Horizontal", 1);
        Frames(10);
        // Ten frames of full right input must open the gap by more than 0.5.
        Assert.True(ship.transform.position.x - Camera.main.transform.position.x > gap + 0.5f);
        Host.Axis("Horizontal", 0);
        // Placing the ship at z = 7, outside the bounds, must see it pushed back below 6 within
        // ten frames.
        ship.transform.position = new Vector3(ship.transform.position.x, 0, 7);
        Frames(10);
        Assert.True(ship.transform.position.z < 6);
    }

    [Fact]
    public void KeysFireHeavyBeforeLightAndNothingWhileDisarmed()
    {
        var ship = StartLevel(1);
        // W is the heavy weapon and Q the light one; holding both fires only the auto rocket and
        // leaves light ammo full.
        Host.Key(KeyCode.W, true);
        Host.Key(KeyCode.Q, true);
        Frames(2);
        Assert.NotEmpty(Tagged<U_ProjectileAutoRocket>("Projectile"));
        Assert.Equal(ship.lightWeapon.MaxAmmo, ship.lightWeapon.CurAmmo);
        // Once W is released the held Q fires the minigun.
        Host.Key(KeyCode.W, false);
        Frames(2);
        Assert.NotEmpty(Tagged<U_ProjectileMinigun>("Projectile"));
        Host.Key(KeyCode.Q, false);

        // E, S and D fire the tesla, the active module and the shield; the module's effect is the
        // single positive effect.
        foreach (var key in new[] { KeyCode.E, KeyCode.S, KeyCode.D }) Host.Key(key, true);
        Frames(2);
        Assert.True(ship.tesla.reloadTimer > 0);
        Assert.Single(ship.positiveEffects);
        Assert.True(ship.shield.reloadTimer > 0);
        foreach (var key in new[] { KeyCode.E, KeyCode.S, KeyCode.D }) Host.Key(key, false);

        // A fresh level is started, and a disarmed ship must fire nothing, start no shield reload
        // and gain no effect even with all five keys held.
        var idle = StartLevel(1);
        idle.disarmed = true;
        foreach (var key in new[] { KeyCode.W, KeyCode.Q, KeyCode.E, KeyCode.S, KeyCode.D }) Host.Key(key, true);
        Frames(3);
        Assert.Empty(Tagged<A_ProjectileBase>("Projectile"));
        Assert.Equal(0, idle.shield.reloadTimer);
        Assert.Empty(idle.positiveEffects);
    }

    [Fact]
    public void CollisionsCostHealthAndEnginesAndVignettingFollow()
    {
        var ship = StartLevel(1);
        // The engine particle emission starts at 200 at full health.
        Assert.Equal(200, ship.transform.FindChild("engine1").GetComponent<ParticleSystem>().emissionRate, 3);
        var enemy = new GameObject("rammer") { tag = "Enemy" };
        var rock = new GameObject("rock") { tag = "Obstacle" };
        var body = rock.AddComponent<Rigidbody>();
        var at = new[] { new ContactPoint { point = ship.transform.position } };
        // Ramming an enemy costs health down to 4 and spawns a trash explosion.
        ship.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = enemy, contacts = at });
        Assert.Equal(4, ship.CurHealth);
        Assert.True(GameObject.Find("explosion_trash(Clone)"));
        // Hitting an obstacle costs one more point and pushes the obstacle's rigidbody.
        ship.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = rock, rigidbody = body, contacts = at });
        Assert.Equal(3, ship.CurHealth);
        Assert.NotEqual(Vector3.zero, body.velocity);
        // Lowering health by 3 from a suffer amount of 2 must leave it at 6, and the next frame's
        // vignetting intensity copies that value.
        ship.sufferAmount = 2;
        ship.CurHealth -= 3;
        Assert.Equal(6, ship.sufferAmount);
        Host.Frame();
        Assert.Equal(6, OnCamera<Vignetting>().intensity);
    }

    [Fact]
    public void HudDrawsBarsIconsAndMasks()
    {
        var ship = StartLevel(1, p => p.module1 = "mdl_drn_repairer");
        Host.Frame();
        // At full health the bar draws five health5Tex segments.
        Assert.Equal(5, Host.Drawn.Count(l => l == "Texture: health5Tex"));
        ship.CurHealth = 0;
        ship.lightWeapon.reloadTimer = 1;
        Host.Frame();
        // At zero health the bar still has five segments, three full and two empty.
        Assert.Equal(3, Host.Drawn.Count(l => l == "Texture: health5Tex"));
        Assert.Equal(2, Host.Drawn.Count(l => l == "Texture: health0Tex"));
        // Each mask is drawn straight after its icon: the reloading light weapon gets the cooldown
        // mask, and the drone module gets the heat mask.
        int icon = Host.Drawn.IndexOf("Texture: icon_wpl_mng_standart");
        Assert.Equal("Texture: maskCDTex", Host.Drawn[icon + 1]);
        icon = Host.Drawn.IndexOf("Texture: icon_mdl_drn_repairer");
        Assert.Equal("Texture: maskHeatTex", Host.Drawn[icon + 1]);
    }

    [Fact]
    public void HudShowsFpsCoordinatesAndDialogue()
    {
        var ship = StartLevel(1);
        // The flags are static, so they are cleared before the asserts, letting a failure leave no
        // debug display for later tests.
        S_GUI.showFPS = S_GUI.showXY = true;
        S_GUI.I.curText = "Hello";
        // 26 frames at 0.02 s give the 50 FPS shown.
        Frames(26);
        S_GUI.showFPS = S_GUI.showXY = false;
        Assert.True(Shown("Box: 50 FPS"));
        Assert.True(Shown("Box: " + ship.transform.position));
        Assert.True(Shown("Label: Hello"));
    }

    /// <summary>
    /// Presses and releases Escape, then runs two frames so the pause menu is drawn.
    /// </summary>
    static void Pause()
    {
        Host.Key(KeyCode.Escape, true);
        Host.Key(KeyCode.Escape, false);
        Host.Frame();
        Host.Frame();
    }

    [Fact]
    public void EscapePausesAndResumeGoesOn()
    {
        StartLevel(1);
        var music = GameObject.Find("_manager").GetComponent<AudioSource>();
        // Pausing stops time, shows the cursor and draws the pause box.
        Pause();
        Assert.Equal(0, Time.timeScale);
        Assert.True(Screen.showCursor);
        Assert.True(Shown("Box: Pause menu"));
        // Resume restores time and hides the menu and cursor, and the music, enabled by default,
        // plays again; pausing once more stops it.
        Click("Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(S_GUI.I.showMenu || Screen.showCursor);
        Assert.True(music.isPlaying);
        Pause();
        Assert.False(music.isPlaying);

        // With music disabled in the profile, resuming must not start it.
        StartLevel(1, p => p.enableMusic = false);
        Pause();
        Click("Resume");
        Assert.False(GameObject.Find("_manager").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void PreviousCheckpointRestartsTheLevelWithAFreshShip()
    {
        var ship = StartLevel(2);
        // Health is lowered first, so the check below shows the reload gives a fresh ship rather
        // than keeping this one.
        ship.CurHealth = 1;
        Pause();
        Click("Previous checkpoint");
        Host.Frame();
        // The old ship object is destroyed, level 2 reloads, and the new Player has full health
        // and three mods, with the menu closed and time running.
        Assert.False(ship);
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(Player.MaxHealth, Player.CurHealth);
        Assert.Equal(3, Player.CurMod);
        Assert.False(S_GUI.I.showMenu);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PauseMenuExits()
    {
        StartLevel(1);
        Pause();
        // Exiting to the main menu also restores the time scale stopped by the pause.
        Click("Exit to main menu");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(1, Time.timeScale);

        StartLevel(1);
        Pause();
        // Exit to OS only sets the host's quit flag.
        Click("Exit to OS");
        Assert.True(Host.HasQuit);
    }
}
