using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its state in statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh scene, lays out what it needs as examples/Level does, and runs
/// frames of 0.02 s.
/// </summary>
public abstract class Play
{
    protected readonly StringWriter output = new StringWriter();

    protected Play()
    {
        Host.Reset(Level.Name);
        PauseMenu.isPause = false;
        Console.SetOut(output);
    }

    // The platform and a player standing on it, after its first frame
    protected static MonoBehaviour Stand(bool first = false, float x = 0)
    {
        Level.Platform();
        MonoBehaviour player = Level.Player(first, x);
        Level.Step(1);
        return player;
    }

    protected static GameObject[] Tagged(string tag) => Host.Objects.Where(g => g.tag == tag).ToArray();

    protected static bool Alive(UnityEngine.Object o) => o;

    // A copy of a bullet prefab put into the scene, as the player fires one
    protected static GameObject Shot(string tag, float x, float y = 0.5f, float duration = 5) =>
        GameObject.Instantiate(Level.Bullet(tag, 0, duration), new Vector3(x, y), Quaternion.identity);

    // The highest the transform gets in the next frames
    protected static float Apex(Transform t, int frames = 150)
    {
        float top = t.position.y;
        for (int i = 0; i < frames; i++)
        {
            Level.Step(1);
            top = Math.Max(top, t.position.y);
        }
        return top;
    }
}
