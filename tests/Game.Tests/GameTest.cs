using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the host: it starts from an empty engine with its own save folder.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Host.Reset();
        Application.persistentDataPath = Directory.CreateTempSubdirectory("chicken").FullName;
        UnityEngine.Random.InitState(7);
    }

    public void Dispose()
    {
        Host.Reset();
        Directory.Delete(Application.persistentDataPath, true);
    }

    protected static T Add<T>(string name, Vector3 position = default, Transform parent = null) where T : Component, new() =>
        PlayScene.Add<T>(name, position, parent);

    protected static BoxCollider Trigger(Component owner, float size)
    {
        BoxCollider box = owner.gameObject.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = Vector3.one * size;
        return box;
    }

    /// <summary>
    /// A bare chicken body that floats where it is put.
    /// </summary>
    protected static Rigidbody Chicken(Vector3 position)
    {
        Rigidbody bird = Add<Rigidbody>("Chicken", position);
        bird.tag = "Player";
        bird.useGravity = false;
        bird.gameObject.AddComponent<SphereCollider>();
        return bird;
    }

    /// <summary>
    /// A button that the chicken presses by touching it.
    /// </summary>
    protected static T Button<T>(string name, Vector3 position) where T : Component, new()
    {
        T button = Add<T>(name, position);
        button.gameObject.AddComponent<Animator>();
        button.gameObject.AddComponent<AudioSource>();
        Trigger(button, 2);
        return button;
    }

    /// <summary>
    /// Moves the chicken onto a spot for some seconds, then back where it was.
    /// </summary>
    protected static void Visit(Component chicken, Vector3 spot, float seconds = 0.1f)
    {
        Vector3 home = chicken.transform.position;
        chicken.transform.position = spot;
        Host.Run(seconds);
        chicken.transform.position = home;
        Host.Step(2);
    }

    protected static int Count(string name) => Host.Objects.Count(g => g.name == name);
}
