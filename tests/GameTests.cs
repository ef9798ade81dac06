using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The scripts and the stand-in keep their state in statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays the example's scene through its own input lines.</summary>
public class GameTests
{
    public GameTests() => NewScene();

    static void NewScene()
    {
        Engine.Clear();
        Jump.isJumping = false;
        Jump.isJumpPreview = true;
        Jump.startingObjObstacle = null;
        JumpPreview.target = null;
        Program.BuildScene();
    }

    static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);
    static Transform Player => Find("Player").transform;
    static Material MaterialOf(string name) => Find(name).GetComponent<MeshRenderer>().sharedMaterial;
    static Color ColorOf(string name) => MaterialOf(name).color;

    static void Run(int frames) => Program.Command($"run {frames}");

    /// <summary>Runs frame by frame until the player stands on the object, or gives up after max frames.</summary>
    static void RunUntilOn(string name, int max = 200)
    {
        for (int i = 0; i < max && Jump.startingObj != Find(name); i++) Run(1);
    }

    /// <summary>Turns the camera by mouse until its centre points at the object.</summary>
    static void Aim(string name)
    {
        Transform pivot = Find("Pivot").transform;
        Vector3 to = Find(name).transform.position - pivot.position, now = pivot.forward;
        float Yaw(Vector3 v) => MathF.Atan2(v.x, v.z) * 180 / MathF.PI;
        float Pitch(Vector3 v) => -MathF.Asin(v.normalized.y) * 180 / MathF.PI;
        float turn = (Yaw(to) - Yaw(now) + 540) % 360 - 180;
        Program.Command(FormattableString.Invariant($"mouse {turn / Controls.sensitivity} {(Pitch(now) - Pitch(to)) / Controls.sensitivity}"));
        Run(1);
    }

    static void JumpTo(string name, int frames)
    {
        Aim(name);
        Program.Command("release");
        Run(frames);
    }

    [Fact]
    public void StartAimsJumpsAndLands()
    {
        Program.Command("run 5");
        Assert.Same(Find("Blue"), JumpPreview.target);
        Assert.Equal(Color.white, ColorOf("Blue"));

        Program.Command("release");
        RunUntilOn("Blue", 60);
        Assert.Same(Find("Blue"), Jump.startingObj);
        Assert.Equal(0, Vector3.Distance(Find("Blue").transform.position, Player.position), 3);
        Assert.Null(JumpPreview.target);
    }

    [Fact]
    public void AimPicksTheReachablePlatformNearestTheCentre()
    {
        Run(2);
        // Nest, behind Blue, is nearer the centre but over 20 from Sphere Red.
        Assert.Same(Find("Blue"), JumpPreview.target);
        Assert.True(Find("Cursor").activeSelf);

        Aim("Orange");
        Assert.Same(Find("Orange"), JumpPreview.target);
        Assert.Equal(Color.white, ColorOf("Orange"));
        Assert.Equal(new Color(0, 0, 1, 1), ColorOf("Blue"));

        Aim("Green");
        Assert.Null(JumpPreview.target); // behind Rock
        // Spikes by one end of the line hide Rock from the cast that starts there; the other still meets it.
        foreach (float x in new[] { -10f, -2.5f })
        {
            Find("Spikes").transform.position = new Vector3(x, 0, -x / 2);
            Run(1);
            Assert.Null(JumpPreview.target);
        }

        // In front of the camera, but on its side of Sphere Red.
        Find("Blue").transform.position = new Vector3(2, 0, -4);
        Aim("Nest");
        Assert.Null(JumpPreview.target);

        // Blue's sphere holds the start of the cast from Sphere Red, which then meets nothing: Blue is
        // aimed, and taken over as it touches the player.
        Find("Blue").transform.position = new Vector3(0, 0, .5f);
        Run(1);
        Assert.Same(Find("Blue"), Jump.startingObj);
    }

    [Fact]
    public void JumpTakesOverTheTargetAlone()
    {
        Aim("Green");
        Program.Command("release");
        Run(10);
        Assert.True(Jump.isJumpPreview);
        Assert.Equal(Vector3.zero, Player.position);

        // The line to Purple passes through Enemy.
        JumpTo("Purple", 5);
        Assert.True(Find("Deer").activeSelf);
        Assert.False(Find("Cursor").activeSelf);
        RunUntilOn("Purple");
        Assert.Same(Find("Purple"), Jump.startingObj);
        Assert.False(Find("Deer").activeSelf);
        Assert.True(Jump.isJumpPreview);
        Assert.Null(JumpPreview.target);
        Assert.Equal(new Color(.5f, 0, .5f, 1), ColorOf("Purple"));
        Assert.True(Find("Enemy").activeSelf); // only flown past
    }

    [Fact]
    public void FlyingIntoAnObstacleRespawnsOnSphereRed()
    {
        JumpTo("Orange", 5);
        Assert.True(Jump.isJumping);
        Run(60);
        Assert.Same(Find("Sphere Red"), Jump.startingObj);
        Assert.Equal(Vector3.zero, Player.position);
    }

    [Fact]
    public void HazardKillsUntilItsZoneIsPassed()
    {
        JumpTo("Yellow", 80);
        Assert.Same(Find("Sphere Red"), Jump.startingObj);
        JumpTo("Orange", 60); // through the zone, then killed by Rock
        Assert.Same(Find("Sphere Red"), Jump.startingObj);
        JumpTo("Yellow", 0);
        RunUntilOn("Yellow");
        Assert.Same(Find("Yellow"), Jump.startingObj);
    }

    [Fact]
    public void ObstacleSparesThePlatformInsideItAndHalfASecondAfter()
    {
        Program.Command("release");
        RunUntilOn("Blue");
        JumpTo("Nest", 0);
        RunUntilOn("Nest");
        Run(5);
        Assert.Same(Find("Nest"), Jump.startingObj); // inside Cave, alive

        JumpTo("Blue", 10);
        Player.position = new Vector3(0, 0, 25); // back into Cave within 0.5 s
        Run(1);
        Assert.True(Jump.isJumping);
        Run(20);
        Player.position = new Vector3(0, 0, 25);
        Run(1);
        Assert.Same(Find("Sphere Red"), Jump.startingObj);
    }

    [Fact]
    public void EnemyIsGoneOnceThePlayerLeavesIt()
    {
        GameObject enemy = Find("Enemy");
        JumpTo("Enemy", 0);
        RunUntilOn("Enemy");
        Run(5);
        Assert.True(enemy.activeSelf);
        JumpTo("Purple", 10);
        Assert.False(enemy.activeSelf);
    }

    [Fact]
    public void CameraCullingFadesWhatHidesThePlayer()
    {
        Run(2);
        Assert.Same(Resources.Load("Materials/Transparent/Wall"), MaterialOf("Wall"));
        Assert.Same(Resources.Load("Materials/Opaque/SphereRed"), MaterialOf("Sphere Red"));
        int made = Material.made;
        Run(10);
        Assert.Equal(made, Material.made); // swapped each step, not copied

        Program.Command("mouse 18 0"); // the camera swings round to the side
        Run(2);
        Assert.Same(Resources.Load("Materials/Opaque/Wall"), MaterialOf("Wall"));

        Program.Command("mouse 0 -10"); // looking down at Sphere Red
        Run(2);
        Assert.Same(Resources.Load("Materials/Transparent/SphereRed"), MaterialOf("Sphere Red"));
    }

    [Fact]
    public void MouseOrbitsTheCameraPivotThatFollowsThePlayer()
    {
        Transform pivot = Find("Pivot").transform;
        Program.Command("mouse 2 -1");
        Run(1);
        Assert.Equal(0, Vector3.Distance(Quaternion.Euler(5, 10, 0) * Vector3.forward, pivot.forward), 4);
        Assert.False(Cursor.visible);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

        Program.Command("release");
        Run(10);
        Assert.Equal(new Vector3(0, 1.5f, 0), pivot.position - Player.position);
    }

    [Fact]
    public void MoveForwardTakesTheCameraAlongItsForward()
    {
        Transform camera = Find("Camera").transform;
        Run(1);
        Vector3 end = camera.position + camera.forward * 10;
        CameraMovements movements = camera.GetComponent<CameraMovements>();
        movements.StartCoroutine(movements.MoveForward(10));
        Run(60);
        Assert.Equal(0, Vector3.Distance(end, camera.position), 3);
    }

    [Fact]
    public void BirdCarriesThePlayerBackAndForthOrRound()
    {
        JumpTo("Bird", 20);
        Transform bird = Find("Bird").transform;
        Assert.Equal(0, Vector3.Distance((bird.position - Player.position).normalized, Player.forward), 3); // homing
        RunUntilOn("Bird");
        Vector3 from = Player.position;
        Run(10);
        Assert.Equal(bird.position, Player.position);
        Assert.True(Vector3.Distance(from, Player.position) > 1);

        NewScene();
        Assert.Equal(new[] { 0, 1, 2, 1, 0, 1 }, BirdPath());
        NewScene();
        Find("Bird").GetComponent<Bird>().isCircle = true;
        Assert.Equal(new[] { 0, 1, 2, 0, 1, 2 }, BirdPath());
    }

    /// <summary>The bird's start and waypoints, numbered 0 to 2, in the order it passes them in 170 frames.</summary>
    static List<int> BirdPath()
    {
        Transform bird = Find("Bird").transform;
        Vector3[] points = { bird.position, Find("Waypoint 1").transform.position, Find("Waypoint 2").transform.position };
        List<int> path = new List<int>();
        for (int frame = 0; frame < 170; frame++, Run(1))
            for (int i = 0; i < points.Length; i++)
                if (Vector3.Distance(bird.position, points[i]) < .3f && (path.Count == 0 || path[^1] != i)) path.Add(i);
        return path;
    }

    [Fact]
    public void HedgehogTurnsItsBackToThePlayerAndRests()
    {
        Transform hedgehog = Find("Hedgehog").transform; // its back starts 90° from the player
        Run(320);
        Assert.InRange(Vector3.SignedAngle(-hedgehog.forward, Player.position - hedgehog.position, Vector3.up), -5, 5);
        Vector3 rest = hedgehog.forward;
        Run(20);
        Assert.Equal(rest, hedgehog.forward);
    }
}
