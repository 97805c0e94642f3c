/// <summary>
/// Met only where the ship sits directly left or right of the other-colour alien within a row of
/// four; a negative position for that colour fails.
/// </summary>
public class NeighbourRule : BasicRule
{
    public override bool Evaluate(int position, Board board)
    {
        int other = board.GetPositionForColor(otherAlienColor);
        return other >= 0 && ((position == other - 1 && other % 4 != 0) || (position == other + 1 && other % 4 != 3));
    }

    public override bool IsAlienDependent()
    {
        return true;
    }
}
