// Does the engine's part: builds the scenes, runs frames on commands, prints a status line.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    // The buttons of the loaded scene, by name.
    static readonly Dictionary<string, Action> buttons = new();
    /// <summary>
    /// Horizontal input for each movement command: "run" steers straight, "left" and "right" give
    /// -1 and 1. The first word is also the lookup key, so any other word is rejected as unknown.
    /// </summary>
    static readonly Dictionary<string, float> axes = new() { ["run"] = 0, ["left"] = -1, ["right"] = 1 };

    public static void Main()
    {
        Load("Menu");
        Console.WriteLine(Status());
        string line;
        // Each command prints exactly one line, either its error or the new status. The loop ends
        // when input runs out or once Application.quitRequested is set, which is checked before
        // the next line is read.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Run(line) ?? Status());
        }
    }

    // Registers the scenes and runs a frame that loads one.
    public static void Load(string scene)
    {
        // Builders are registered again on every load; overwriting the same keys keeps repeated
        // loads harmless.
        SceneManager.builders["Menu"] = Menu;
        SceneManager.builders["Game"] = Game;
        SceneManager.LoadScene(scene);
        // The scene is only built at the end of this frame, so its scripts get Start on the next
        // frame that runs.
        Engine.RunFrame();
    }

    // Runs a command's frames; returns null, or why it can't.
    public static string Run(string command)
    {
        // RemoveEmptyEntries drops extra spaces, so "click  Help" still yields two words.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        if (words.Length == 2 && words[0] == "click")
        {
            if (!buttons.TryGetValue(words[1], out Action press))
            {
                return "no button " + words[1];
            }
            // A click runs its handler and then the single default frame.
            press();
        }
        else if (command == "esc")
        {
            // The key stays down for exactly one frame, since it is cleared after the loop.
            Input.keyDown = "escape";
        }
        else if (words.Length != 2 || !axes.TryGetValue(words[0], out Input.horizontal) || !int.TryParse(words[1], out frames))
        {
            // A valid movement command such as "left 10" never lands here: it has already stored
            // -1 in Input.horizontal and 10 in frames.
            return "unknown command: " + command;
        }
        for (int i = 0; i < frames; i++)
        {
            Engine.RunFrame();
        }
        // Inputs are reset so the next command starts with no key held and no steering.
        Input.keyDown = null;
        Input.horizontal = 0;
        return null;
    }

    static string Status()
    {
        // GameObject.Find sees only active objects, so this names the panels now shown, e.g. "Menu
        // | panels Main" at start.
        string line = SceneManager.GetActiveScene().name + " | panels "
            + string.Join(" ", new[] { "Main", "Help", "Pause", "GameOver" }.Where(name => GameObject.Find(name) != null));
        GameObject head = GameObject.Find("Head");
        // Only the Game scene has a Head, so the menu status ends after the panels.
        if (head != null)
        {
            // Copies made by Instantiate carry the "(Clone)" suffix, which separates spawned tail
            // and food from their inactive prefabs.
            line += " | head " + head.transform.position + " | tail " + Named("Tail(Clone)").Length
                + " | food " + Named("Food(Clone)").Length + " | " + Text("SCORE") + " | ScDS " + Text("ScDS");
        }
        return line + " | cursor " + Cursor.lockState;
    }

    // The active objects of that name in the loaded scene.
    public static GameObject[] Named(string name) => SceneManager.GetActiveScene().GetRootGameObjects().Where(o => o.activeSelf && o.name == name).ToArray();

    /// <summary>
    /// The named object must be active and carry a Text, or this throws.
    /// </summary>
    public static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    public static void Menu()
    {
        buttons.Clear();
        var main = new GameObject("Main");
        var help = new GameObject("Help");
        // Help starts hidden, so the menu opens on Main alone.
        help.SetActive(false);
        var canvas = new GameObject("Canvas");
        var changer = canvas.AddComponent<SceneChanger>();
        buttons["Play"] = () => changer.SceneChange("Game");
        buttons["Quit"] = changer.QuitApp;
        // Each call adds its own MenuChanger to the canvas, so Help and Back work on the same two
        // panels in opposite directions.
        buttons["Help"] = Panels(canvas, main, help).MenuChange;
        buttons["Back"] = Panels(canvas, help, main).MenuChange;
    }

    public static void Game()
    {
        buttons.Clear();
        var cam = new GameObject("Main Camera").AddComponent<Camera>();
        cam.transform.position = new Vector3(0, 0, -10);
        cam.gameObject.AddComponent<PauseScript>();

        // Prefabs, kept inactive.
        var tail = Collider("Tail", 0.075f).gameObject;
        var foodPrefab = Collider("Food", 0.1f).gameObject;
        foodPrefab.tag = "food";
        foodPrefab.AddComponent<food>();
        // Inactive objects get no Start, Update or collisions in RunFrame, while Instantiate makes
        // active copies that do.
        tail.SetActive(false);
        foodPrefab.SetActive(false);

        // At the head's front, clear of the segments that start under the head.
        var snake = Collider("Head", 0.05f);
        snake.offset = new Vector2 { y = 0.2f };
        var behaviour = snake.gameObject.AddComponent<SnakeBehaviour>();
        (behaviour.tail, behaviour.cam, behaviour.speed) = (tail, cam, 2);

        var spawner = new GameObject("FoodSpawner").AddComponent<foodSpawner>();
        (spawner.prefab, spawner.cam, spawner.spawnTime, spawner.spawnRand) = (foodPrefab, cam, 2, 0.5f);

        var score = new GameObject("SCORE");
        score.AddComponent<Text>().text = "SCORE-0";
        score.AddComponent<ScoreIncr>();
        new GameObject("ScDS").AddComponent<Text>();
        new GameObject("Pause");
        new GameObject("GameOver");
        foreach (string sound in new[] { "Clic", "Death", "Music" })
        {
            new GameObject(sound).AddComponent<AudioSource>();
        }
        // Retry reloads Game, which rebuilds every object from scratch, since loading clears the
        // scene's objects first.
        var changer = new GameObject("Canvas").AddComponent<SceneChanger>();
        buttons["Retry"] = () => changer.SceneChange("Game");
        buttons["Menu"] = () => changer.SceneChange("Menu");
    }

    static CircleCollider2D Collider(string name, float radius)
    {
        var collider = new GameObject(name).AddComponent<CircleCollider2D>();
        collider.radius = radius;
        return collider;
    }

    static MenuChanger Panels(GameObject canvas, GameObject current, GameObject next)
    {
        var changer = canvas.AddComponent<MenuChanger>();
        (changer.CurrentMenu, changer.NextMenu) = (current, next);
        return changer;
    }
}
