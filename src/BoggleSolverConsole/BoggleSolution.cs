/*
 * Pairs a found word with the grid points it was spelled along. PathContains reports whether two
 * points sit next to each other in that path, in either order.
 */
using System.Linq;
using System.Collections.Generic;

namespace BoggleSolverConsole
{
    class BoggleSolution
    {
        public BoggleSolution(string word, IEnumerable<Point> path)
        {
            Word = word;
            Path = path.ToArray();
        }

        public IEnumerable<Point> Path { get; private set; }

        public string Word { get; private set; }

        public bool PathContains(Point point1, Point point2)
        {
            // First throws on an empty path, while a one-point path has no pairs and returns
            // false.
            Point current = Path.First();
            foreach (Point next in Path.Skip(1))
            {
                if (next.Equals(point1) && current.Equals(point2))
                    return true;
                if (next.Equals(point2) && current.Equals(point1))
                    return true;

                current = next;
            }
            return false;
        }
    }
}
