/*
 * Checks the rules on hand-built boards: fixed rules and NeighbourRule are created directly on new
 * GameObjects, and scoring uses the prefab shared by maps 2 to 20. The last test also plays Map3
 * to see the same board moves from the screen. The results show a board of two rows of four, ships
 * 0 to 3 on top and 4 to 7 below.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the game rests on: where each alien may go, the stars, and how the board moves aliens.
public class RuleTests : Player
{
    /// <summary>
    /// EMPTY and RULE_1_0 are the defaults for the settings a test does not care about.
    /// </summary>
    static T Rule<T>(BoardColor alien, BoardColor other = BoardColor.EMPTY, FixedValidPositions positions = FixedValidPositions.RULE_1_0) where T : BasicRule, new()
    {
        var rule = new GameObject("Rule").AddComponent<T>();
        rule.alienColor = alien;
        rule.otherAlienColor = other;
        rule.validPositions = positions;
        return rule;
    }

    /// <summary>
    /// The ships 0 to 7 that the rule accepts on this board, in ascending order.
    /// </summary>
    static int[] Accepted(BasicRule rule, Board board)
    {
        return Enumerable.Range(0, 8).Where(i => rule.Evaluate(i, board)).ToArray();
    }

    [Fact]
    public void EachFixedRuleAcceptsItsShips()
    {
        // In turn: the top row, the bottom row, the ends of each row, the middles, and the left
        // half of each row.
        Assert.Equal(new[] { 0, 1, 2, 3 }, Accepted(Rule<BasicRule>(BoardColor.GREEN, positions: FixedValidPositions.RULE_1_0), new Board()));
        Assert.Equal(new[] { 4, 5, 6, 7 }, Accepted(Rule<BasicRule>(BoardColor.GREEN, positions: FixedValidPositions.RULE_1_1), new Board()));
        Assert.Equal(new[] { 0, 3, 4, 7 }, Accepted(Rule<BasicRule>(BoardColor.GREEN, positions: FixedValidPositions.RULE_1_2), new Board()));
        Assert.Equal(new[] { 1, 2, 5, 6 }, Accepted(Rule<BasicRule>(BoardColor.GREEN, positions: FixedValidPositions.RULE_1_3), new Board()));
        Assert.Equal(new[] { 0, 1, 4, 5 }, Accepted(Rule<BasicRule>(BoardColor.GREEN, positions: FixedValidPositions.RULE_1_4), new Board()));
    }

    [Fact]
    public void ANeighbourRuleAcceptsTheShipsBesideItsOtherAlienInTheSameRow()
    {
        var rule = Rule<NeighbourRule>(BoardColor.RED, BoardColor.GREEN);
        var board = new Board();
        Assert.Empty(Accepted(rule, board));
        board.SetColor(1, BoardColor.GREEN);
        // GREEN on 1 gives its two sides; moved to 3 (the board keeps one GREEN), only 2 remains,
        // since 4 begins the next row; on 4, only 5.
        Assert.Equal(new[] { 0, 2 }, Accepted(rule, board));
        board.SetColor(3, BoardColor.GREEN);
        Assert.Equal(new[] { 2 }, Accepted(rule, board));
        board.SetColor(4, BoardColor.GREEN);
        Assert.Equal(new[] { 5 }, Accepted(rule, board));
        // A position off the board is rejected rather than throwing.
        Assert.False(rule.Evaluate(-1, board));
    }

    [Fact]
    public void TheBoardEarnsAStarLessForEachShipNotRight()
    {
        var rules = Object.Instantiate((GameObject)Resources.Load("Prefabs/MapConfigs/Map2Config"));
        var controller = new GameObject("Rules").AddComponent<RulesController>();
        controller.mapConfig = rules.GetComponent<MapConfig>();
        controller.mapConfig.Start();
        string[] solution = Map2Solution.Split(' ');

        // Empties the last 0 to 4 ships of Map2Solution: no empty ship gives 3 stars, one gives 2,
        // two give 1, and three or four give 0.
        Assert.Equal(new[] { 3, 2, 1, 0, 0 }, Enumerable.Range(0, 5).Select(empty => Score(controller, solution.Select((alien, i) => i >= 8 - empty ? "EMPTY" : alien))).ToArray());
        // GREEN and ORANGE swapped: GREEN off the top row, RED no longer beside GREEN.
        var board = Board(solution.Select(alien => alien == "GREEN" ? "ORANGE" : alien == "ORANGE" ? "GREEN" : alien));
        Assert.Equal(1, controller.EvaluateBoard(board).GetScore());
        // The swap puts GREEN on ship 4, off the top row, and leaves RED on 2 no longer beside it,
        // so ships 2 and 4 fail and two wrong ships leave 1 star.
        Assert.Equal(new[] { true, true, false, true, false, true, true, true }, Enumerable.Range(0, 8).Select(board.GetResult).ToArray());
    }

    static Board Board(System.Collections.Generic.IEnumerable<string> aliens)
    {
        var board = new Board();
        int ship = 0;
        foreach (string alien in aliens)
            board.SetColor(ship++, System.Enum.Parse<BoardColor>(alien));
        return board;
    }

    static int Score(RulesController controller, System.Collections.Generic.IEnumerable<string> aliens)
    {
        return controller.EvaluateBoard(Board(aliens)).GetScore();
    }

    [Fact]
    public void AnAlienMovesBetweenShipsAndAClickWithNoAlienEmptiesAShip()
    {
        var board = new Board();
        // Setting GREEN again moves it: ship 0 empties and GREEN is found on 3.
        board.SetColor(0, BoardColor.GREEN);
        board.SetColor(3, BoardColor.GREEN);
        Assert.Equal(BoardColor.EMPTY, board.GetColorForPosition(0));
        Assert.Equal(3, board.GetPositionForColor(BoardColor.GREEN));

        PlayerPrefs.SetInt("Map2", 2);
        Play("click Play", "click Map3", "wait 3", "click GREEN", "click Ship0", "click RED", "click Ship5");
        // Clicking Ship0 with no alien selected empties it and leaves RED on 5; GREEN's button is
        // enabled again, while the placed RED stays disabled.
        string screen = Play("click Ship0");
        Assert.Equal(BoardColor.EMPTY, Find<GameController>("Game").board.GetColorForPosition(0));
        Assert.Equal(5, Find<GameController>("Game").board.GetPositionForColor(BoardColor.RED));
        Assert.DoesNotContain("GREEN (disabled)", screen);
        Assert.Contains("RED (disabled)", screen);
    }
}
