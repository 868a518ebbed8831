/*
 * Xunit tests that drive the example level through the host's command loop and check positions,
 * points, scenes and console output. Play sends Console output to a StringWriter and restarts the
 * level with Program.Start. It can let a test change a component, then feeds the commands through
 * Program.Loop. Follow-up steps call Program.Play directly so that the level is not restarted
 * between them. Parallel runs are turned off because Engine, SceneManager, Input, Cursor and
 * Console are static state that every test shares.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the example's level afresh and plays it from a player's commands.
public class JobTests
{
    /// <summary>
    /// The optional change runs after Start has already played the first frame, so every script's
    /// Start has run and the change only affects later frames.
    /// </summary>
    static string Play(string commands, Action change = null)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        Program.Start();
        change?.Invoke();
        Console.SetIn(new StringReader(commands));
        Program.Loop();
        return output.ToString();
    }

    /// <summary>
    /// Removed objects leave Engine.objects, so a destroyed object is found as null.
    /// </summary>
    static Transform Find(string name) => Engine.objects.Find(o => o.name == name)?.transform;
    static void Near(Vector3 expected, Vector3 actual) => Assert.InRange((expected - actual).magnitude, 0, 0.01f);
    static int Points => GameControllerScript.shared.totalPoint;
    static int Scene => SceneManager.GetActiveScene().buildIndex;

    [Fact]
    public void Shoot_FiresFromTheGunTurnedAsTheRig()
    {
        // The mouse-look test shows mouse 10 giving 40°, so mouse 22.5 should turn the rig 90°
        // about y; the bullet then faces +x and is expected 2 units along x from the gun at (0, 0,
        // -1).
        Assert.Contains("Gun plays its sound", Play("walk 0 0 -1\nmouse 22.5\nclick\nwait 0.5"));
        Near(new(0, 90, 0), Find("Bullet").rotation.eulerAngles);
        Near(new(2, 0, -1), Find("Bullet").position);
    }

    [Fact]
    public void Bullet_DestroysTheEnemyAndItself_OrGoesAfterOneSecond()
    {
        // The first shot goes straight at the enemy at (0, 0, 3). Play restarts the level, so the
        // enemy is back; mouse 45 turns the rig 180°, and the bullet misses, survives 0.9 s and is
        // gone by 1.1 s.
        Play("click\nwait 1");
        Assert.Null(Find("Enemy"));
        Assert.Null(Find("Bullet"));
        Play("mouse 45\nclick\nwait 0.9");
        Assert.NotNull(Find("Bullet"));
        Program.Play("wait 0.2");
        Assert.Null(Find("Bullet"));
        Assert.NotNull(Find("Enemy"));
    }

    [Fact]
    public void CamFoot_FollowsHalfAUnitAbove()
    {
        Play("walk 3 1 2");
        Near(new(3, 1.5f, 2), Find("CamFoot").position);
    }

    [Fact]
    public void FollowPlayer_CopiesThePosition()
    {
        Play("walk 3 1 2");
        Near(new(3, 1, 2), Find("Gun").position);
    }

    [Fact]
    public void CamHead_LooksAtThePlayer()
    {
        // The mouse turn and the second walk check that the camera keeps looking at the player
        // after the rig turns and the player moves.
        Play("walk 3 1 2\nmouse 10\nwalk 4 0 4");
        Vector3 toPlayer = Find("Player").position - Find("Main Camera").position;
        Near(toPlayer * (1 / toPlayer.magnitude), Find("Main Camera").forward);
    }

    [Fact]
    public void MouseLook_TurnsAboutYOnly_AndLocksTheCursor()
    {
        Play("mouse 10");
        Near(new(0, 40, 0), Find("CamFoot").rotation.eulerAngles);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
    }

    [Fact]
    public void Cheat_LoadsTheNextScene_AndNothingOnTheLast()
    {
        // Scene 1 is the last of the two, so a second O there leaves the scene as it is.
        Play("key O\nwait 0.1");
        Assert.Equal(1, Scene);
        Program.Play("key O");
        Program.Play("wait 0.1");
        Assert.Equal(1, Scene);
    }

    [Fact]
    public void Death_ByLava_ReloadsTheSceneFiveSecondsLater()
    {
        // Walking onto the coin first scores 10 points, so the reload shows up as the points
        // dropping to 0 and the coin coming back.
        Play("walk -5 0 5\nwalk 5 0 -5\nwait 4.9");
        Assert.Equal(10, Points);
        Program.Play("wait 0.2");
        Assert.Equal(0, Points);
        Assert.NotNull(Find("Coin"));
    }

    [Fact]
    public void Death_BeforeTheReload_IsIgnored()
    {
        // The second R comes while the first death waits for its reload, so each message is
        // expected exactly once.
        string output = Play("key R\nkey R\nwait 5.2");
        Assert.Single(Regex.Matches(output, "To be continued!"));
        Assert.Single(Regex.Matches(output, "Delayed death"));
    }

    [Fact]
    public void ShakeScreen_JoltsTheCameraAndLeavesItAtRest()
    {
        // Equal, not Near, is used: after the shake the camera must return exactly to its local
        // (0, 2, -4).
        Play("key I\nwait 0.02");
        Assert.NotEqual(new Vector3(0, 2, -4), Find("Main Camera").localPosition);
        Program.Play("wait 1");
        Assert.Equal(new Vector3(0, 2, -4), Find("Main Camera").localPosition);
    }

    [Fact]
    public void Escape_Quits()
    {
        // Loop stops on the quit flag before reading show, so "totalPoint" never prints.
        string output = Play("key Escape\nshow");
        Assert.Contains("Close program!", output);
        Assert.DoesNotContain("totalPoint", output);
    }

    [Fact]
    public void Elevator_ShuttlesBetweenItsPoints()
    {
        // At (10, 0.5, 0) the player is 0.5 from the elevator, under the 1 that their two 0.5
        // radii add to, so they touch.
        Play("walk 10 0.5 0\nwait 0.5");
        Near(new(10, 5, 0), Find("Elevator").position);
        Program.Play("wait 0.5");
        Near(new(10, 0, 0), Find("Elevator").position);
    }

    [Fact]
    public void Elevator_WithoutCanReturn_StopsAtPoint2()
    {
        Play("walk 10 0.5 0\nwait 1", () => Find("Elevator").GetComponent<ElevatorScript>().canReturn = false);
        Near(new(10, 5, 0), Find("Elevator").position);
    }

    [Fact]
    public void ElevatorAndTiltingPlatform_StayStillUntilTouched()
    {
        Play("wait 1");
        Near(new(10, 0, 0), Find("Elevator").position);
        Near(new(0, 0, 0), Find("TiltingPlatform").rotation.eulerAngles);
    }

    [Fact]
    public void FallingPlatform_FallsAfterTheDelay_AndSpins()
    {
        // The second walk moves the player off again so the platform is touched only once; it
        // holds still through 1.9 s and is below -1 by 2.9 s.
        Play("walk -10 0.5 0\nwalk 0 0 0\nwait 1.9");
        Near(new(-10, 0, 0), Find("FallingPlatform").position);
        Program.Play("wait 1");
        Assert.True(Find("FallingPlatform").position.y < -1);
        Assert.NotEqual(new Vector3(0, 0, 0), Find("FallingPlatform").rotation.eulerAngles);
    }

    [Fact]
    public void FallingPlatform_WithoutTurnOnFall_DoesNotSpin()
    {
        Play("walk -10 0.5 0\nwalk 0 0 0\nwait 3", () => Find("FallingPlatform").GetComponent<FallingPlatform>().turnOnFall = false);
        Assert.True(Find("FallingPlatform").position.y < -1);
        Assert.Equal(new Vector3(0, 0, 0), Find("FallingPlatform").rotation.eulerAngles);
    }

    [Fact]
    public void RotatingPlatform_TurnsTenDegreesASecond()
    {
        // An empty command string restarts the level without playing any command, so the angle is
        // read at the start and then after 50 frames.
        Play("");
        float before = Find("RotatingPlatform").rotation.eulerAngles.y;
        Program.Play("wait 1");
        Assert.Equal(before + 10, Find("RotatingPlatform").rotation.eulerAngles.y, 0.01);
    }

    [Fact]
    public void TiltingPlatform_TiltsTowardThePlayer()
    {
        Play("walk 0 0.5 -10\nwalk 0 0 0\nwait 1");
        Near(new(1, 0, 0), Find("TiltingPlatform").rotation.eulerAngles);
    }

    [Fact]
    public void Coin_AddsTenPointsAndGoesWithItsParent()
    {
        // Both the coin and its trigger child are expected gone, because the pickup removes the
        // parent together with its children.
        Play("walk -5 0 5");
        Assert.Equal(10, Points);
        Assert.Null(Find("Coin"));
        Assert.Null(Find("CoinTrigger"));
    }

    [Fact]
    public void Gem_LeavesParticlesForThreeSeconds()
    {
        Play("walk 5 0 5\nwait 2.9");
        Assert.Null(Find("Gem"));
        Near(new(5, 0, 5), Find("Particles").position);
        Program.Play("wait 0.2");
        Assert.Null(Find("Particles"));
    }

    [Fact]
    public void Portal_LoadsScene0()
    {
        // The cheat first moves to scene 1, so loading scene 0 through the portal shows up as a
        // change of scene.
        Play("key O\nwait 0.1\nwalk -5 0 -5\nwait 0.1");
        Assert.Equal(0, Scene);
    }
}
