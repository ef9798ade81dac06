// The host's part, which the Unity engine plays for a real game: builds the scene, feeds it mouse and
// jump input read from standard input, runs its frames on the stand-in in stubs/UnityEngine and
// prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        BuildScene();
        for (string line; (line = Console.ReadLine()) != null;) Console.Write(Command(line));
    }

    /// <summary>
    /// The player on "Sphere Red" with the camera behind it, looking along +z at "Blue"; the other
    /// platforms, the enemy, the bird, the obstacles and the hazard lie around them on the ground.
    /// </summary>
    public static void BuildScene()
    {
        Body("Sphere Red", 3, 0, 0, 0, 1, new Color(1, 0, 0, 1));
        Body("Blue", 3, 0, 0, 12, 1, new Color(0, 0, 1, 1));
        // Rock blocks the line of jump to Green, and the player, wider than JumpPreview's cast, touches
        // it on the way to Orange.
        Body("Orange", 3, -8.83f, 0, 8.12f, 1, new Color(1, .5f, 0, 1));
        Body("Green", 3, -12, 0, 6, 1, new Color(0, 1, 0, 1));
        Body("Rock", 7, -6, 0, 3, 1.5f, new Color(.5f, .4f, .3f, 1));
        Body("Wall", 7, 0, .5f, -4, 1, new Color(.5f, .5f, .5f, 1));
        Body("Yellow", 3, 12, 0, 12, 1, new Color(1, 1, 0, 1));
        Body("Enemy", 6, 12, 0, 0, 1, new Color(.2f, .2f, .2f, 1)).AddComponent<Enemy>();
        Body("Purple", 3, 18, 0, 0, 1, new Color(.5f, 0, .5f, 1));
        GameObject cave = Body("Cave", 7, 0, 0, 24, 2, new Color(.3f, .3f, .3f, 1));
        Body("Nest", 3, 0, 0, 22.5f, 1, new Color(.6f, .4f, .2f, 1)).AddComponent<InsideObstacle>().Obstacle = cave;
        // The hazard lies on the line to Yellow, its zone on the line to Orange.
        KillOnContact spikes = Body("Spikes", 0, 6, 0, 6, 1, null).AddComponent<KillOnContact>();
        Body("Zone", 0, -3.31f, 0, 3.05f, .5f, null).AddComponent<DeactivateKillOnContact>().killOnContact = spikes;

        GameObject bird = Body("Bird", 3, -8, 0, 14, 1, new Color(0, 1, 1, 1));
        bird.AddComponent<Rigidbody>();
        bird.AddComponent<Bird>().transforms = new List<Transform> { Point("Waypoint 1", -8, 0, 20), Point("Waypoint 2", -14, 0, 20) };
        Point("Hedgehog", -10, 0, 0).gameObject.AddComponent<Hedgehog>();

        GameObject player = Point("Player", 0, 0, 0).gameObject;
        player.AddComponent<Player>();
        Jump jump = player.AddComponent<Jump>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<SphereCollider>().radius = .5f;
        jump.deerMeshs = Point("Deer", 0, 0, 0).gameObject;
        jump.deerMeshs.transform.parent = player.transform;
        jump.deerMeshs.SetActive(false);

        FollowObject pivot = Point("Pivot", 0, 1.5f, 0).gameObject.AddComponent<FollowObject>();
        pivot.obj = player;
        pivot.deviation = pivot.transform.position;
        jump.cameraObj = Point("Camera", 0, 0, 0).gameObject;
        jump.cameraObj.transform.parent = pivot.transform;
        jump.cameraObj.transform.localPosition = new Vector3(0, 0, -8);
        jump.cameraObj.AddComponent<CameraRotation>();
        jump.cameraObj.AddComponent<JumpPreview>().cursor = new GameObject("Cursor");
        jump.cameraObj.AddComponent<CameraCulling>();
        jump.cameraObj.AddComponent<CameraMovements>();
    }

    /// <summary>
    /// A sphere on the layer, with its own material where a colour is given: an Opaque one, and a
    /// Transparent one for CameraCulling. Material names hold no space, since CameraCulling cuts them
    /// at the first.
    /// </summary>
    public static GameObject Body(string name, int layer, float x, float y, float z, float radius, Color? color)
    {
        GameObject body = Point(name, x, y, z).gameObject;
        body.layer = layer;
        body.AddComponent<SphereCollider>().radius = radius;
        if (color is Color c)
        {
            Material opaque = (Material)Resources.Load("Materials/Opaque/" + name.Replace(" ", ""));
            ((Material)Resources.Load("Materials/Transparent/" + opaque.name)).color = c with { a = .3f };
            opaque.color = c;
            body.AddComponent<MeshRenderer>().material = opaque;
        }
        return body;
    }

    static Transform Point(string name, float x, float y, float z)
    {
        GameObject point = new GameObject(name);
        point.transform.position = new Vector3(x, y, z);
        return point.transform;
    }

    /// <summary>
    /// One line of input: "mouse DX DY" moves the mouse in the next frame, "release" releases the jump
    /// key in the next frame, "run N" runs N frames and gives the screen.
    /// </summary>
    public static string Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words is ["mouse", string dx, string dy]
            && float.TryParse(dx, NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
            && float.TryParse(dy, NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
        {
            Input.SetAxis("Mouse X", x);
            Input.SetAxis("Mouse Y", y);
            return "";
        }
        if (words is ["release"])
        {
            Input.SetKeyUp(Controls.jump);
            return "";
        }
        if (words is ["run", string n] && int.TryParse(n, out int frames) && frames >= 0)
        {
            for (int i = 0; i < frames; i++) Engine.Frame();
            return Screen();
        }
        return $"cannot read: {line}\n";
    }

    /// <summary>A line per active object: its name, position and forward, and its material's name and colour.</summary>
    static string Screen() => string.Concat(Engine.objects.Where(o => o.activeSelf).Select(o =>
    {
        MeshRenderer renderer = o.GetComponent<MeshRenderer>();
        return $"{o.name}: {o.transform.position} {o.transform.forward}"
            + (renderer ? $" {renderer.sharedMaterial.name} {renderer.sharedMaterial.color}" : "") + "\n";
    }));
}
