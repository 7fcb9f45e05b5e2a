using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene with the start's scenes and a temporary data folder.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Host.Reset();
        Application.dataPath = Directory.CreateTempSubdirectory().FullName;
        Program.AddScenes();
    }

    public void Dispose()
    {
        Host.Reset();
        Directory.Delete(Application.dataPath, true);
    }

    protected static void Frames(int count, float seconds = 0.02f)
    {
        for (int i = 0; i < count; i++) Host.Frame(seconds);
    }

    /// <summary>Clicks a control and runs the frame that answers it.</summary>
    protected static void Click(string text)
    {
        Host.Click(text);
        Host.Frame();
    }

    protected static bool Shown(string line) { return Host.Drawn.Contains(line); }

    /// <summary>The main menu's first start writes the default profile; edit changes it before the level.</summary>
    protected static U_HistrioPlayer StartLevel(int level, Action<C_PlayerProfile> edit = null)
    {
        Application.LoadLevel(0);
        var profile = C_PlayerProfile.Load();
        edit?.Invoke(profile);
        profile.Save();
        Application.LoadLevel(level);
        Host.Frame();
        return Player;
    }

    protected static U_HistrioPlayer Player { get { return GameObject.FindWithTag("Player").GetComponent<U_HistrioPlayer>(); } }

    protected static Collider ActiveArea { get { return GameObject.Find("activeAreaTrigger").GetComponent<Collider>(); } }

    protected static T[] Tagged<T>(string tag) where T : Component
    {
        return GameObject.FindGameObjectsWithTag(tag).Select(g => g.GetComponent<T>()).Where(c => c).ToArray();
    }

    /// <summary>A scene object as a level would hold it, woken once all its parts are there.</summary>
    protected static GameObject Build(string name, Vector3 position, Action<GameObject> parts)
    {
        GameObject go = null;
        Host.Build(() =>
        {
            go = new GameObject(name);
            go.transform.position = position;
            parts(go);
        });
        return go;
    }

    protected static GameObject Child(GameObject parent, string name, Vector3 offset)
    {
        var child = new GameObject(name);
        child.transform.position = parent.transform.position + offset;
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>An enemy ship with the marker children U_HistrioEnemy looks up.</summary>
    protected static U_HistrioEnemy Enemy(Vector3 position, EnemyBehaviourModel model, Action<U_HistrioEnemy> setup = null)
    {
        U_HistrioEnemy enemy = null;
        Build("enemy", position, go =>
        {
            go.tag = "Enemy";
            go.AddComponent<Rigidbody>();
            go.AddComponent<SphereCollider>();
            go.AddComponent<NavMeshAgent>().enabled = false;
            enemy = go.AddComponent<U_HistrioEnemy>();
            enemy.behaviourModel = model;
            enemy.MaxHealth = 5;
            enemy.MaxShield = 2;
            enemy.attackRange = 8;
            enemy.deathPrefab = (GameObject)Resources.Load("wreck");
            Child(go, "input", new Vector3(-2, 0, 0));
            Child(go, "output", new Vector3(-20, 0, 0));
            Child(go, "output_attractor", new Vector3(-30, 0, 0));
            setup?.Invoke(enemy);
        });
        return enemy;
    }
}
