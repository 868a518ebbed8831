// The example: the host's part in place of the Unity editor and its scene files. It makes the level in code,
// registers it as build scenes 0 and 1, and plays the commands read from standard input (see README.md).
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Main and the tests share these static members: Start can be called again to restart from scene
/// 0, and Loop plays commands until input ends or Application.Quit sets the quit flag.
/// </summary>
public static class Program
{
    /// <summary>
    /// The two prefabs are made once, on the first Start, and handed to every new Level; the null
    /// check in Start keeps later calls from making them or registering the scenes again.
    /// </summary>
    static GameObject bullet, particles;

    public static void Main()
    {
        Start();
        Loop();
    }

    // Prefabs are made before the first scene loads, so they stay out of every scene.
    public static void Start()
    {
        if (bullet == null)
        {
            bullet = Make("Bullet", 0, 0, 0, true);
            bullet.AddComponent<Rigidbody>().useGravity = false;
            bullet.AddComponent<BulletScript>();
            particles = Make("Particles", 0, 0, 0);
            // The same Level method is registered twice, so build indices 0 and 1 make the same
            // level and sceneCountInBuildSettings becomes 2.
            SceneManager.scenes.Add(Level);
            SceneManager.scenes.Add(Level);
        }
        // Cleared so that Loop runs again after an earlier run quit.
        Application.quit = false;
        SceneManager.LoadScene(0);
        // LoadScene only records the index; this step builds the level and runs each script's
        // Start, FixedUpdate and Update once, so the level is live before the first command.
        Engine.Step();
    }

    public static void Loop()
    {
        string line;
        while (!Application.quit && (line = Console.ReadLine()) != null) Play(line);
    }

    // Each command plays one frame, but wait plays that many seconds and show plays none.
    public static void Play(string line)
    {
        // An empty or blank line gives no words, so words[0] throws and is reported like any other
        // unreadable command.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        try
        {
            switch (words[0])
            {
                case "walk":
                    GameObject.FindGameObjectWithTag("Player").transform.position =
                        new Vector3(float.Parse(words[1]), float.Parse(words[2]), float.Parse(words[3]));
                    break;
                // Enum.Parse is case-sensitive here: "key o" fails to parse and is reported.
                case "key": Input.keys.Add(Enum.Parse<KeyCode>(words[1])); break;
                case "click": Input.click = true; break;
                case "mouse": Input.mouseX = float.Parse(words[1]); break;
                // For example, wait 0.5 gives 0.5 / 0.02 = 25 frames; rounding absorbs float error
                // such as 0.1 / 0.02 landing just under 5, and a negative wait plays no frames.
                case "wait": frames = (int)MathF.Round(float.Parse(words[1]) / Time.fixedDeltaTime); break;
                case "show": frames = 0; Show(); break;
                default: throw new FormatException();
            }
        }
        catch (Exception)
        {
            Console.WriteLine("Can't read: " + line);
            return;
        }
        // The frames run after the input is set, so that frame's scripts see it; Engine.Step then
        // clears the input, so it lasts one frame only.
        for (; frames > 0; frames--) Engine.Step();
    }

    static void Show()
    {
        var controller = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControllerScript>();
        Console.WriteLine($"scene {SceneManager.GetActiveScene().buildIndex}, totalPoint {controller.totalPoint}, cursor {Cursor.lockState}");
        foreach (GameObject o in Engine.objects)
        {
            Vector3 p = o.transform.position, r = o.transform.rotation.eulerAngles;
            Console.WriteLine($"{o.name} ({p.x:F2}, {p.y:F2}, {p.z:F2}) ({r.x:F1}, {r.y:F1}, {r.z:F1})");
        }
    }

    // With trigger set, the object gets a collider that is a trigger or not.
    static GameObject Make(string name, float x, float y, float z, bool? trigger = null, string tag = null, Transform parent = null)
    {
        var o = new GameObject(name) { tag = tag };
        // The parent is set before localPosition, so x, y, z are relative to it: Main Camera at
        // (0, 2, -4) under CamFoot at (0, 0.5, 0) stands at (0, 2.5, -4) in the world.
        o.transform.parent = parent;
        o.transform.localPosition = new Vector3(x, y, z);
        // A null trigger adds no collider at all, so the object can never be touched.
        if (trigger != null) o.AddComponent<Collider>().isTrigger = trigger.Value;
        return o;
    }

    // Everything stands apart, so that nothing touches by chance.
    static void Level()
    {
        GameObject player = Make("Player", 0, 0, 0, false, "Player");
        // Commands move the player with walk, so gravity is off to keep it where it is put.
        player.AddComponent<Rigidbody>().useGravity = false;

        GameObject rig = Make("CamFoot", 0, 0.5f, 0);
        rig.AddComponent<CamFoot>().playerTransform = player.transform;
        rig.AddComponent<CamMouseLook>();
        Make("Main Camera", 0, 2, -4, null, "MainCamera", rig.transform).AddComponent<CamHead>().playerTransform = player.transform;

        GameObject gun = Make("Gun", 0, 0, 0);
        gun.AddComponent<FollowPlayer>().playerTransform = player.transform;
        gun.AddComponent<AudioSource>();
        var shoot = gun.AddComponent<ShootScript>();
        shoot.bullet = bullet;
        shoot.camFootTransform = rig.transform;

        GameObject gameController = Make("GameController", 0, 0, -20, null, "GameController");
        gameController.AddComponent<GameControllerScript>();
        gameController.AddComponent<CheatScript>();

        Make("Enemy", 0, 0, 3, false, "Enemy");

        var elevator = Make("Elevator", 10, 0, 0, false).AddComponent<ElevatorScript>();
        elevator.point1 = Make("Point1", 10, 0, 0).transform;
        elevator.point2 = Make("Point2", 10, 5, 0).transform;
        elevator.canReturn = true;

        Make("FallingPlatform", -10, 0, 0, false).AddComponent<FallingPlatform>().turnOnFall = true;
        Make("RotatingPlatform", 0, 0, 10).AddComponent<RotatingPlatform>();
        Make("TiltingPlatform", 0, 0, -10, false).AddComponent<imp>().playerTransform = player.transform;
        Make("Gem", 5, 0, 5, true).AddComponent<PickupScript>().particles = particles;
        // The coin itself has no collider; its trigger child at local (0, 0, 0) stands at (-5, 0,
        // 5) and goes with it when Engine.Remove removes the coin's children.
        Make("CoinTrigger", 0, 0, 0, true, null, Make("Coin", -5, 0, 5).transform).AddComponent<PickupPoint>();
        Make("Lava", 5, 0, -5, false).AddComponent<DeathTouchScript>();
        Make("Portal", -5, 0, -5, true).AddComponent<PortalScript>();
    }
}
