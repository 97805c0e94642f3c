/*
 * Checks by brute force whether a map configuration can be solved, and can unlock every map. Start
 * builds every ordering of the eight colours once; LoadMap swaps the config prefab under
 * mapConfigHolder and starts the Evaluate coroutine, which tests each ordering and lets the
 * solutions slider browse the valid ones through DrawSolution.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MapEvaluator : MonoBehaviour
{

    public TextMeshProUGUI mapNameTxt;

    public TextMeshProUGUI outputTxt;

    public TextMeshProUGUI btnLoaderTxt;

    public Transform mapConfigHolder;

    public Slider slider;

    List<List<BoardColor>> possibleSolutions;
    List<List<BoardColor>> validSolutions;

    public Slider solutionsSlider;

    public PartsPainter[] solutionPainters;

    public GameObject mapSolutionsWindow;

    public void Start()
    {
        mapSolutionsWindow.SetActive(false);
        //Genaltion of all posible solutions
        List<BoardColor> validColors = new List<BoardColor>(new BoardColor[] { BoardColor.BLUE, BoardColor.GREEN, BoardColor.GREY, BoardColor.ORANGE, BoardColor.PINK, BoardColor.PURPLE, BoardColor.RED, BoardColor.YELLOW });
        // Eight colours give 8! = 40320 orderings, which are reused for every map loaded.
        possibleSolutions = Permutations.Generate(validColors);
        outputTxt.text = "Validate 8! = " + possibleSolutions.Count + " possibles solutions"; 
    }

    public void OnSiliderChange()
    {
        btnLoaderTxt.text = "Load Map " + slider.value;
    }

    public void UnlockAllMaps()
    {
        PlayerPrefs.SetInt("ChallengeMode", 1);
        // Maps 1 to 20 get a score of 3, above the two points MapBtn needs to unlock the next map.
        for (int i = 1; i <= 20;i++)
        {
            PlayerPrefs.SetInt("Map"+i, 3);
        }
    }

    public void LoadMap()
    {
        mapSolutionsWindow.SetActive(false);
        // Stops an evaluation still in its initial wait, so only one runs after the config
        // changes.
        StopCoroutine("Evaluate");
        //Destory
        if (mapConfigHolder.childCount > 0)
            Destroy(mapConfigHolder.GetChild(0).gameObject);
        //Instantiate
        GameObject g = (GameObject)Instantiate(Resources.Load("Prefabs/MapConfigs/Map" + slider.value + "Config"), mapConfigHolder.position, mapConfigHolder.rotation);
        g.transform.SetParent(mapConfigHolder);
        g.transform.localScale = new Vector3(1, 1, 1);

        //Update information
        mapConfigHolder.GetComponent<RulesController>().mapConfig = g.GetComponent<MapConfig>();
        mapNameTxt.text = slider.value.ToString();

        //Evalutate the posible solutions
        StartCoroutine("Evaluate");
    }

    IEnumerator Evaluate()
    {
        outputTxt.text = "Evaluating solutions...";

        // Besides letting the text show, the wait lets the deferred Destroy finish, so GetChild(0)
        // in EvaluateSolution reaches the new config.
        yield return new WaitForSeconds(0.3f);
        //Evaluated all posible solutions
        validSolutions = new List<List<BoardColor>>();
        // The whole loop runs within one frame, with no further yield.
        foreach(List<BoardColor> solution in possibleSolutions)
        {
            bool isValidSolution = EvaluateSolution(solution);
            if(isValidSolution)
            {
                validSolutions.Add(solution);
            }
        }

        solutionsSlider.value = 0;
        //Show results
        if (validSolutions.Count > 0)
        {
            outputTxt.text = "Valid solutions " + validSolutions.Count + " of " + possibleSolutions.Count;

            mapSolutionsWindow.SetActive(true);
            // The range 0 to count minus 1 matches the indices of validSolutions.
            solutionsSlider.maxValue = validSolutions.Count - 1;
            DrawSolution();
        }
        else
        {
            solutionsSlider.maxValue = 0;
            outputTxt.text = "Map Config is not resoluble";
        }

        yield return null;
    }

    public void DrawSolution()
    {
        solutionsSlider.GetComponentInChildren<TextMeshProUGUI>().text = "Solution " + solutionsSlider.value;
        List<BoardColor> sol = validSolutions[(int)solutionsSlider.value];
        int i = 0;
        foreach (BoardColor c in sol)
        {
            // Needs at least eight painters; painter i shows the colour at board position i.
            solutionPainters[i].SetColor(c,false);
            i++;
        }
    }

    /// <summary>
    /// Places colour i at position i of a fresh board, then requires every colour's rule to accept
    /// its position, returning false at the first rejection.
    /// </summary>
    bool EvaluateSolution(List<BoardColor> solution)
    {
        //Generate Board
        Board tempBoard = new Board();
        int position = 0;
        foreach(BoardColor c in solution)
        {
            tempBoard.SetColor(position, c);
            position++;
        }

        //Evaluate Solution with a board
        position = 0;
        foreach (BoardColor c in solution)
        {
            //valid fixed position
            if (!mapConfigHolder.transform.GetChild(0).GetComponent<MapConfig>().GetRuleByAlienColor(c).Evaluate(position, tempBoard))
                return false;
            position++;
        }

        return true;
    }


}
