/*
 * Builds a fresh host with its own temporary folder, registers the game's scenes through
 * Program.Register, loads either a named scene or a test-built "Test" scene, and runs the host
 * once before handing it back. The other helpers read fields by reflection, sample a value over
 * frames, move objects and capture console output.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game's scenes, or a scene of a test's own, in the stand-in host.</summary>
static class Play
{
    /// <summary>
    /// Each call creates a new uniquely named folder under the temp path, so no two hosts share
    /// files; the "N" format writes the Guid without dashes.
    /// </summary>
    public static string NewFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"))).FullName;

    /// <summary>
    /// A null folder gets a fresh one; the game's scenes are registered before Load is asked for
    /// one, and one Run happens before the host is returned.
    /// </summary>
    public static Host Start(string scene, string folder = null)
    {
        Host host = new Host(folder ?? NewFolder());
        Program.Register(host);
        host.Load(scene);
        host.Run();
        return host;
    }

    /// <summary>
    /// The build action becomes a scene named "Test", loaded and run like any other.
    /// </summary>
    public static Host Start(Action build)
    {
        Host host = new Host(NewFolder());
        Program.Register(host);
        host.AddScene("Test", build);
        host.Load("Test");
        host.Run();
        return host;
    }

    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    /// <summary>
    /// Walks from the runtime type up through each base type, looking only at fields that type
    /// declares itself, so private fields of base classes are found too; the first match wins, and
    /// no match throws MissingFieldException.
    /// </summary>
    public static T Get<T>(object target, string field)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
            if (t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) is FieldInfo info)
                return (T)info.GetValue(target);
        throw new MissingFieldException(field);
    }

    /// <summary>The highest value read over the coming frames.</summary>
    public static float MaxOver(Host host, int frames, Func<float> value)
    {
        // The value is read before each Run, so with 3 frames the order is read, run, read, run,
        // read, run; with 0 frames float.MinValue comes back.
        float top = float.MinValue;
        for (int i = 0; i < frames; i++, host.Run()) top = Mathf.Max(top, value());
        return top;
    }

    public static GameObject Player => GameObject.FindWithTag("Player");

    public static void Teleport(GameObject gameObject, float x, float y)
    {
        gameObject.transform.position = new Vector3(x, y);
        // Zeroing the velocity stops an existing Rigidbody2D from carrying its old motion past the
        // move.
        if (gameObject.GetComponent<Rigidbody2D>() is Rigidbody2D body) body.velocity = Vector2.zero;
    }

    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter writer = new StringWriter();
        Console.SetOut(writer);
        // The finally restores Console.Out even if the action throws, in which case the captured
        // text is lost.
        try { action(); }
        finally { Console.SetOut(console); }
        return writer.ToString();
    }
}
