using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the host does and plays it as a player would.</summary>
static class Play
{
    static readonly string prefs = Path.Combine(Path.GetTempPath(), "ring-tests-" + Environment.ProcessId + ".txt");
    public static StringWriter Log = new StringWriter();

    /// <summary>A new start of the program: fresh statics, the host's scene, Launch's loading.</summary>
    public static GameScene Start(bool keepSaved = false, int seed = 1)
    {
        if (!keepSaved)
        {
            File.Delete(prefs);
        }
        Environment.SetEnvironmentVariable("RING_PREFS", prefs);
        ResetStatics();
        Log = new StringWriter();
        Engine.Out = Log;
        GameScene scene = GameScene.Build(seed);
        scene.Start();
        return scene;
    }

    static Dictionary<FieldInfo, object> initialStatics;

    /// <summary>The game's static fields as a new process has them: kept from the first start, put back after.</summary>
    static void ResetStatics()
    {
        IEnumerable<FieldInfo> fields = typeof(Launch).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsLiteral && !f.IsInitOnly);
        if (initialStatics == null)
        {
            initialStatics = fields.ToDictionary(f => f, f => f.GetValue(null));
        }
        foreach (KeyValuePair<FieldInfo, object> field in initialStatics)
        {
            field.Key.SetValue(null, field.Value);
        }
    }

    /// <summary>Restarts with saved values written as the game itself would have saved them.</summary>
    public static GameScene StartWith(Action save)
    {
        Start();
        save();
        return Start(true);
    }

    public static RoadItem Segment
    {
        get { return RoadMgr.Instance.roadItems[RoadMgr.Instance.GetCurRoadItemIndex()]; }
    }

    public static int Bricks
    {
        get { return Segment.pillarElementSpawner.GetComponentsInChildren<PlilarElementTrigger>().Length; }
    }

    static bool Clear(int margin)
    {
        return Segment.obstacleSpawner.GetComponentsInChildren<obstacleTrigger>()
            .Select(o => GameScene.Angle(o.GetComponent<SphereCollider>()))
            .All(a => a > margin && a < 360 - margin);
    }

    /// <summary>Waits for the ring, then fires only while no obstacle is near the line of fire.</summary>
    public static void ShootSafely(Func<bool> until, int maxFrames = 3000)
    {
        int start = Engine.frameCount;
        while (!until() && Engine.frameCount - start < maxFrames)
        {
            bool clear = Clear(60);
            GameScene.Frames(clear ? 6 : 1, clear);
        }
        GameScene.Frames(1);
    }

    /// <summary>Waits until an obstacle is about to cross the line of fire, then fires into it.</summary>
    public static void ShootIntoObstacle()
    {
        int start = Engine.frameCount;
        while (Clear(5) && Engine.frameCount - start < 3000)
        {
            GameScene.Frames(1);
        }
        GameScene.Frames(10, true);
    }

    public static GameObject Find(string name)
    {
        return Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
    }

    public static string Text(string path)
    {
        return Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.transform)
            .First(t => (t.parent != null ? t.parent.name + "/" : "") + t.name == path).GetComponent<UnityEngine.UI.Text>().text;
    }
}
