using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the host afresh, with empty prefs and normal time, in the given scene.</summary>
public abstract class GameTest : IDisposable
{
    protected readonly Host host = new Host();

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Engine.Errors.Clear();
        UnityEngine.Random.InitState(7);
        Engine.Log = _ => { };
    }

    protected void Load(string scene) => host.Load(scene);

    protected GameObject Find(string name) => host.Find(name);
    protected T Find<T>(string name) => host.Find<T>(name);
    protected string Text(string name) => Find<UnityEngine.UI.Text>(name).text;

    /// <summary>A test fails when a script threw, though the frames went on as in Unity.</summary>
    public void Dispose() => Assert.Null(Engine.Errors.FirstOrDefault()?.ToString());
}
