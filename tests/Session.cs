// Drives the example's scenes as a user would: typed commands, and clicks at the buttons drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine is one per process, as in the game: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Session
{
    protected readonly Host host = new Host(TextWriter.Null);

    protected void Do(params string[] commands)
    {
        foreach (string command in commands)
            host.Run(command);
    }

    protected static T Get<T>(string path) where T : Component
    {
        return Host.Find(path).GetComponent<T>();
    }

    /// <summary>The label texts, or the pictures of the buttons or textures, drawn in the last frame.</summary>
    protected static List<string> Drawn(string kind)
    {
        return GUI.drawn.Where(d => d.kind == kind).Select(d => d.text).ToList();
    }

    protected static Rect Button(string picture)
    {
        return GUI.drawn.Last(d => d.kind == "button" && d.text == picture).rect;
    }

    /// <summary>Clicks the middle of the button with that picture, in one frame.</summary>
    protected void Click(string picture)
    {
        Rect rect = Button(picture);
        Do(FormattableString.Invariant($"click {rect.x + rect.width / 2} {rect.y + rect.height / 2}"), "frames 1");
    }

    /// <summary>Loads a race and runs it until the countdown says "Go!".</summary>
    protected void RaceToGo()
    {
        Do("load HighWay01", "frames 1");
        for (int i = 0; i < 300 && !Racing_Car_01.start; i++)
            Do("frames 1");
        Assert.True(Racing_Car_01.start);
    }
}
