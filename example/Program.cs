// Plays the engine's part for the game's scripts: makes the objects they look up, then reads one
// move a line from standard input and drives the scripts as the engine would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using BoggleSolverConsole;
using TMPro;
using UnityEngine;

class Program
{
    /// <summary>
    /// Each Frame advances Time by this much, so "wait 0.5" runs about 30 frames.
    /// </summary>
    const float frameSeconds = 1f / 60f;
    /// <summary>
    /// Keyed by "row column" from the parsed numbers, so "tile 01 2" and "tile 1 2" share a key and
    /// the later tile replaces the earlier; Frame builds the key from the blade's rounded y and x.
    /// </summary>
    static readonly Dictionary<string, GameObject> tiles = new Dictionary<string, GameObject>();
    static readonly TextMeshProUGUI outText = new GameObject("outText").AddComponent<TextMeshProUGUI>();
    static GameObject blade;
    /// <summary>
    /// The tile under the blade in the previous frame, so a tile is told once when the blade enters
    /// it, not on every frame the blade stays on it.
    /// </summary>
    static GameObject tileUnderBlade;

    static void Main()
    {
        // Number parsing in Move and number printing in Print then follow the invariant culture,
        // whatever the machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        new GameObject("Main Camera").AddComponent<Camera>();
        new GameObject("Trail").AddComponent<TrailRenderer>();
        blade = new GameObject("Blade") { tag = "blade" };
        blade.AddComponent<Rigidbody2D>();
        blade.AddComponent<CircleCollider2D>();
        blade.AddComponent<Blade>();
        blade.SendMessage("Start");

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            // Bad input throws and is reported before the next line is read; SendMessage calls by
            // reflection, which wraps a script's exception in a TargetInvocationException, hence
            // the inner exception's message.
            try
            {
                Move(words);
            }
            catch (Exception exception)
            {
                Console.WriteLine("skipped \"" + line + "\": " + (exception.InnerException ?? exception).Message);
            }
            Print();
        }
    }

    static void Move(string[] words)
    {
        switch (words[0])
        {
            case "tile":
                // Row and column are parsed first, so a bad number throws before any object
                // exists; the next four words reach OnLoadObject as row, column, letter and level.
                string cell = int.Parse(words[1]) + " " + int.Parse(words[2]);
                GameObject tile = new GameObject("tile " + words[1] + " " + words[2]);
                tile.AddComponent<Renderer>();
                tile.AddComponent<Collider2D>();
                tile.AddComponent<LetterScript>();
                tile.SendMessage("OnLoadObject", words.Skip(1).Take(4).ToList());
                tile.SendMessage("Start");
                tiles[cell] = tile;
                break;
            case "tap":
                tiles[int.Parse(words[1]) + " " + int.Parse(words[2])].SendMessage("OnMouseDown");
                break;
            case "press":
            case "move":
            case "release":
                // The button flags hold for this one frame only; without coordinates the pointer
                // keeps its last position.
                Input.mouseButtonDown = words[0] == "press";
                Input.mouseButtonUp = words[0] == "release";
                if (words.Length > 2)
                    Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]));
                Frame();
                Input.mouseButtonDown = Input.mouseButtonUp = false;
                break;
            case "wait":
                for (float waited = 0f; waited < float.Parse(words[1]); waited += frameSeconds)
                    Frame();
                break;
            case "joined":
                // The chain's cells become (row, column) points; going by the tests, with a chain
                // on (0,0), (0,1), (1,1), "joined 1 1 0 1" prints True and "joined 0 0 1 1" prints
                // False.
                BoggleSolution solution = new BoggleSolution(string.Concat(GameBoard.letters.Select(letter => letter.letter)),
                    GameBoard.letters.Select(letter => new Point(int.Parse(letter.locationRow), int.Parse(letter.locationColumn))));
                Console.WriteLine(solution.Word + " joins the two cells: " + solution.PathContains(
                    new Point(int.Parse(words[1]), int.Parse(words[2])), new Point(int.Parse(words[3]), int.Parse(words[4]))));
                break;
            default:
                Console.WriteLine("not understood: " + string.Join(" ", words));
                break;
        }
    }

    // One frame: time passes, the blade updates, and a tile the blade's collider enters is told so.
    static void Frame()
    {
        // Time steps first, so coroutines that are due resume and deltaTime is set before the
        // blade's Update runs.
        Time.Step(frameSeconds);
        blade.SendMessage("Update");
        Vector2 position = blade.GetComponent<Rigidbody2D>().position;
        CircleCollider2D collider = blade.GetComponent<CircleCollider2D>();
        GameObject tile = null;
        // With the collider off, tile stays null and tileUnderBlade resets, so entering the same
        // tile again tells it again; Math.Round rounds halves to even, so position (2.5, 1.6)
        // gives row 2, column 2.
        if (collider.enabled)
            tiles.TryGetValue((int)Math.Round(position.y) + " " + (int)Math.Round(position.x), out tile);
        if (tile != null && tile != tileUnderBlade)
            tile.SendMessage("OnTriggerEnter2D", collider);
        tileUnderBlade = tile;
    }

    static void Print()
    {
        Console.WriteLine("  chain \"" + string.Concat(GameBoard.letters.Select(letter => letter.letter)) + "\", hint \"" + outText.text
            + "\", counterOn " + GameBoard.counterOn + ", counter " + GameBoard.counter + ", bomb " + GameBoard.bomb
            + ", doubleClick " + GameBoard.doubleClick + ", mouseOff " + GameBoard.mouseOff
            + ", blade " + blade.GetComponent<Rigidbody2D>().position);
        Console.WriteLine("  tiles " + string.Join(", ", tiles.Values.Select(tile =>
            tile.GetComponent<LetterScript>().letter + " " + tile.GetComponent<Renderer>().material.color)));
    }
}
