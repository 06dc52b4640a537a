// The host's part, in place of the engine: builds a driving level's scene in code, sends its Start,
// Update and trigger messages, and turns typed lines into frames and button presses.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Example
{
    /// <summary>
    /// Kept from Begin so that Build can set them again when a button reloads a level.
    /// </summary>
    private static bool flight, trailerLook;

    public static int Main(string[] args)
    {
        string line;
        if (!Begin(args)) return 1;
        // Stops at end of input or when Step reports that a button left the driving levels, and
        // prints the status after each accepted line.
        while ((line = Console.ReadLine()) != null && Step(line))
        {
            Console.WriteLine(Status());
        }
        return 0;
    }

    // LEVEL TRUCK TRAILER [flight] [trailer_look]
    public static bool Begin(params string[] args)
    {
        // Missing arguments default to Truck1, Trailer1 and level 4; the two flags are matched
        // anywhere in the list, not at fixed positions.
        PlayerPrefs.SetString("TruckName", args.Length > 1 ? args[1] : "Truck1");
        PlayerPrefs.SetString("TrailerName", args.Length > 2 ? args[2] : "Trailer1");
        flight = args.Contains("flight");
        trailerLook = args.Contains("trailer_look");
        return Build(args.Length > 0 ? int.Parse(args[0]) : 4);
    }

    private static bool Build(int level)
    {
        // The scene and pending Invokes are cleared before the range check, so a rejected level
        // still leaves an empty scene and its number in loadedLevel.
        Application.LoadLevel(level);
        if (level < 4 || level > 13)
        {
            Console.WriteLine($"level {level} is not in this project");
            return false;
        }
        // Camera.main finds the camera by this tag, and GameController sits on the same object, so
        // Step's messages to the Main Camera reach it.
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<SmoothFollow>();
        var game = camera.AddComponent<GameController>();
        game.flight = flight;
        game.trailer_look = trailerLook;
        new GameObject("Objective");
        game.GameControls = new GameObject("GameControls");
        // Each dialog and button starts hidden, so Find, Update and the shown list in Status skip
        // it until it is activated.
        game.PauseButton = new GameObject("PauseButton").AddComponent<Button>().gameObject;
        game.PauseDialoge = Hidden("PauseDialog");
        game.GameOverDialoge = Hidden("GameOverDialog");
        game.TimeGameOver = new GameObject("Time").AddComponent<Text>().gameObject;
        game.ScoreGameOver = new GameObject("Score").AddComponent<Text>().gameObject;
        game.GameOverImage = new GameObject("Image").AddComponent<Image>().gameObject;
        game.Nextbutton = Hidden("NextButton");
        game.help = Hidden("Help");
        game.planeControls = Hidden("PlaneControls");
        // Both trucks are built every time, each with its own Chassis and Cabin; Find skips the
        // parts of an inactive truck, so "park Chassis" reaches the part of the first truck that
        // is still active.
        foreach (var name in new[] { "Truck1", "Truck2" })
        {
            var truck = new GameObject(name) { tag = "Truck" };
            truck.AddComponent<Rigidbody>();
            truck.AddComponent<CarControllerV2>();
            truck.AddComponent<Rotation>();
            new GameObject("Chassis").AddComponent<Collider>().transform.parent = truck.transform;
            new GameObject("Cabin").AddComponent<Collider>().transform.parent = truck.transform;
        }
        game.Trailers = new[] { new GameObject("Trailer1"), new GameObject("Trailer2") };
        new GameObject("Parking").AddComponent<Parking>().controls = game.GameControls;
        // Start goes to a copy of the scene, so objects created by a Start handler do not break
        // the loop and get no Start of their own.
        foreach (var o in GameObject.scene.ToArray()) o.SendMessage("Start");
        return true;
    }

    private static GameObject Hidden(string name)
    {
        var o = new GameObject(name);
        o.SetActive(false);
        return o;
    }

    // "wait N": N seconds of quarter-second frames; "park PART": the active truck's part enters the
    // parking spot; else a message to the Main Camera. False once a button left the driving levels.
    public static bool Step(string line)
    {
        // Words are split on single spaces, so two spaces in a row yield an empty word.
        var words = line.Trim().Split(' ');
        if (words[0] == "wait")
        {
            // Each second is four frames, so "wait 10" runs 40 Updates; deltaTime is scaled, so
            // while timeScale is 0 Time.time stays put and no Invoke falls due.
            for (int frame = 0; frame < int.Parse(words[1]) * 4; frame++)
            {
                Time.deltaTime = 0.25f * Time.timeScale;
                Time.time += Time.deltaTime;
                // Only active objects get Update, and Invokes run after every Update of that
                // frame.
                foreach (var o in GameObject.scene.Where(o => o.activeInHierarchy).ToArray()) o.SendMessage("Update");
                MonoBehaviour.RunDueInvokes();
            }
        }
        else if (words[0] == "park")
        {
            // The Parking object receives the Collider of the first active object with the given
            // name.
            GameObject.Find("Parking").SendMessage("OnTriggerEnter", GameObject.Find(words[1]).GetComponent<Collider>());
        }
        else
        {
            // Any other first word is a method name on the Main Camera; a second word is parsed as
            // an int argument, as in "GameOverMessage 3", and without one the argument is null.
            GameObject.Find("Main Camera").SendMessage(words[0], words.Length > 1 ? int.Parse(words[1]) : null);
        }
        // A button that loaded a level has emptied the scene.
        return Camera.main != null || Build(Application.loadedLevel);
    }

    public static string Status()
    {
        var game = Camera.main.GetComponent<GameController>();
        // The shown list checks activeSelf in this fixed order, so a child of a hidden object
        // still counts as shown.
        var ui = new[] { game.objective, game.GameControls, game.PauseButton, game.PauseDialoge, game.GameOverDialoge, game.Nextbutton, game.help, game.planeControls };
        // The levels figure reads 1 while the key has never been stored.
        return $"level {Application.loadedLevel}, time x{Time.timeScale}, truck {string.Join("+", GameObject.FindGameObjectsWithTag("Truck").Select(t => t.name))}"
            + $", camera on {Camera.main.GetComponent<SmoothFollow>().target?.name}, shown: {string.Join(" ", ui.Where(o => o.activeSelf).Select(o => o.name))}"
            + $", over: {game.TimeGameOver.GetComponent<Text>().text} {game.ScoreGameOver.GetComponent<Text>().text} {game.GameOverImage.GetComponent<Image>().sprite?.name}"
            + $", levels {PlayerPrefs.GetInt("levels", 1)}";
    }
}
