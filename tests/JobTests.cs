/*
 * Drives the example through Program.Load, Program.Run and its status helpers, then checks the
 * snake game's behaviour frame by frame. Game() loads a fresh scene and leaves the head and
 * spawner in static fields that each test reads afterwards. Because the engine's objects, time and
 * inputs are static, every test begins by loading a scene.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job, through the example's scenes and commands; one class, so they run one at a time.
public class JobTests
{
    static Transform head;
    static foodSpawner spawner;

    // Loads the Game scene and runs its first frame on a wide screen, the spawner on or off.
    static void Game(bool spawning)
    {
        Program.Load("Game");
        // Set between the load and the first frame; at the end of each frame RunFrame copies
        // Screen.next over it.
        Screen.width = 1920;
        head = GameObject.Find("Head").transform;
        spawner = GameObject.Find("FoodSpawner").GetComponent<foodSpawner>();
        // A disabled spawner gets neither Start nor Update, so no food appears on its own.
        spawner.enabled = spawning;
        // This first frame runs every Start, since loading only built the objects.
        Program.Run("run 1");
    }

    /// <summary>
    /// Directly ahead of the head, which starts at the origin facing up.
    /// </summary>
    static void Place(GameObject prefab) => UnityEngine.Object.Instantiate(prefab, new Vector3(0, 0.6f, 0), Quaternion.identity);

    [Fact]
    public void MenusSwapPanelsLoadTheGameAndQuit()
    {
        var output = new StringWriter();
        Console.SetOut(output);
        Console.SetIn(new StringReader("click Help\nclick Back\nclick Play\nclick Menu\nclick Quit\nrun 1\n"));
        Program.Main();
        string[] lines = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        // One starting status plus one line per command through Quit; the trailing "run 1" must
        // stay unread.
        Assert.Equal(6, lines.Length);
        Assert.StartsWith("Menu | panels Help |", lines[1]);
        Assert.StartsWith("Menu | panels Main |", lines[2]);
        Assert.StartsWith("Game |", lines[3]);
    }

    [Fact]
    public void HeadMovesWrapsAndTurnsWithTheTailBehind()
    {
        Game(false);
        Program.Run("run 29");
        // After 30 frames in all at speed 2, the head is expected at y = 1.
        Assert.Equal(1f, head.position.y, 3);
        Program.Run("run 60");
        Transform[] tail = Program.Named("Tail(Clone)").Select(o => o.transform).Prepend(head).ToArray();
        // The head plus 15 segments after 90 frames, each expected within 0.14 to 0.19 of the one
        // before.
        Assert.Equal(16, tail.Length);
        for (int i = 1; i < tail.Length; i++)
        {
            Assert.InRange((tail[i - 1].position - tail[i].position).magnitude, 0.14f, 0.19f);
        }
        Program.Run("run 70");
        // After 160 frames the head is expected to have wrapped past the top and reappeared near
        // the bottom edge.
        Assert.InRange(head.position.y, -5.25f, -5f);
        Program.Run("right 10");
        // Ten frames of "right" turn the heading towards positive x.
        Assert.True(head.position.x > 0.1f);
        Program.Run("run 250");
        Assert.InRange(head.position.x, -5.25f, -5f);
    }

    [Fact]
    public void FoodAheadIsEatenScoresAndGrowsTheTail()
    {
        Game(false);
        Place(spawner.prefab);
        Program.Run("run 30");
        // Food placed 0.6 ahead meets the head's front collider within these 30 frames.
        Assert.Empty(Program.Named("Food(Clone)"));
        Assert.Equal("SCORE-1", Program.Text("SCORE"));
        Assert.Equal(20, Program.Named("Tail(Clone)").Length);
    }

    [Fact]
    public void TouchingTheTailEndsTheGame()
    {
        Game(false);
        var death = GameObject.Find("Death").GetComponent<AudioSource>();
        Place(head.GetComponent<SnakeBehaviour>().tail);
        Program.Run("run 30");
        Assert.NotNull(GameObject.Find("GameOver"));
        Assert.Equal("SCORE-0", Program.Text("ScDS"));
        Assert.True(death.isPlaying);
        Assert.Null(GameObject.Find("FoodSpawner"));
        Assert.Null(GameObject.Find("Music"));
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Vector3 stopped = head.position;
        // After game over, further frames must leave the head where it stopped.
        Program.Run("run 10");
        Assert.Equal(stopped, head.position);
        Program.Run("esc");
        // Escape after game over must not bring up the pause panel.
        Assert.Null(GameObject.Find("Pause"));
    }

    [Fact]
    public void EscapePausesAndResumes()
    {
        Game(true);
        Program.Run("esc");
        Vector3 paused = head.position;
        float time = spawner.time;
        Program.Run("run 30");
        Assert.NotNull(GameObject.Find("Pause"));
        Assert.Equal(paused, head.position);
        // The spawner's clock freezes along with the head while paused.
        Assert.Equal(time, spawner.time);
        Assert.Equal(Program.Text("SCORE"), Program.Text("ScDS"));
        Assert.True(GameObject.Find("Clic").GetComponent<AudioSource>().isPlaying);
        Program.Run("esc");
        Program.Run("run 5");
        Assert.Null(GameObject.Find("Pause"));
        Assert.True(head.position.y > paused.y);
    }

    [Fact]
    public void FoodSpawnsInBoundsExpiresAndIsNotKeptOnTheHead()
    {
        Game(true);
        // Speed 0 keeps the head at the origin, so it never moves onto the spawned food.
        head.GetComponent<SnakeBehaviour>().speed = 0;
        Program.Run("run 150");
        GameObject first = Program.Named("Food(Clone)").Single();
        Assert.InRange(first.transform.position.x, -5f, 5f);
        Assert.InRange(first.transform.position.y, -5f, 5f);
        Program.Run("run 440");
        Assert.Contains(first, Program.Named("Food(Clone)"));
        Program.Run("run 160");
        // The first food survives 440 more frames but is gone within the next 160.
        Assert.DoesNotContain(first, Program.Named("Food(Clone)"));

        Game(true);
        // Instantiate clones the prefab's components, so every copy gets radius 20 and overlaps
        // the head wherever it lands.
        spawner.prefab.GetComponent<CircleCollider2D>().radius = 20;
        Program.Run("run 200");
        Assert.Empty(Program.Named("Food(Clone)"));
    }
}
