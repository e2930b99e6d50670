// The start: does the engine's part for the scripts in src/. It builds the menu level and the game
// level in code with every script joined, plays the input typed on stdin frame by frame, and prints
// what the screen shows as text.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Game
{
    /// <summary>
    /// Load looks levels up by these names with First, so a name not registered below throws
    /// InvalidOperationException.
    /// </summary>
    public const string Menu = "MainMenu", Level = "Flight";

    /// <summary>
    /// Runs once, before Start or Run is first called, so the two levels are registered only once
    /// however many times tests restart them. This order fixes the indexes that
    /// Application.LoadLevel(int) reads: 0 is the menu and 1 the flight level.
    /// </summary>
    static Game()
    {
        Engine.levels.Add((Menu, BuildMenu));
        Engine.levels.Add((Level, BuildLevel));
    }

    public static void Start(string level) => Engine.Start(level);

    static GameObject Make(string name, string tag, Vector3 position, params Type[] components)
    {
        var g = new GameObject(name, components) { tag = tag };
        g.transform.position = position;
        return g;
    }

    /// <summary>
    /// Size is the box's full extent on each axis and Collide halves it, so the bullet's box
    /// reaches 0.025, 0.025 and 0.05 from its centre.
    /// </summary>
    static GameObject Solid(GameObject g, float x, float y, float z)
    {
        ((BoxCollider)g.AddComponent(typeof(BoxCollider))).size = new(x, y, z);
        return g;
    }

    /// <summary>
    /// The parent is set first, so the offset is taken in the parent's turned frame. Engine.Add
    /// reaches the child through transform.children, so it is never returned.
    /// </summary>
    static GameObject Child(GameObject parent, string name, Vector3 localPosition, params Type[] components)
    {
        var g = new GameObject(name, components);
        g.transform.SetParent(parent.transform);
        g.transform.localPosition = localPosition;
        return g;
    }

    static GameObject[] BuildMenu()
    {
        var menu = new GameObject("menu", typeof(MainMenu)).GetComponent<MainMenu>();
        menu.s1 = new GUISkin();
        menu.logoTex = new Texture { name = "logo (blank placeholder)" };
        return new[] { new GameObject("camera", typeof(Camera)) { tag = "MainCamera" }, menu.gameObject };
    }

    // The player flies at z -9.5, in front of the camera; its bullets vanish past z -4. Enemies come
    // from z 5 toward the camera, and those that follow the player far to the right meet the kill zone.
    static GameObject[] BuildLevel()
    {
        // Prefabs, here and below, are never returned. They stay out of Engine.objects, get no
        // messages or collisions, and serve only as originals for Instantiate.
        GameObject Effect(string name) => Make(name, "Untagged", Vector3.zero, typeof(destroyObjectafterxseconds));
        GameObject smoke = Effect("smoke"), explosion = Effect("explosion"), shockwave = Effect("shockwave");
        // Only for objects built with a healthScript: GetComponent gives null otherwise, and the
        // first assignment throws.
        void Effects(GameObject g)
        {
            var health = g.GetComponent<healthScript>();
            health.explosionPrefab = explosion;
            health.shockwave = shockwave;
            health.smoke = smoke;
        }

        var bullet = Solid(Make("bullet", "PlayerBullet", Vector3.zero, typeof(bulletScript)), 0.05f, 0.05f, 0.1f);
        bullet.GetComponent<bulletScript>().smoke = smoke;
        var missile = Solid(Make("missile", "seeker", Vector3.zero, typeof(seeker)), 0.06f, 0.06f, 0.1f);
        missile.GetComponent<seeker>().smoke = smoke.transform;
        var facingCamera = Quaternion.Euler(0, 180, 0);
        var enemy = Solid(Make("enemy", "enemy", Vector3.zero, typeof(EnemyPlaneAI), typeof(healthScript)), 0.4f, 0.15f, 0.3f);
        enemy.transform.rotation = facingCamera;
        var ai = enemy.GetComponent<EnemyPlaneAI>();
        ai.bullet = Solid(Make("enemy bullet", "EnemyBullet", Vector3.zero, typeof(enemyBullet)), 0.05f, 0.05f, 0.1f);
        // Set after the enemy is turned, so local x -0.15 lands at world x +0.15 from it, and the
        // right gun lands at -0.15.
        ai.leftGunPosition = Child(enemy, "left gun", new(-0.15f, 0, 0)).transform;
        ai.rightGunPosition = Child(enemy, "right gun", new(0.15f, 0, 0)).transform;
        Effects(enemy);

        var hud = Make("hud", "GUI", Vector3.zero, typeof(scrollGuiContainer));
        Child(hud, "health", new(0.02f, 0.95f, 0), typeof(GUIText), typeof(healthDisplay)).GetComponent<healthDisplay>().s1 = new GUISkin();
        Child(hud, "distance", new(0.6f, 0.95f, 0), typeof(GUIText), typeof(distanceTravelled));
        Child(hud, "destroyed", new(0.02f, 0.9f, 0), typeof(GUIText), typeof(score));
        Child(hud, "missile icon", new(0.05f, 0.1f, 0), typeof(hideMIssibleGui));

        var player = Solid(Make("player", "Player", new(0, 1.5f, -9.5f), typeof(playerPlaneControl), typeof(healthScript), typeof(AudioSource)), 0.3f, 0.1f, 0.08f);
        var control = player.GetComponent<playerPlaneControl>();
        control.bullet = bullet;
        control.seeker = missile;
        control.shootaudio = player.GetComponent<AudioSource>();
        // The player is not turned, so these gun points sit 0.08 either side of it in world x.
        control.leftGunPos = Child(player, "left gun", new(-0.08f, 0, 0)).transform;
        control.rightGunPos = Child(player, "right gun", new(0.08f, 0, 0)).transform;
        Effects(player);

        var spawner = Make("enemy spawner", "Untagged", new(0, 1.5f, 5), typeof(enemyGenerator), typeof(Renderer));
        spawner.transform.rotation = facingCamera;
        spawner.GetComponent<enemyGenerator>().enemyprefab = enemy;
        // Only these seven objects and their children enter the level, in this order, which is
        // also the order in which Frame sends their scripts messages. The kill zone's box is
        // centred at (2, 1.5, -2) and is 2 × 3 × 22, so it covers x 1 to 3, y 0 to 3 and z -13 to
        // 9.
        return new[]
        {
            Make("camera", "MainCamera", new(0, 1.668984f, -13), typeof(Camera), typeof(cameraScript)), hud, player, spawner,
            Make("terrain", "Untagged", new(0, 0, 35), typeof(terrianMovement)), Make("terrain", "Untagged", new(0, 0, -5), typeof(terrianMovement)),
            Solid(Make("kill zone", "Untagged", new(2, 1.5f, -2), typeof(DestroyObjects)), 2, 3, 22),
        };
    }

    // Runs one line of input: the frames it names (1 unless a number is given), holding its keys
    // (as KeyCode spells them), "click X Y" (mouse button 0 at a point in the GUI's coordinates),
    // "mouse1", "tilt Y" (Input.acceleration.y) and "touch X Y". Each line is a fresh press.
    public static bool Run(string line)
    {
        // Built afresh for each line, so any key the line does not name counts as released.
        var held = new HashSet<KeyCode>();
        var touches = new List<Touch>();
        Vector3 mouse = default, tilt = default;
        int frames = 1;
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            for (int i = 0; i < words.Length; i++)
                if (int.TryParse(words[i], out int n))
                    frames = n;
                else if (words[i] == "click")
                {
                    held.Add(KeyCode.Mouse0);
                    // ++i takes the next words. A missing word throws IndexOutOfRangeException and
                    // a word that is not a number throws FormatException; both are caught below.
                    mouse = new(float.Parse(words[++i]), float.Parse(words[++i]), 0);
                }
                else if (words[i] == "mouse1")
                    held.Add(KeyCode.Mouse1);
                else if (words[i] == "tilt")
                    tilt.y = float.Parse(words[++i]);
                else if (words[i] == "touch")
                    touches.Add(new Touch { position = new(float.Parse(words[++i]), float.Parse(words[++i])) });
                else
                    held.Add(Enum.Parse<KeyCode>(words[i]));
        }
        catch (Exception e) when (e is ArgumentException or FormatException or IndexOutOfRangeException)
        {
            Console.WriteLine($"cannot read \"{line}\": {e.Message} The line is skipped.");
            return false;
        }
        // Input is set only after the whole line has been read, so a rejected line changes
        // nothing.
        Input.held = held;
        // Emptying before makes every key on this line newly pressed on its first frame, even if
        // the previous line held it. GetKeyDown and GUI.Button therefore see a fresh press.
        Input.before = new();
        Input.mousePosition = mouse;
        Input.acceleration = tilt;
        Input.touches = touches.ToArray();
        // Frames after one that quits are not played.
        for (int f = 0; f < frames && !Engine.quit; f++)
            Engine.Frame();
        return true;
    }

    static void Print()
    {
        Console.WriteLine($"frame {Time.frameCount} level {Application.loadedLevelName} time {Time.time:0.00} timeScale {Time.timeScale}");
        foreach (var d in Engine.drawn)
            Console.WriteLine("  draw " + d);
        // Objects with nothing but their Transform, such as gun points, are not listed.
        foreach (var g in Engine.objects.Where(g => g.components.Count > 1))
            Console.WriteLine($"  {g.name} [{g.tag}] at {g.transform.position} turned {g.transform.rotation.eulerAngles}"
                + (g.GetComponent<GUIText>() is { } text ? $" \"{text.text}\"" : "")
                + (g.GetComponent<Renderer>() is { enabled: false } ? " hidden" : "")
                + (g.GetComponent<AudioSource>() is { isPlaying: true } ? " sound playing" : ""));
    }

    public static void Main()
    {
        Start(Menu);
        Print();
        // A line that Run rejects gets no listing.
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
            if (Run(line))
                Print();
        if (Engine.quit)
            Console.WriteLine("quit");
    }
}
