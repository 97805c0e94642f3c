/*
 * Builds random challenge maps that are checked for solvability. GenerateMap replaces the map's
 * rules with instances chosen from a per-level table, gives each one a fixed alien colour and
 * screen position, and gives rules that depend on another alien a partner colour. A coroutine then
 * tests every candidate arrangement of the eight colours against the new rules on a simulated
 * board. If fewer than the minimum are valid, it generates the level again; otherwise it reports
 * the solution count to the challenge flow controller.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MapGenerator : MonoBehaviour
{
    public FrozeController fController;
    public MapConfig mapConfig;
    public ChallengeGameFlowController challengeGameFlowController;
    public GameObject[] rulesPrefabs;

    private int actualLevel = 1;
    private int minNumberOfSolutions = 1;

    private List<List<BoardColor>> possibleSolutions;
    private List<List<BoardColor>> validSolutions;

    public void Start()
    {
        BoardColor[] list = {
			BoardColor.BLUE, BoardColor.GREEN, BoardColor.GREY, BoardColor.ORANGE,
			BoardColor.PINK, BoardColor.PURPLE, BoardColor.RED, BoardColor.YELLOW
        };

        // Candidate arrangements of the eight colours are built once and reused for every map.
        possibleSolutions = Permutations.Generate(list.ToList());
    }

    public void GenerateMap(int lvl)
    {
        actualLevel = lvl;

        //Destroy previous configuration rules
        for (int j = 7; j >= 0; j--)
        {
            if (mapConfig.transform.childCount > 0)
            {
                Destroy(mapConfig.transform.GetChild(j).gameObject);
            }
        }

        int index = 0, arrayIndex = 0;
        GameObject[] rulesInstances = new GameObject[8];

        var levelConfig = GetLevelConfig();
        // The last table entry is the ice cube count. A positive value switches on the frozen-ship
        // controller and allows that many frozen ships.
        var icecubes = levelConfig[levelConfig.Length - 1];

        if (icecubes > 0)
        {
            fController.isActive = true;
            fController.maxFrozenShips = icecubes;
        }

        /**
         * Icecubes are represented as a number after LAST position of array
         * each array index is the number of times one rule must appear into the map;
         */
        for (int i = 0; i <= levelConfig.Length - 2; i++)
        {
            // Entry i says how many copies of rulesPrefabs[i] to create, and the ice cube entry is
            // skipped. The first table row, 1,2,2,2,1, gives one rule from prefab 0, two each from
            // prefabs 1 to 3 and one from prefab 4: eight in total, one per alien.
            int rulesAmount = levelConfig[i];
            for (int j = 0; j < rulesAmount; j++)
            {
                rulesInstances[index] = Instantiate(rulesPrefabs[arrayIndex], mapConfig.transform.position, mapConfig.transform.rotation);
                index = index + 1;
            }
            arrayIndex = arrayIndex + 1;
        }

        //Mix up aliens and rules
        BoardColor[] alienColors = {
			BoardColor.BLUE, BoardColor.GREEN, BoardColor.GREY, BoardColor.ORANGE,
			BoardColor.PINK, BoardColor.PURPLE, BoardColor.RED, BoardColor.YELLOW
        };

        // The colours are shuffled only for choosing partner colours. A rule's own alien colour
        // comes from its index, so shuffling the rule order is what varies which alien gets which
        // rule.
        Shuffle.ShuffleElements(alienColors);
        Shuffle.ShuffleElements(rulesInstances);

        // Setup rules
        index = 0;
        foreach (GameObject rule in rulesInstances)
        {
            rule.transform.SetParent(mapConfig.transform);
            rule.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            // Position and alien colour both follow the index, so the alien at a given position is
            // always the same colour.
            rule.GetComponent<RectTransform>().anchoredPosition = GetPosition(index);
            rule.GetComponent<BasicRule>().alienColor = GetAlienColor(index);
            // Each dependent rule takes its partner colour through the ref array, which shrinks as
            // partners are used, so partners differ while enough colours remain.
            rule.GetComponent<BasicRule>().otherAlienColor = rule.GetComponent<BasicRule>().IsAlienDependent() ? GetOtherAlienColorForColor(GetAlienColor(index), ref alienColors) : BoardColor.EMPTY;            

            index++;
        }

        // Hands the new rule components straight to MapConfig, replacing whatever its Start lookup
        // found.
        mapConfig.SetRules(rulesInstances);

        // Solution checking runs as a coroutine. A regeneration triggered from CheckMapGenerated
        // therefore starts a new coroutine instead of recursing deeper on the stack.
        StartCoroutine("Evaluate");

    }
    private IEnumerator Evaluate() {
        // Checking starts a fraction of a second later, on a later frame than the instantiation
        // above.
        yield return new WaitForSeconds(0.3f);
        validSolutions = new List<List<BoardColor>>();

        foreach (List<BoardColor> solution in possibleSolutions)
        {
            if (EvaluateSolution(solution))
                validSolutions.Add(solution);
        }

        CheckMapGenerated();
    }

    private bool EvaluateSolution(List<BoardColor> solution)
    {

        // Every colour appears once in a candidate, so SetColor never purges anything and slot i
        // simply holds the i-th colour.
        var boardSimulator = new Board();
        int pos = 0;
        foreach(BoardColor c in solution)
        {
            boardSimulator.SetColor(pos, c);
            pos++;
        }
        pos = 0;
        foreach (BoardColor color in solution)
        {
            // A candidate is valid only if each alien's rule accepts the slot it occupies; the
            // first rejection ends the check.
            if (!mapConfig.GetRuleByAlienColor(color).Evaluate(pos, boardSimulator))
                return false;
            pos++;
        }

        return true;
    }

    private void CheckMapGenerated()
    {
        var numSolutions = validSolutions.Count;

        // With minNumberOfSolutions at 1, only maps with no valid arrangement are rebuilt, at the
        // same level.
        if (numSolutions < minNumberOfSolutions)
            GenerateMap(actualLevel);
        else
            challengeGameFlowController.OnMapGenerated(numSolutions);
    }

    private int[] GetLevelConfig()
    {
        /**
         * Icecubes are represented as a number after LAST position of array
         * each array index inside each array element is the number of times one rule must appear into the map;
         */
        var levelsConfig = new List<int[]>();
        // Each row has twelve rule counts followed by the ice cube count, and the rule counts add
        // up to eight, the size of rulesInstances. For example, the final row holds eight rules
        // and allows eight frozen ships.
        levelsConfig.Add(new int[]{ 1, 2, 2, 2, 1, 0, 0, 0, 0, 0, 0, 0, 1 });
        levelsConfig.Add(new int[]{ 1, 1, 1, 2, 2, 1, 0, 0, 0, 0, 0, 0, 1 });
        levelsConfig.Add(new int[]{ 0, 1, 1, 2, 2, 2, 0, 0, 0, 0, 0, 0, 1 });
        levelsConfig.Add(new int[]{ 0, 0, 1, 3, 2, 2, 0, 0, 0, 0, 0, 0, 1 });
        levelsConfig.Add(new int[]{ 0, 0, 1, 2, 2, 3, 0, 0, 0, 0, 0, 0, 0 });
        levelsConfig.Add(new int[]{ 0, 0, 2, 2, 2, 1, 1, 0, 0, 0, 0, 0, 0 });
        levelsConfig.Add(new int[]{ 0, 2, 1, 1, 1, 2, 1, 0, 0, 0, 0, 0, 0 });
        levelsConfig.Add(new int[]{ 0, 1, 1, 2, 1, 1, 2, 0, 0, 0, 0, 0, 0 });
        levelsConfig.Add(new int[]{ 0, 0, 1, 1, 2, 2, 2, 0, 0, 0, 0, 0, 0 });
        levelsConfig.Add(new int[]{ 0, 0, 0, 2, 2, 2, 2, 0, 0, 0, 0, 0, 0 });
        levelsConfig.Add(new int[]{ 0, 0, 1, 2, 2, 1, 1, 1, 0, 0, 0, 0, 0 });
        levelsConfig.Add(new int[]{ 0, 0, 1, 1, 2, 2, 1, 1, 0, 0, 0, 0, 0 });
        levelsConfig.Add(new int[]{ 0, 0, 0, 2, 2, 2, 1, 1, 0, 0, 0, 0, 0 });
        levelsConfig.Add(new int[]{ 0, 0, 1, 1, 2, 1, 1, 2, 0, 0, 0, 0, 0 });
        levelsConfig.Add(new int[]{ 0, 0, 1, 1, 1, 2, 1, 2, 0, 0, 0, 0, 0 });
        levelsConfig.Add(new int[]{ 0, 0, 1, 1, 2, 1, 1, 1, 1, 0, 0, 0, 0 });
        levelsConfig.Add(new int[]{ 0, 0, 0, 1, 2, 2, 1, 1, 1, 0, 0, 0, 0 });
        levelsConfig.Add(new int[]{ 0, 0, 0, 0, 2, 2, 2, 1, 1, 0, 0, 0, 0 });
        levelsConfig.Add(new int[]{ 0, 0, 0, 1, 1, 1, 2, 2, 1, 0, 0, 0, 0 });
        levelsConfig.Add(new int[]{ 0, 0, 0, 1, 1, 1, 1, 2, 2, 0, 0, 0, 0 });
        levelsConfig.Add(new int[]{ 0, 0, 0, 0, 1, 1, 2, 2, 2, 0, 0, 0, 0 });
        levelsConfig.Add(new int[]{ 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0, 0 });
        levelsConfig.Add(new int[]{ 0, 0, 0, 1, 1, 2, 1, 1, 1, 1, 0, 0, 0 });
        levelsConfig.Add(new int[]{ 0, 0, 1, 1, 1, 3, 1, 0, 0, 1, 0, 0, 0 });
        levelsConfig.Add(new int[]{ 0, 0, 0, 2, 2, 2, 1, 0, 0, 1, 0, 0, 0 });
        levelsConfig.Add(new int[]{ 0, 0, 0, 0, 2, 2, 0, 2, 1, 1, 0, 0, 0 });
        levelsConfig.Add(new int[]{ 0, 0, 0, 1, 1, 2, 2, 1, 0, 0, 1, 0, 0 });
        levelsConfig.Add(new int[]{ 0, 0, 0, 1, 1, 2, 0, 0, 2, 1, 1, 0, 0 });
        levelsConfig.Add(new int[]{ 0, 0, 1, 0, 1, 0, 0, 2, 1, 2, 1, 0, 0 });
        levelsConfig.Add(new int[]{ 0, 0, 0, 1, 0, 1, 1, 1, 2, 1, 1, 0, 0 });
        levelsConfig.Add(new int[]{ 0, 0, 1, 1, 1, 0, 0, 1, 1, 1, 2, 0, 0 });
        levelsConfig.Add(new int[]{ 0, 0, 1, 1, 1, 2, 1, 0, 1, 0, 0, 1, 0 });
        levelsConfig.Add(new int[]{ 0, 0, 0, 1, 1, 2, 1, 1, 0, 1, 0, 1, 0 });
        levelsConfig.Add(new int[]{ 0, 0, 0, 1, 1, 0, 2, 1, 0, 2, 0, 1, 0 });
        levelsConfig.Add(new int[]{ 0, 0, 0, 1, 1, 1, 1, 1, 0, 1, 1, 1, 0 });
        levelsConfig.Add(new int[]{ 0, 0, 1, 0, 1, 0, 2, 1, 1, 0, 1, 1, 0 });
        levelsConfig.Add(new int[]{ 0, 0, 0, 1, 1, 2, 1, 1, 1, 1, 0, 0, 3 });
        levelsConfig.Add(new int[]{ 0, 0, 1, 1, 1, 3, 1, 0, 0, 1, 0, 0, 3 });
        levelsConfig.Add(new int[]{ 0, 0, 0, 2, 2, 2, 1, 0, 0, 1, 0, 0, 3 });
        levelsConfig.Add(new int[]{ 0, 0, 0, 0, 2, 2, 0, 2, 1, 1, 0, 0, 3 });
        levelsConfig.Add(new int[]{ 0, 0, 0, 1, 1, 2, 2, 1, 0, 0, 1, 0, 3 });
        levelsConfig.Add(new int[]{ 0, 0, 0, 1, 1, 2, 0, 0, 2, 1, 1, 0, 3 });
        levelsConfig.Add(new int[]{ 0, 0, 1, 0, 1, 0, 0, 2, 1, 2, 1, 0, 3 });
        levelsConfig.Add(new int[]{ 0, 0, 0, 1, 0, 1, 1, 1, 2, 1, 1, 0, 3 });
        levelsConfig.Add(new int[]{ 0, 0, 1, 1, 1, 0, 0, 1, 1, 1, 2, 0, 3 });
        levelsConfig.Add(new int[]{ 0, 0, 1, 1, 1, 2, 1, 0, 1, 0, 0, 1, 3 });
        levelsConfig.Add(new int[]{ 0, 0, 0, 1, 1, 2, 1, 1, 0, 1, 0, 1, 3 });
        levelsConfig.Add(new int[]{ 0, 0, 0, 1, 1, 0, 2, 1, 0, 2, 0, 1, 3 });
        levelsConfig.Add(new int[]{ 0, 0, 0, 1, 1, 1, 1, 1, 0, 1, 1, 1, 3 });
        levelsConfig.Add(new int[]{ 0, 0, 1, 0, 1, 0, 2, 1, 1, 0, 1, 1, 3 });
        levelsConfig.Add(new int[]{ 0, 0, 1, 0, 1, 0, 2, 1, 1, 0, 1, 1, 8 });

        // Levels index rows directly, and levels past the table reuse its last row. Level 1 reads
        // the second row and level 60 reads the last.
        var max = actualLevel >= levelsConfig.Count ? levelsConfig.Count - 1 : actualLevel;

        return levelsConfig[max];
    }

    private BoardColor GetOtherAlienColorForColor(BoardColor boardColor, ref BoardColor[] otherColors)
    {
        var result = BoardColor.EMPTY;
        List<BoardColor> aux = new List<BoardColor>();
        foreach (BoardColor c in otherColors)
        {
            // Takes the first colour that differs from the rule's own colour. Example: with
            // colours RED and BLUE and own colour RED, the result is BLUE and only RED is left. If
            // no colour differs, the result stays EMPTY and the array is unchanged.
            if(c != boardColor && result == BoardColor.EMPTY)
            {
                result = c;
            }
            aux.Add(c);
        }

        aux.Remove(result);
        otherColors = aux.ToArray();

        return result;
    }

    private BoardColor GetAlienColor(int index)
    {
        // Index 0, and any index outside 1 to 7, gives ORANGE.
        BoardColor result = BoardColor.ORANGE;
        switch (index)
        {
            case 1:
                result = BoardColor.GREY;
                break;
            case 2:
                result = BoardColor.PINK;
                break;
            case 3:
                result = BoardColor.BLUE;
                break;
            case 4:
                result = BoardColor.GREEN;
                break;
            case 5:
                result = BoardColor.RED;
                break;
            case 6:
                result = BoardColor.PURPLE;
                break;
            case 7:
                result = BoardColor.YELLOW;
                break;

        }
        return result;
    }

    private Vector2 GetPosition(int index)
    {
        // Lays the eight rules out in two columns 330 apart, with four rows stepping down by 220.
        // Index 0 and any other index stay at the origin.
        Vector2 position = new Vector2(0, 0);

        switch (index)
        {
            case 1:
                position = new Vector2(0, -220);
                break;

            case 2:
                position = new Vector2(0, -440);
                break;

            case 3:
                position = new Vector2(0, -660);
                break;

            case 4:
                position = new Vector2(330, 0);
                break;

            case 5:
                position = new Vector2(330, -220);
                break;

            case 6:
                position = new Vector2(330, -440);
                break;

            case 7:
                position = new Vector2(330, -660);
                break;
            default:
                break;
        }

        return position;
    }
}
