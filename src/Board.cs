/// <summary>
/// Holds the eight-slot board state: which alien colour sits in each slot, a per-slot result flag
/// and a score. SetColor keeps each colour in at most one slot by purging it from other slots
/// before placing it, and placing the colour a slot already holds empties that slot. Lookups treat
/// EMPTY as an ordinary value, so asking about EMPTY finds free slots. Results and score are plain
/// stored values with no logic here.
/// </summary>
public class Board
{
    private int score;

    private BoardColor[] positions = new BoardColor[8];

    private bool[] results = new bool[8];

    // Use this for initialization
    public Board()
    {
        for (var i = 0; i < positions.Length; i++)
        {
            positions[i] = BoardColor.EMPTY;
            results[i] = false;
        }
        score = 0;
    }

    public void SetColor(int i, BoardColor c)
    {
        // Indices of 8 or more are ignored, since only the upper bound is checked. Example: with
        // RED in slot 2, SetColor(5, RED) empties slot 2 and fills slot 5, and calling it again
        // empties slot 5.
        if (i < positions.Length)
        {
            if (positions[i] != c)
            {
                // Remove color if it exists
                PurgueColor(c);

                if (i < positions.Length)
                {
                    positions[i] = c;

                }
            }
            else
                positions[i] = BoardColor.EMPTY;
        }
    }

    public int GetNotEmptyCount()
    {
        int index = 0;
        for (var i = 0; i < positions.Length; i++)
        {
            if (positions[i] != BoardColor.EMPTY)
                index++;
        }
        return index;
    }

    public bool IsColorInUse(BoardColor color)
    {
        for (var i = 0; i < positions.Length; i++)
        {
            if (positions[i] == color)
                return true;
        }

        return false;
    }

    public BoardColor GetColorForPosition(int i)
    {
        return (i < positions.Length) ? positions[i] : BoardColor.EMPTY;
    }

    public int GetPositionForColor(BoardColor color)
    {
        for (var i = 0; i < positions.Length; i++)
        {
            if (positions[i] == color)
                return i;
        }

        return -1;
    }

    public void SetResult(int position, bool result)
    {
        results[position] = result;
    }

    public bool GetResult(int position)
    {
        return results[position];
    }

    public void SetScore(int score)
    {
        this.score = score;
    }

    public int GetScore()
    {
        return score;
    }

    private void PurgueColor(BoardColor c)
    {
        for (var i = 0; i < positions.Length; i++)
        {
            if (positions[i] == c)
                positions[i] = BoardColor.EMPTY;
        }
    }


}
