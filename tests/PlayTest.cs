using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Plays a scene as the example builds it, through typed commands; fails on any error the engine logged.</summary>
public abstract class PlayTest : IDisposable {
    protected readonly List<string> log = new List<string>();

    protected PlayTest() {
        Scenes.Register();
        Host.Log += log.Add;
    }

    public void Dispose() {
        Host.Log -= log.Add;
        Assert.DoesNotContain(log, line => line.StartsWith("error"));
    }

    protected static void Do(params string[] commands) {
        foreach (var command in commands) Commands.Run(command);
    }

    protected static T Get<T>(string name) => Host.Find(name).GetComponent<T>();

    protected static float X(string name) => Host.Find(name).transform.position.x;

    /// <summary>Sets an object where a test starts it.</summary>
    protected static void Place(string name, float x) => Host.Find(name).transform.position = new Vector3(x, 0);
}
