// Does the engine's part for the scripts: builds the scene a scene file would hold, calls the
// scripts' event methods frame by frame and feeds them keys, tilt and the body's speed.
using System;
using System.Globalization;
using UnityEngine;

public class Game {
    public GameObject Ensemble, Body, Smoke, Camera;
    public GameObject[] Wheels;
    public Move_main Move;
    public telterel_move Scroll;
    MonoBehaviour[] scripts;

    public Game() => Load();

    // Builds the scene anew, then runs every script's Awake, Main and Start.
    public void Load() {
        // GameObject.scene is static and Find takes its first match, so objects of an earlier
        // build left in it would be found ahead of the new ones.
        GameObject.scene.Clear();
        // Left set, Frame would reload the scene after every later frame.
        Application.requestedLevel = null;
        Time.deltaTime = 0.02f;
        Ensemble = new GameObject("Ensemble");
        Body = new GameObject("Body");
        Body.AddComponent<Rigidbody>();
        // Held in no field, only by name in the scene; the tests expect the body's centre of mass
        // at y -0.5 after a frame.
        new GameObject("CoM").transform.localPosition = new Vector3(0, -0.5f, 0);
        Smoke = new GameObject("Smoke");
        Smoke.AddComponent<ParticleAnimator>();
        // Index 0 is the back wheel and 1 the front; the tests and Main read them by index.
        Wheels = new[] { Wheel("WheelBack", 0.5f), Wheel("WheelFront", 0.25f) };
        Move = Ensemble.AddComponent<Move_main>();
        Move.Car = Body;
        Move.Smoke = Smoke;
        Move.Wheels = Wheels;
        Camera = new GameObject("Camera");
        var follow = Camera.AddComponent<SmoothFollow2D>();
        follow.target = Body.transform;
        follow.distance = 10;
        Scroll = new GameObject("Background").AddComponent<telterel_move>();
        Scroll.mat = new Material();
        scripts = new MonoBehaviour[] { Move, Body.AddComponent<weightShift>(), follow, Scroll };
        // Every Awake runs, then every Main, then every Start.
        Call("Awake", "Main", "Start");
    }

    GameObject Wheel(string name, float radius) {
        var wheel = new GameObject(name);
        wheel.AddComponent<Rigidbody>();
        wheel.AddComponent<SphereCollider>().radius = radius;
        return wheel;
    }

    /// <summary>
    /// Type.EmptyTypes makes GetMethod find only a public parameterless method, so scripts lacking
    /// one, or declaring it private, are skipped.
    /// </summary>
    void Call(params string[] methods) {
        foreach (var method in methods)
            foreach (var script in scripts)
                script.GetType().GetMethod(method, Type.EmptyTypes)?.Invoke(script, null);
    }

    // One frame: words of keys held (Space, Z, R), "move", "tilt=X" and "speed=V" (m/s).
    public void Frame(string line) {
        // Keys and tilt last one frame only; velocity is not reset, so a speed given once stays.
        Input.keys.Clear();
        Input.acceleration = new Vector3();
        foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
            // The number after '=' becomes x: "tilt=0.5" gives (0.5, 0, 0), and a word without '='
            // gives zero.
            var value = new Vector3(word.Contains('=') ? float.Parse(word.Split('=')[1], CultureInfo.InvariantCulture) : 0, 0, 0);
            // Words act in order, so MoveCar sees only the keys named before "move"; any other
            // word must name a KeyCode or Enum.Parse throws.
            if (word == "move") Move.MoveCar();
            else if (word.StartsWith("tilt=")) Input.acceleration = value;
            else if (word.StartsWith("speed=")) Body.rigidbody.velocity = value;
            else Input.keys.Add(Enum.Parse<KeyCode>(word));
        }
        Call("FixedUpdate", "Update", "LateUpdate", "OnGUI");
        // A LoadLevel request made during the frame rebuilds the scene only after all its events,
        // replacing Game's fields.
        if (Application.requestedLevel != null) Load();
    }

    static string State(Rigidbody body) => body.torque + (body.freezeRotation ? " frozen" : "");

    public static void Main() {
        // The offset is printed as a bare float, so this keeps its decimal point a dot.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        var game = new Game();
        for (string line; (line = Console.ReadLine()) != null; ) {
            game.Frame(line);
            Console.WriteLine($"wheels {State(game.Wheels[0].rigidbody)} {State(game.Wheels[1].rigidbody)}"
                + $" | smoke {game.Smoke.GetComponent<ParticleAnimator>().force} | car {game.Body.transform.position} forward {game.Ensemble.transform.forward}"
                + $" | body {State(game.Body.rigidbody)} | camera {game.Camera.transform.position} | offset {game.Scroll.mat.mainTextureOffset.x}");
        }
    }
}
