// Plays the engine's part: builds each scene's objects, reads typed input and runs the frames.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;

public static class Scenes
{
    static GameManager gameManager;

    /// <summary>
    /// Every object gets an AudioSource besides the given components, and the GameObject
    /// constructor adds it to World.objects. The parent is set first, so z is a world position that
    /// the stub's setter stores relative to the parent.
    /// </summary>
    static GameObject Make(string name, float z, Transform parent, params Component[] components) {
        var o = new GameObject(name);
        o.transform.parent = parent;
        o.transform.position = new Vector3(0, 0, z);
        foreach (var c in components.Append(new AudioSource())) {
            o.AddComponent(c);
        }
        return o;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static void AddPlayer(string name, bool isJoystickPlayer, float z1, float z2) {
        var player = Make(name, 0, null, new Player {
            hurtSound = Clip("hurt"), dieSound = Clip("die"), bloodParticles = new GameObject("Blood", false),
            spawnPoints = new[] { Make("Spawn", z1, null).transform, Make("Spawn", z2, null).transform }
        });
        var star = Make("Shuriken", 0, null, new Shuriken(), new Rigidbody(), new Collider());
        // The template shuriken is kept out of World.objects so it never runs Start, Update or
        // collisions in Step; a copy made with Object.Instantiate is added to the world.
        World.objects.Remove(star);
        Make("Hand", 0, player.transform, new Hand {
            fireRate = 0.5f, throwSound = Clip("throw"), shurikenPrefab = star, isJoystickPlayer = isJoystickPlayer
        });
    }

    public static void Load(string scene) {
        World.objects.Clear();
        World.sceneToLoad = null;
        if (scene == "Title") {
            Make("Title", 0, null, new StartGame());
        }
        // Any name other than CityScene ends here, so an unknown scene leaves an empty world.
        if (scene != "CityScene") {
            return;
        }
        // Kept static so Main can print the count; later loads don't reset it, so the last city's
        // manager is reported.
        gameManager = Make("GameManager", 0, null, new GameManager()).GetComponent<GameManager>();
        var towerArea = Make("TowerArea", 0, null, new Collider { isTrigger = true, radius = 3 },
            new Tower { lifepoints = 9, collapseSound = Clip("collapse") });
        towerArea.tag = "TowerArea";
        AddPlayer("Keyboard", false, 8, 10);
        AddPlayer("Joystick", true, 6, 12);
        var samurai = Make("Samurai", 25, null, new Samurai {
            target = towerArea.transform, lifepoints = 3, strength = 3, bloodParticles = new GameObject("Blood", false),
            dieSound = Clip("die"), katanaSound = Clip("katana")
        }, new NavMeshAgent(), new CapsuleCollider());
        Make("Sword", 25, samurai.transform, new Sword());
    }

    public static void Run(float seconds) {
        // Runs seconds * 50 frames of 0.02 s, rounded: 2.9 gives 145 frames and 1 gives 50.
        for (int frame = 0; frame < Math.Round(seconds * 50); frame++) {
            World.Step(0.02f);
            // Cleared after the first frame, so a key press lasts one frame however long the line
            // runs.
            Input.anyKeyDown = false;
            if (World.sceneToLoad != null) {
                Load(World.sceneToLoad);
            }
        }
    }

    static void Main() {
        Load("Title");
        for (string line; (line = Console.ReadLine()) != null;) {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // The first word must be a number in invariant format, and any word outside the four
            // allowed ones rejects the line; "1.5 Fire1 key" holds Fire1 for 75 frames with a key
            // press on the first.
            if (!float.TryParse(words.FirstOrDefault(), CultureInfo.InvariantCulture, out float seconds)
                || words.Skip(1).Except(new[] { "Fire1", "Fire2", "key", "hurt" }).Any()) {
                Console.WriteLine("cannot read: " + line);
                continue;
            }
            Input.heldAxes = words.ToHashSet();
            Input.anyKeyDown = words.Contains("key");
            if (words.Contains("hurt")) {
                // hurt applies once, before the frames run; ?. skips it when no Keyboard object
                // exists, as on the title screen.
                GameObject.Find("Keyboard")?.GetComponent<Player>().loseLife();
            }
            Run(seconds);
        }
        Console.WriteLine("killed enemies: " + (gameManager?.killedEnemies ?? 0));
    }
}
