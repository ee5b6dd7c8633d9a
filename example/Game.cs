/*
 * Runs the game from typed commands. Main passes each console line to Run until input ends or
 * Application.quitting is set, and prints any exception's message instead of stopping. Run turns a
 * command into Input state or a direct call on a menu or object, then advances the engine by fixed
 * 0.02-second frames and clears one-shot input afterwards. Begin registers Menu and Level as the
 * builders for build indexes 0 and 1 and requests index 0. Engine.Frame builds a requested scene
 * only at the end of a frame. Menu, Level and Guard create their objects with Make and their
 * templates with Prefab, and hand each script its references.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using static System.Console;

// The Unity player's part: the two scenes as the editor wired them, the frames, and the player's input as typed commands.
public static class Game
{
    public static void Main()
    {
        Begin();
        string line;
        // ReadLine gives null at end of input, which ends the loop just as a quit does.
        while (!Application.quitting && (line = ReadLine()) != null)
        {
            // A malformed command, such as "mouse 5" with no second number, throws inside Run and
            // is only reported, so play continues.
            try { Run(line); }
            catch (System.Exception e) { WriteLine(e.Message); }
        }
    }

    public static void Begin()
    {
        // Array position is the build index, so LoadScene(0) builds Menu and LoadScene(1) builds
        // Level.
        SceneManager.builders = new System.Action[] { Menu, Level };
        SceneManager.LoadScene(0);
        // A zero-length frame carries out the pending load at its end without advancing time. The
        // menu's objects then exist, but none has had Start called yet.
        Engine.Frame(0);
    }

    public static void Run(string line)
    {
        var w = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // The repeat count comes from the second word, or is 1 when that word is missing or not an
        // integer. For example, "w 10" gives 10 and "w x" gives 1.
        int n = w.Length > 1 && int.TryParse(w[1], out var k) ? k : 1;
        switch (w[0])
        {
            case "w": case "s": case "a": case "d":
                // w gives Vertical +1, s gives Vertical -1, d gives Horizontal +1 and a gives
                // Horizontal -1.
                Input.axes[w[0] is "w" or "s" ? "Vertical" : "Horizontal"] = w[0] is "w" or "d" ? 1 : -1;
                Frames(n);
                // The axes are cleared after the frames so the key counts as held only during
                // those n frames.
                Input.axes.Clear();
                break;
            case "wait": Frames(n); break;
            case "mouse":
                Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0);
                Frames(1);
                break;
            case "rclick":
                // Engine.Frame resets Input.key to None at the end of every frame, so the right
                // click is seen for exactly one frame.
                Input.key = KeyCode.Mouse1;
                Frames(1);
                break;
            case "click":
                // The remaining words are rejoined with single spaces, so names such as "Broken
                // Wall" can be clicked.
                var name = string.Join(" ", w.Skip(1));
                // Only active objects match. Among those, the first in creation order with exactly
                // that name is used.
                var o = Engine.objects.FirstOrDefault(x => x.activeInHierarchy && x.name == name);
                if (o == null) WriteLine($"{name} is not on screen");
                else { Engine.Send(o, "OnMouseDown"); Frames(1); }
                break;
            case "play": Button<MainMenu>(m => m.PlayGame()); break;
            case "retry": Button<GameOverMenu>(m => m.retry()); break;
            case "quit":
                // FindObjectOfType only sees active objects, so the main menu takes precedence
                // whenever it is on screen.
                if (Object.FindObjectOfType<MainMenu>() != null) Button<MainMenu>(m => m.QuitGame());
                else Button<GameOverMenu>(m => m.QuitGame());
                break;
            case "show":
                foreach (var x in Engine.objects.Where(x => x.activeInHierarchy))
                {
                    var p = x.transform.position;
                    // The line holds the name, x, y and z to two decimals, and the heading in
                    // whole degrees. A disabled Light adds " off".
                    WriteLine($"{x.name} {p.x:0.##} {p.y:0.##} {p.z:0.##} {Heading(x.transform):0}{(x.GetComponent<Light>()?.enabled == false ? " off" : "")}");
                }
                break;
            default: WriteLine($"unknown command: {line}"); break;
        }
    }

    /// <summary>
    /// Returns the compass heading of the transform's forward vector around the y axis. +z gives 0
    /// and +x gives 90. For -x, Atan2(-1, 0) gives -90°, and (-90 + 360) % 360 gives 270, so every
    /// result falls in 0 to 360.
    /// </summary>
    public static float Heading(Transform t)
    {
        var f = t.rotation * Vector3.forward;
        return (Mathf.Atan2(f.x, f.z) * Mathf.Rad2Deg + 360) % 360;
    }

    static void Frames(int n)
    {
        // Each frame is 0.02 s, so "wait 150" is three seconds. Frames stop early once a quit is
        // requested.
        for (int i = 0; i < n && !Application.quitting; i++) Engine.Frame(0.02f);
    }

    static void Button<T>(System.Action<T> press) where T : Component
    {
        // A menu that is inactive is not found, so it counts as not on screen.
        var menu = Object.FindObjectOfType<T>();
        if (menu == null) WriteLine("that button is not on screen");
        else { press(menu); Frames(1); }
    }

    /// <summary>
    /// Position is set before parenting, and setting a parent does not move the object, so x and z
    /// are world coordinates even for children. A radius of 0 gives no collider.
    /// </summary>
    static GameObject Make(string name, float x, float z, float radius = 0, string tag = "Untagged", GameObject parent = null)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, 0, z);
        o.transform.parent = parent?.transform;
        if (radius > 0) o.AddComponent<Collider>().radius = radius;
        return o;
    }

    /// <summary>
    /// Removed from the engine's list right after creation, so it gets no Start or Update, cannot
    /// be clicked or found, and serves only as a template to copy.
    /// </summary>
    static GameObject Prefab(string name)
    {
        var o = new GameObject(name);
        Engine.objects.Remove(o);
        return o;
    }

    static void Menu()
    {
        var cam = Make("Main Camera", 0, -10, tag: "MainCamera");
        cam.AddComponent<Camera>();
        cam.AddComponent<RotateCamera>();
        var center = Make("Center", 0, 0, 1);
        center.AddComponent<spin>().destroyedVersion = Prefab("Broken Center");
        Make("Main Menu", 0, 0).AddComponent<MainMenu>().center = center;
        // The first three blocks get a Rigidbody and can be pushed. The fourth has none, so
        // nothing moves it.
        Make("Block", 3, 0, 0.5f).AddComponent<Rigidbody>();
        Make("Block", -3, 0, 0.5f).AddComponent<Rigidbody>();
        Make("Block", 0, 3, 0.5f).AddComponent<Rigidbody>();
        Make("Block", 0, -3, 0.5f);
    }

    static void Level()
    {
        var player = Make("Player", 0, 0, 0.5f, "Player");
        player.AddComponent<Rigidbody>();
        player.AddComponent<playerController>().destroyedVersion = Prefab("Player Debris");
        var head = Make("Head", 0, 0, parent: player);
        var look = head.AddComponent<LookAtMouse>();
        look.headLamp = Make("Headlamp", 0, 0.3f, parent: head);
        look.fovCone = Make("FOV Cone", 0, 2, parent: head);
        Make("Focal Point", 0, 0).AddComponent<FocalPointPos>().player = player;
        // The position from Make is overwritten with one 10 units up and 6 behind the origin. The
        // tests expect the camera to keep that offset from the player.
        var cam = Make("Main Camera", 0, -6, tag: "MainCamera");
        cam.transform.position = new Vector3(0, 10, -6);
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraController>().player = player;
        var sky = Make("Directional Light", 0, 0).AddComponent<Light>();
        Make("Wall", 0, 3, 1).AddComponent<DestroyObject>().destroyedVersion = Prefab("Broken Wall");
        Make("Ruby", 0, 5, 0.5f).AddComponent<StealRuby>().destroyedVersion = Prefab("Ruby Burst");
        var goal = Make("Goal", 0, -3, 1);
        goal.AddComponent<Goal>();
        // A trigger collider makes an overlap send OnTriggerEnter instead of OnCollisionEnter.
        goal.GetComponent<Collider>().isTrigger = true;
        var manager = Make("Game Manager", 0, 0).AddComponent<GameManager>();
        manager.guard0 = Guard("Guard0", player, 8, -4, 8, 6);
        manager.guard1 = Guard("Guard1", player, 3, 8, -3, 8);
        manager.guard2 = Guard("Guard2", player, -3, 10, 3, 10);
        manager.guard3 = Guard("Guard3", player, 0, 9, 0, 12);
        manager.gameOverMenu = Make("Game Over Menu", 0, 0);
        manager.victoryMenu = Make("Victory Menu", 0, 0);
        foreach (var menu in new[] { manager.gameOverMenu, manager.victoryMenu })
        {
            menu.AddComponent<GameOverMenu>();
            // While inactive, these menus get no Start or Update and are invisible to
            // FindObjectOfType and to the click command.
            menu.SetActive(false);
        }
        manager.directionalLight = sky;
    }

    // Patrols between two waypoints, starting at the first.
    static GameObject Guard(string name, GameObject player, float x, float z, float x2, float z2)
    {
        var g = Make(name, x, z, 0.5f, "guard");
        // Guards start inactive, so they do nothing until something activates them.
        g.SetActive(false);
        var ai = g.AddComponent<GuardAI>();
        // passiveSpeed is read straight after AddComponent, so this is the field's initial value,
        // before GuardAI's Start runs.
        g.AddComponent<NavMeshAgent>().speed = ai.passiveSpeed;
        // The waypoints are bare Transforms belonging to no GameObject, so they never appear in
        // the scene.
        ai.points = new[] { new Transform { position = new Vector3(x, 0, z) }, new Transform { position = new Vector3(x2, 0, z2) } };
        ai.alertedLight = Make("alert light", x, z, parent: g);
        ai.passiveLight = Make("passive light", x, z, parent: g);
        // Four laser children, each with a ParticleSystem, are placed at the guard and move with
        // it as children.
        var lasers = Enumerable.Range(0, 4).Select(i => Make("Laser", x, z, parent: g).AddComponent<ParticleSystem>()).ToArray();
        (ai.lazer0, ai.lazer1, ai.lazer2, ai.lazer3) = (lasers[0], lasers[1], lasers[2], lasers[3]);
        ai.player = player;
        return g;
    }
}
