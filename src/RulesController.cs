/*
 * Marks each of the eight positions by the rule for the colour of its alien, an empty position
 * counting as wrong, then scores 3 minus the wrong count, floored at 0: two wrong gives 1.
 */
using UnityEngine;

public class RulesController : MonoBehaviour
{
    public MapConfig mapConfig;

    public Board EvaluateBoard(Board board)
    {
        int wrong = 0;
        for (int i = 0; i <= 7; i++)
        {
            BoardColor color = board.GetColorForPosition(i);
            bool result = color != BoardColor.EMPTY && mapConfig.GetRuleByAlienColor(color).Evaluate(i, board);
            board.SetResult(i, result);
            if (!result)
                wrong++;
        }
        board.SetScore(System.Math.Max(0, 3 - wrong));
        return board;
    }
}
