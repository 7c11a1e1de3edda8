using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is global state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world with the example's scenes, a fixed seed and its own save
/// folder, and drives the game through frames, keys and clicks only.
/// </summary>
public abstract class EngineTest : IDisposable
{
    protected readonly string saveFolder = Path.Combine(Path.GetTempPath(), "naval-tests-" + Guid.NewGuid().ToString("N"));
    protected string SaveFile { get { return Path.Combine(saveFolder, "playerInfo.dat"); } }

    protected EngineTest()
    {
        Engine.Reset();
        Scenes.Register();
        UnityEngine.Random.InitState(7);
        Directory.CreateDirectory(saveFolder);
        Application.persistentDataPath = saveFolder;
        Counter.copies = 0;
    }

    public void Dispose()
    {
        Engine.Reset();
        Directory.Delete(saveFolder, true);
    }

    protected static void Load(string scene)
    {
        Engine.Load(scene);
        Engine.Frame();
    }

    protected static T Find<T>(string name) where T : class { return GameObject.Find(name)?.GetComponent<T>(); }

    /// <summary>Clicks a button of the last GUI pass, plays the frame that takes the click and one that redraws.</summary>
    protected static void Click(string name)
    {
        Assert.True(Engine.Click(name), "no button " + name);
        Engine.Frame();
        Engine.Frame();
    }

    protected static bool Drawn(string text) { return Engine.gui.Any(i => i.text == text); }

    protected static void Press(KeyCode key)
    {
        Engine.Press(key);
        Engine.Frame();
    }
}

/// <summary>A mission scene of the example, with its main objects at hand.</summary>
public abstract class MissionTest : EngineTest
{
    protected MissionManager_NE manager;
    protected MissionClientManager_NE client;
    protected Ctrl_PlayerShip_NE ship;
    protected Ctrl_EnemyShip_NE enemy;
    protected Ctrl_EnemyArtillery_NE gun;

    protected void Mission(int n = 1, bool pointsHeld = true)
    {
        Engine.Load($"Mission_{n:00}_NE");
        Counter.copies = 0;
        manager = Find<MissionManager_NE>("MissionManager_NE");
        client = Find<MissionClientManager_NE>("MissionClientManager_NE");
        ship = Find<Ctrl_PlayerShip_NE>("PlayerShip_NE");
        enemy = Find<Ctrl_EnemyShip_NE>("EnemyShip");
        gun = Find<Ctrl_EnemyArtillery_NE>("EnemyArtillery");
        enemy.isMissionPoint = gun.isMissionPoint = pointsHeld;
        Engine.Frame();
    }

    /// <summary>As the player does: a to aim, the main gun's button, then its fire button.</summary>
    protected void FireMainGun()
    {
        Press(KeyCode.A);
        Click("image_MainGun_S");
        ship.fire_MainGun = true;
    }

    /// <summary>A shell or torpedo arriving at a point: a trigger sphere with the tag.</summary>
    protected static void Hit(Vector3 at, string tag)
    {
        var shell = Scenes.Make("Hit", null, at, typeof(SphereCollider));
        shell.tag = tag;
        shell.GetComponent<SphereCollider>().isTrigger = true;
        Engine.Frame();
        UnityEngine.Object.Destroy(shell);
        Engine.Frame();
    }
}

/// <summary>Counts the copies made of a prefab that carries it, and where the last one was made and started.</summary>
public class Counter : MonoBehaviour
{
    public static int copies;
    public static Vector3 madeAt, startedAt;
    void Awake() { copies++; madeAt = transform.position; }
    void Start() { startedAt = transform.position; }
}
