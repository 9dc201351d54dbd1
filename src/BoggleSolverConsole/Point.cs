namespace BoggleSolverConsole
{
    /// <summary>
    /// A board cell of a solution's path, equal to another when both coordinates are.
    /// </summary>
    struct Point
    {
        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; private set; }

        public int Y { get; private set; }
    }
}
