using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The game keeps static singletons, so its tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, new singletons and example/'s prefabs and scenes.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        EngineHost.Reset();
        foreach (Type singleton in new[] { typeof(GameManager), typeof(UIManager), typeof(AudioManager) })
            singleton.GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        // Drops every destroyed object from the pause list.
        PauseObjScript.AllPaused = false;
        UnityEngine.Random.InitState(1);
        Game.Register();
    }

    /// <summary>Loads the MainGame scene and runs the camera's pan, until the jump controls are open.</summary>
    protected static PlayerController StartDive()
    {
        SceneManager.LoadScene("MainGame");
        Game.Frames(105);
        return GameManager.Instance.Player;
    }

    /// <summary>Starts a dive and jumps, then bounces three times; check sees each bounce with the velocity its push added.</summary>
    protected static PlayerController Launch(Action<int, Vector2> check = null)
    {
        PlayerController diver = StartDive();
        JumpControlsUI jump = UIManager.Instance.Jump;
        jump.Jump();
        for (int bounce = 1; bounce <= 3; bounce++)
        {
            diver.gameObject.SendMessage("OnCollisionStay2D", new Collision2D());
            jump.Jump();
            Game.Frames(10);
            Vector2 before = diver.RBody.velocity;
            diver.gameObject.SendMessage("OnCollisionExit2D", new Collision2D());
            check?.Invoke(bounce, diver.RBody.velocity - before);
        }
        return diver;
    }

    protected static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
