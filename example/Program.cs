// The start: does the engine's part on the stand-in. It fills the scenes (0 the main menu; 1, 2 and
// 3 a level skeleton with its director), loads level 0 and plays the commands read from standard
// input, one a line, until their end or until the game quits.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Host.Load looks level numbers up here; a number with no entry only prints an error and keeps
    /// the current scene.
    /// </summary>
    public static void AddScenes()
    {
        Host.Scenes[0] = Menu;
        Host.Scenes[1] = () => Level(typeof(S_1Director));
        Host.Scenes[2] = () => Level(typeof(S_2Director));
        Host.Scenes[3] = () => Level(typeof(S_3Director));
    }

    static void Menu()
    {
        new GameObject("backgound_main").AddComponent<tk2dSprite>();
        new GameObject("menu").AddComponent<U_MenuMain>();
    }

    static GameObject Place(string name, float x, float y, float z)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// Host.Load runs this builder through Host.Build, so every Awake waits until the whole scene
    /// exists and already sees the field values set below.
    /// </summary>
    static void Level(Type director)
    {
        var camera = Place("Main Camera", 0, 10, 0);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<SunShafts>();
        camera.AddComponent<Bloom>();
        camera.AddComponent<Vignetting>();
        camera.AddComponent<NoiseAndGrain>();
        new GameObject("light_directional").AddComponent<Light>();

        var manager = new GameObject("_manager");
        manager.AddComponent<AudioSource>();
        manager.AddComponent<S_LevelManager>().mainSpeed = 1;
        var gui = manager.AddComponent<S_GUI>();
        // Gives each Texture2D and Material field of S_GUI an empty asset named after the field,
        // so drawn textures appear in Host.Drawn under that name.
        foreach (var field in typeof(S_GUI).GetFields())
        {
            if (field.FieldType == typeof(Texture2D)) field.SetValue(gui, new Texture2D(0, 0) { name = field.Name });
            if (field.FieldType == typeof(Material)) field.SetValue(gui, new Material { name = field.Name });
        }
        manager.AddComponent<S_Config>();
        manager.AddComponent(director);

        // Six layer objects, _0 to _5; only _1 and _2 get a debris sprite as a child.
        for (int i = 0; i <= 5; i++)
        {
            var layer = new GameObject("_" + i);
            if (i == 1 || i == 2) new GameObject("debris" + i).AddComponent<tk2dSprite>().transform.parent = layer.transform;
        }
        new GameObject("background_mist").AddComponent<tk2dSprite>();
        new GameObject("constraint_left");
        new GameObject("constraint_right");
        Place("constraint_top", 0, 0, 5);
        Place("constraint_bottom", 0, 0, -5);
        new GameObject("activeAreaTrigger").AddComponent<BoxCollider>();

        var player = Place("player", -5, 0, 0);
        player.tag = "Player";
        player.layer = 10;
        player.AddComponent<Rigidbody>();
        player.AddComponent<SphereCollider>();
        var ship = player.AddComponent<U_HistrioPlayer>();
        ship.MaxMod = 3;
        ship.MaxHealth = 5;
        ship.RegHealth = 0.05f;
        ship.MaxShield = 10;
        ship.RegShield = 1;
        ship.MovingSpeed = 5;
        ship.lwOffsetX = ship.hwOffsetX = -0.5f;
        foreach (var engine in new[] { "engine1", "engine2" })
            new GameObject(engine).AddComponent<ParticleSystem>().transform.parent = player.transform;
    }

    public static void Main()
    {
        AddScenes();
        Application.LoadLevel(0);
        string line;
        // Stops at the end of input, or after a frame has handled a quit request.
        while (!Host.HasQuit && (line = Console.ReadLine()) != null)
        {
            // Splits off the first word only, so "axis 1 -0.5" gives "axis" and "1 -0.5"; a
            // leading space yields an empty command, which is reported as unknown.
            var words = line.TrimEnd().Split(' ', 2);
            string rest = words.Length > 1 ? words[1] : "";
            switch (words[0])
            {
                case "frames":
                    // Each frame adds 0.02 s; a count that isn't an integer throws and ends the
                    // program.
                    for (int n = int.Parse(rest); n > 0 && !Host.HasQuit; n--) Host.Frame();
                    break;
                // Enum.Parse is case-sensitive here and throws on a name that KeyCode lacks.
                case "key": Host.Key(Enum.Parse<KeyCode>(rest), true); break;
                case "up": Host.Key(Enum.Parse<KeyCode>(rest), false); break;
                // Expects two numbers with a dot as the decimal point, horizontal then vertical;
                // they persist until the next axis line.
                case "axis":
                    var axes = rest.Split(' ');
                    Host.Axis("Horizontal", float.Parse(axes[0], CultureInfo.InvariantCulture));
                    Host.Axis("Vertical", float.Parse(axes[1], CultureInfo.InvariantCulture));
                    break;
                // Any word but "down" counts as a release, which also flags a button-up for the
                // next frame.
                case "mouse": Host.Mouse(0, rest == "down"); break;
                case "hover": Host.Hover(rest); break;
                // Taken by the first button or toggle with this text in the next OnGUI pass, or
                // dropped at the end of that frame.
                case "click": Host.Click(rest); break;
                // Shows the last frame's OnGUI output, since Host.Drawn is emptied before each
                // pass.
                case "screen": Console.WriteLine(string.Join(Environment.NewLine, Host.Drawn)); break;
                default: Console.Error.WriteLine("Unknown command: " + line); break;
            }
        }
    }
}
