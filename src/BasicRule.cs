using UnityEngine;

// Board: ships 0-3 are the top row from left to right, ships 4-7 the bottom row.
public class BasicRule : MonoBehaviour
{
    public BoardColor alienColor;
    public BoardColor otherAlienColor;
    public FixedValidPositions validPositions;
    public bool showHints;

    private static readonly int[][] positions =
    {
        new int[] { 0, 1, 2, 3 }, new int[] { 4, 5, 6, 7 }, new int[] { 0, 3, 4, 7 },
        new int[] { 1, 2, 5, 6 }, new int[] { 0, 1, 4, 5 }
    };

    public virtual bool Evaluate(int position, Board board)
    {
        return System.Array.IndexOf(positions[(int)validPositions], position) >= 0;
    }

    public virtual bool IsAlienDependent()
    {
        return false;
    }
}
