using System.Collections.Generic;

/// <summary>
/// The board's state that the tiles and the blade share.
/// </summary>
public class GameBoard
{
    public static List<LetterScript> letters = new List<LetterScript>();
    public static bool counterOn;
    public static float counter;
    public static bool bomb;
    public static bool doubleClick;
    public static bool mouseOff;
}
