/*
 * Tests that drive the main menu with simulated clicks, hovering and mouse drags and check the
 * saved player profile after each action. Each test loads scene 0 and runs a frame so the menu is
 * drawn; OpenHangar then clicks into the hangar. Drag hovers, presses, hovers and releases with a
 * frame after each step, because the menu reads input one frame at a time. Saved state is checked
 * by reloading C_PlayerProfile rather than through the menu.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The main menu, its profile, the hangar and the missions (U_MenuMain).</summary>
public class MenuTests : GameTest
{
    static void Drag(string from, string to)
    {
        Host.Hover(from);
        Host.Frame();
        Host.Mouse(0, true);
        Host.Frame();
        Host.Hover(to);
        Host.Frame();
        Host.Mouse(0, false);
        Host.Frame();
    }

    static void OpenHangar()
    {
        Application.LoadLevel(0);
        Host.Frame();
        Click("Start game");
        Host.Frame();
    }

    [Fact]
    public void FirstStartMakesTheDemoProfileAndTheNextStartLoadsIt()
    {
        Application.LoadLevel(0);
        Host.Frame();
        // With no saved profile the menu makes one named Demo player.
        Assert.True(Shown("Box: Profile name: Demo player"));
        var saved = C_PlayerProfile.Load();
        // The demo profile holds 12 stock items and equips the six default items in the light,
        // heavy, tesla, shield and both module slots.
        Assert.Equal(12, saved.stock.Count);
        Assert.Equal(new[] { "wpl_mng_standart", "wph_ark_standart", "wpt_tesla", "shd_rocket", "mdl_psv_shieldBooster", "mdl_act_nitro" },
            new[] { saved.lightWeapon, saved.heavyWeapon, saved.tesla, saved.shield, saved.module1, saved.module2 });

        // Renaming and saving, then reloading the menu, must show the stored name, so the second
        // start loads the profile instead of remaking it.
        saved.profileName = "Pilot";
        saved.Save();
        Application.LoadLevel(0);
        Host.Frame();
        Assert.True(Shown("Box: Profile name: Pilot"));
    }

    [Fact]
    public void ConfigurationIsAppliedOrDiscarded()
    {
        Application.LoadLevel(0);
        Host.Frame();
        Click("Configuration");
        // The toggle labels start with a space, so the click text must match it exactly.
        Click(" Bloom");
        Assert.True(Shown("Toggle:  Bloom = False"));
        Click("Apply config");
        Assert.False(C_PlayerProfile.Load().enableBloom);
        Host.Frame();
        Assert.True(Shown("Button: Start game"));

        Click("Configuration");
        Click(" Music");
        // Discarding must leave the saved music flag on, and reopening the configuration must show
        // the saved value rather than the discarded toggle.
        Click("Discard changes");
        Assert.True(C_PlayerProfile.Load().enableMusic);
        Host.Frame();
        Click("Configuration");
        Host.Frame();
        Assert.True(Shown("Toggle:  Music = True"));
        Click("Apply config");
        Assert.True(C_PlayerProfile.Load().enableMusic);

        Click("Show controls");
        Host.Frame();
        Assert.True(Shown("Button: Hide controls"));
        // With the controls shown, Escape in the main menu quits.
        Host.Key(KeyCode.Escape, true);
        Host.Frame();
        Assert.True(Host.HasQuit);
    }

    [Fact]
    public void ExitQuits()
    {
        Application.LoadLevel(0);
        Host.Frame();
        Click("Exit");
        Assert.True(Host.HasQuit);
    }

    [Fact]
    public void HangarShowsDetailsOfTheHoveredItem()
    {
        OpenHangar();
        Assert.True(Shown("Label: icon_wpt_tesla [wpt_tesla]"));
        // The hangar draws 14 empty stock cells.
        Assert.Equal(14, Host.Drawn.FindAll(l => l.EndsWith("[empty-slot]")).Count);
        Host.Hover("lw");
        Frames(2);
        // Hovering the light weapon slot lists the minigun's name, damage, ammo, energy and
        // description.
        Assert.True(Shown("Label: MINIGUN"));
        Assert.True(Shown("Label: DAMAGE: 1"));
        Assert.True(Shown("Label: AMMO: 30"));
        Assert.True(Shown("Label: ENERGY: -1"));
        Assert.True(Shown("Label: Rapid kinetic fire with a wide spread."));
    }

    [Fact]
    public void DraggingEquipsOnlyOnASlotOfItsKindAndUnequipsToAnEmptyCell()
    {
        OpenHangar();
        Drag("wpl_lsr_standart", "lw");
        Assert.Equal("wpl_lsr_standart", C_PlayerProfile.Load().lightWeapon);

        // A heavy weapon dropped on the light slot and a drone module dropped on the shield slot
        // are both refused, so the earlier equipment stays.
        Drag("wph_plm_standart", "lw");
        Drag("mdl_drn_fighter", "sh");
        var saved = C_PlayerProfile.Load();
        Assert.Equal("wpl_lsr_standart", saved.lightWeapon);
        Assert.Equal("shd_rocket", saved.shield);

        // Dropping the heavy weapon on an empty cell unequips it and saves an empty string.
        Drag("hw", "empty-slot");
        Assert.Equal("", C_PlayerProfile.Load().heavyWeapon);
        Host.Hover("wpt_tesla");
        Host.Frame();
        // Holding the mouse on a stock item draws its plain icon label exactly once while
        // dragging.
        Host.Mouse(0, true);
        Frames(2);
        Assert.Single(Host.Drawn, "Label: icon_wpt_tesla");
    }

    [Fact]
    public void MissionsUnlockWithProgressAndLoadTheLevel()
    {
        OpenHangar();
        Click("MISSIONS");
        // With no progress only the first mission is offered.
        Assert.True(Shown("Button: 1 level"));
        Assert.False(Shown("Button: 2 level"));
        // The LABORATOTY tab, spelled as the button reads, hides the mission list.
        Click("LABORATOTY");
        Assert.False(Shown("Button: 1 level"));
        Click("MAIN MENU");
        Host.Frame();
        Assert.True(Shown("Button: Start game"));

        var saved = C_PlayerProfile.Load();
        // A level progress of 1 unlocks the second mission, and clicking it loads scene 2 with its
        // director.
        saved.levelProgress = 1;
        saved.Save();
        OpenHangar();
        Click("MISSIONS");
        Click("2 level");
        Assert.Equal(2, Application.loadedLevel);
        Assert.NotNull(Object.FindObjectOfType(typeof(S_2Director)));
    }
}
