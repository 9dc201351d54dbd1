/*
 * Drives the tile, blade and solution scripts through the messages the game loop sends, and checks
 * GameBoard, tile colours, the hint text and the blade's position. The constructor resets the
 * static board state, the tiles' hint count and the hint text object before each test, since all
 * tests share them. Tile sends OnLoadObject and then Start, Tap sends OnMouseDown, and Frame sets
 * the mouse input, steps Time by 0.1 s and only then sends Update.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BoggleSolverConsole;
using TMPro;
using UnityEngine;
using Xunit;

// GameBoard, the tiles' hint count and the stand-in's objects are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ScriptTests
{
    /// <summary>
    /// GameObject.Find returns the newest object of a name, so the one made here hides those made
    /// for earlier tests.
    /// </summary>
    readonly TextMeshProUGUI outText;

    public ScriptTests()
    {
        GameBoard.letters.Clear();
        GameBoard.counterOn = GameBoard.bomb = GameBoard.doubleClick = GameBoard.mouseOff = false;
        // A nonzero start, so tests can see the scripts set it to 0.
        GameBoard.counter = 5f;
        // The private static field is reached by name; if it were renamed, GetField would return
        // null and this line would throw.
        typeof(LetterScript).GetField("hintsShown", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
        outText = new GameObject("outText").AddComponent<TextMeshProUGUI>();
    }

    // A tile as the board makes one: its data handed on through OnLoadObject, then started.
    static LetterScript Tile(int row, int column, string letter = "A", string level = "0")
    {
        GameObject tile = new GameObject(letter);
        tile.AddComponent<Renderer>();
        LetterScript script = tile.AddComponent<LetterScript>();
        tile.SendMessage("OnLoadObject", new List<string> { row.ToString(), column.ToString(), letter, level });
        tile.SendMessage("Start");
        return script;
    }

    static void Tap(LetterScript tile)
    {
        tile.gameObject.SendMessage("OnMouseDown");
    }

    static Color ColorOf(LetterScript tile)
    {
        return tile.GetComponent<Renderer>().material.color;
    }

    [Fact]
    public void TileTakesItsDataFromTheList()
    {
        LetterScript tile = Tile(2, 3, "Q", "4");
        Assert.Equal(new[] { "2", "3", "Q", "4" }, new[] { tile.locationRow, tile.locationColumn, tile.letter, tile.level });

        GameObject empty = new GameObject("empty");
        LetterScript untouched = empty.AddComponent<LetterScript>();
        // A null list leaves the fields as they were: letter stays null and level keeps its "0"
        // default.
        empty.SendMessage("OnLoadObject", null);
        Assert.Null(untouched.letter);
        Assert.Equal("0", untouched.level);
    }

    /// <summary>
    /// The eight steps cover every cell around (2, 2), diagonals included, and each one must extend
    /// a one-tile chain.
    /// </summary>
    [Theory]
    [InlineData(-1, -1)]
    [InlineData(-1, 0)]
    [InlineData(-1, 1)]
    [InlineData(0, -1)]
    [InlineData(0, 1)]
    [InlineData(1, -1)]
    [InlineData(1, 0)]
    [InlineData(1, 1)]
    public void TappingANeighbourExtendsTheChain(int rowStep, int columnStep)
    {
        LetterScript first = Tile(2, 2);
        LetterScript next = Tile(2 + rowStep, 2 + columnStep);
        Tap(first);
        Assert.Equal(Color.cyan, ColorOf(first));
        Assert.True(GameBoard.counterOn);

        Tap(next);
        Assert.Equal(new[] { first, next }, GameBoard.letters);
        Assert.Equal(Color.cyan, ColorOf(next));
    }

    [Fact]
    public void TappingAFarTileResetsColoursAndRestartsTheChain()
    {
        // Each tile neighbours the one before it; (3, 2) is two rows from (1, 2), so tapping it
        // restarts the chain, zeroes the counter and gives each old tile the colour asserted for
        // its level.
        LetterScript[] chain = { Tile(0, 0, "A", "0"), Tile(0, 1, "B", "1"), Tile(1, 2, "C", "9") };
        LetterScript far = Tile(3, 2);
        foreach (LetterScript tile in chain)
            Tap(tile);

        Tap(far);
        Assert.Equal(Color.white, ColorOf(chain[0]));
        Assert.Equal((Color)new Color32(255, 182, 114, 255), ColorOf(chain[1]));
        Assert.Equal((Color)new Color32(255, 26, 0, 255), ColorOf(chain[2]));
        Assert.Equal(new[] { far }, GameBoard.letters);
        Assert.Equal(Color.cyan, ColorOf(far));
        Assert.Equal(0f, GameBoard.counter);
    }

    [Fact]
    public void TappingAChainTileAgainSubmits()
    {
        LetterScript first = Tile(0, 0);
        Tap(first);
        Tap(Tile(0, 1));
        Assert.False(GameBoard.doubleClick);
        Tap(first);
        Assert.True(GameBoard.doubleClick);
    }

    [Fact]
    public void BombTileIsAddedOnlyWhenNoChainIsActive()
    {
        // A tile with letter "3" acts as a bomb: tapped with no chain it is added with bomb and
        // doubleClick set, and with counterOn set it changes nothing.
        LetterScript bomb = Tile(0, 0, "3");
        Tap(bomb);
        Assert.True(GameBoard.bomb);
        Assert.True(GameBoard.doubleClick);
        Assert.Equal(new[] { bomb }, GameBoard.letters);

        GameBoard.letters.Clear();
        GameBoard.bomb = GameBoard.doubleClick = false;
        GameBoard.counterOn = true;
        Tap(bomb);
        Assert.False(GameBoard.bomb || GameBoard.doubleClick);
    }

    [Fact]
    public void HintsShowClearAfterThreeSecondsAndStopAtSeven()
    {
        Tap(Tile(0, 0));
        // 2.9 s is short of three seconds, so the first hint still shows; the next 3 s step clears
        // the second hint.
        Time.Step(2.9f);
        Assert.Equal("Click on any adjacent letter tile to form a 3-letter word or greater.", outText.text);
        Tap(Tile(0, 1));
        Assert.Equal("Double click on last letter to submit word.", outText.text);
        Time.Step(3f);
        Assert.Equal(string.Empty, outText.text);

        // Taps on (0, 2) to (0, 6) extend the chain to seven taps in all; the eighth tap, made
        // after the text clears, shows no hint.
        for (int column = 2; column < 7; column++)
            Tap(Tile(0, column));
        Time.Step(3f);
        Tap(Tile(0, 7));
        Assert.Equal(string.Empty, outText.text);
    }

    [Fact]
    public void SwipingStartsOrExtendsTheChainWithNeighboursOnly()
    {
        LetterScript first = Tile(1, 1);
        LetterScript next = Tile(2, 2);
        CircleCollider2D blade = new GameObject("Blade") { tag = "blade" }.AddComponent<CircleCollider2D>();
        // A collider whose object is not tagged "blade" adds nothing; (3, 3) is two cells from (1,
        // 1) and is ignored, while the diagonal (2, 2) extends the chain.
        first.gameObject.SendMessage("OnTriggerEnter2D", new GameObject("other").AddComponent<CircleCollider2D>());
        Assert.Empty(GameBoard.letters);

        first.gameObject.SendMessage("OnTriggerEnter2D", blade);
        Tile(3, 3).gameObject.SendMessage("OnTriggerEnter2D", blade);
        Assert.Equal(new[] { first }, GameBoard.letters);
        next.gameObject.SendMessage("OnTriggerEnter2D", blade);
        Assert.Equal(new[] { first, next }, GameBoard.letters);
        Assert.Equal(Color.cyan, ColorOf(next));
    }

    static Blade StartBlade()
    {
        new GameObject("Main Camera").AddComponent<Camera>();
        // Five trail points, so the test can see them cleared to 0.
        new GameObject("Trail").AddComponent<TrailRenderer>().positionCount = 5;
        GameObject blade = new GameObject("Blade") { tag = "blade" };
        blade.AddComponent<Rigidbody2D>();
        blade.AddComponent<CircleCollider2D>();
        Blade script = blade.AddComponent<Blade>();
        blade.SendMessage("Start");
        return script;
    }

    // One 0.1 s frame with mouse button 0 going down, held or going up, the pointer at (x, 4).
    static Vector2 Frame(Blade blade, bool down, bool up, float x)
    {
        Input.mouseButtonDown = down;
        Input.mouseButtonUp = up;
        Input.mousePosition = new Vector3(x, 4f);
        Time.Step(0.1f);
        blade.gameObject.SendMessage("Update");
        return blade.GetComponent<Rigidbody2D>().position;
    }

    [Fact]
    public void HeldBladeFollowsThePointer()
    {
        Blade blade = StartBlade();
        TrailRenderer trail = GameObject.Find("Trail").GetComponent<TrailRenderer>();
        GameBoard.counterOn = true;
        // The press frame leaves x at 0; the next held frame moves the body to (3, 4), stops and
        // zeroes the counter, clears and hides the trail and disables the collider, and one frame
        // more re-enables them.
        Assert.Equal(0f, Frame(blade, true, false, 1f).x);

        Assert.Equal(new Vector2(3f, 4f), Frame(blade, false, false, 3f));
        Assert.False(GameBoard.counterOn);
        Assert.Equal(0f, GameBoard.counter);
        Assert.Equal(0, trail.positionCount);
        Assert.False(trail.enabled || blade.circleCollider.enabled);

        Assert.Equal(5f, Frame(blade, false, false, 5f).x);
        Assert.True(trail.enabled && blade.circleCollider.enabled);

        // A release after a drag sets mouseOff and disables the collider.
        Frame(blade, false, true, 5f);
        Assert.True(GameBoard.mouseOff);
        Assert.False(blade.circleCollider.enabled);
    }

    [Fact]
    public void TappedBladeStaysStill()
    {
        Blade blade = StartBlade();
        // A release right after the press counts as a tap: the body stays at x 0 when the pointer
        // later moves to 3, and mouseOff stays false.
        Frame(blade, true, false, 1f);
        Frame(blade, false, true, 1f);
        Assert.Equal(0f, Frame(blade, false, false, 3f).x);
        Assert.False(GameBoard.mouseOff);
    }

    [Fact]
    public void SolutionKeepsACopyOfItsPathAndKnowsConsecutiveCells()
    {
        List<Point> path = new List<Point> { new Point(0, 0), new Point(0, 1), new Point(1, 1) };
        BoggleSolution solution = new BoggleSolution("CAT", path);
        // Adding to the list after construction leaves the solution's path at three cells;
        // PathContains is true only for cells that follow each other on the path, in either order.
        path.Add(new Point(2, 2));
        Assert.Equal("CAT", solution.Word);
        Assert.Equal(3, solution.Path.Count());

        Assert.True(solution.PathContains(new Point(0, 1), new Point(1, 1)));
        Assert.True(solution.PathContains(new Point(1, 1), new Point(0, 1)));
        Assert.False(solution.PathContains(new Point(0, 0), new Point(1, 1)));
    }
}
