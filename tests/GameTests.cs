using UnityEngine;
using Xunit;

// The scripts and the stand-in keep their state in statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays the example's scene through its own input lines.</summary>
public class GameTests
{
    public GameTests()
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
    static Color ColorOf(string name) => Find(name).GetComponent<MeshRenderer>().material.color;

    static void Run(int frames) => Program.Command($"run {frames}");

    /// <summary>Runs frame by frame until the player stands on the object, or gives up after max frames.</summary>
    static void RunUntilOn(string name, int max = 200)
    {
        for (int i = 0; i < max && Jump.startingObj != Find(name); i++) Run(1);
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
