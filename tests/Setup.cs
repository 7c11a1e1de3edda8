using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is global state: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty world, a fixed seed and its own save folder.</summary>
public abstract class EngineTest : IDisposable
{
    protected readonly string saveFolder = Path.Combine(Path.GetTempPath(), "ne-tests-" + Guid.NewGuid().ToString("N"));

    protected EngineTest()
    {
        Engine.Reset();
        UnityEngine.Random.InitState(7);
        Directory.CreateDirectory(saveFolder);
        Application.persistentDataPath = saveFolder;
    }

    public void Dispose()
    {
        Engine.Reset();
        Directory.Delete(saveFolder, true);
    }

    /// <summary>An object with components, placed as a scene would hold it.</summary>
    protected static GameObject Make(string name, Vector3 position, Transform parent = null, params Type[] components)
    {
        var g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.position = position;
        foreach (Type t in components) g.AddComponent(t);
        return g;
    }
}

/// <summary>Counts the copies made of a prefab that carries it.</summary>
public class Counter : MonoBehaviour
{
    public static int copies;
    void Awake() { copies++; }
}
