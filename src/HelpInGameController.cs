/*
 * Shows a timed help tip when the player keeps an alien selected without placing it. While playing
 * with a selection, it measures elapsed game time, and every five seconds it forces hints on for
 * all rules and opens the tip window. Deselecting or leaving PLAYING closes the window and
 * restores each rule's saved showHints. The saved flags live in prevHintsState, indexed by the
 * same fixed colour order in every loop, so that order must stay identical everywhere.
 */
using System.Collections;
using UnityEngine;

public class HelpInGameController : MonoBehaviour
{
    public RulesController rc;
    public GameController gc;
    public GameObject window;
    public LocalizedText localizedText;

    private string[] tipsTexts = new string[] {"HELP_IN_GAME_TEXT_1", "HELP_IN_GAME_TEXT_2",
                                               "HELP_IN_GAME_TEXT_3", "HELP_IN_GAME_TEXT_4"};

    private bool[] prevHintsState = new bool[8];
    private int lastTime = 0;
    private int index = 0;
    private bool isHelpActive = false;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("StoreActualHintsConfig");
    }

    private IEnumerator StoreActualHintsConfig()
    {
        // The first snapshot of showHints, and the tip shuffle, happen half a second after Start
        // rather than at once.
        yield return new WaitForSeconds(0.5f);
        int i = 0;
        BoardColor[] list =
        {
            BoardColor.BLUE, BoardColor.GREEN, BoardColor.GREY, BoardColor.ORANGE,
            BoardColor.PINK, BoardColor.PURPLE, BoardColor.RED, BoardColor.YELLOW
        };
        foreach (BoardColor c in list)
        {
            BasicRule br = rc.mapConfig.GetRuleByAlienColor(c);
            prevHintsState[i] = br.showHints;
            i++;
        }
        Shuffle.ShuffleElements(tipsTexts);
    }
        
    public void ResetHelp()
    {
        lastTime = 0;
        HideHelp();
    }

    void Update()
    {
        if (gc.gameState == GameState.PLAYING && gc.actualAlienSelected != BoardColor.EMPTY)
        {
            if (lastTime == 0)
            {
                // gameTime counts down, so lastTime minus gameTime is the elapsed seconds. For
                // example, if 42 is captured, help shows at 37. ShowHelp resets lastTime to 0, so
                // the next frame captures again and the tip repeats every five seconds.
                lastTime = gc.gameTime;
            }
            else if (lastTime - gc.gameTime >= 5)
            {   
                ShowHelp();
            }
            isHelpActive = true;
        } else {
            if (isHelpActive)
                HideHelp();
            isHelpActive = false;
            lastTime = 0;
        }
    }

    void ShowHelp()
    {
        if (gc.actualAlienSelected != BoardColor.EMPTY)
        {
            int i = 0;
            BoardColor[] list =
            {
                BoardColor.BLUE, BoardColor.GREEN, BoardColor.GREY, BoardColor.ORANGE,
                BoardColor.PINK, BoardColor.PURPLE, BoardColor.RED, BoardColor.YELLOW
            };
            foreach (BoardColor c in list)
            {
                BasicRule br = rc.mapConfig.GetRuleByAlienColor(c);
                // Original flags are saved only while the window is closed, so repeated calls
                // don't overwrite them with the forced true values.
                if (!window.activeSelf)
                    prevHintsState[i] = br.showHints;
                br.showHints = true;
                i++;
            }
            lastTime = 0;
            localizedText.textKey = getRandomTipText();
            window.SetActive(true);
        }
    }

    string getRandomTipText()
    {
        // Steps through the shuffled keys in order and wraps after the fourth.
        if (index >= tipsTexts.Length)
        {
            index = 0;
        }
        string textKey = tipsTexts[index];
        index++;
        return textKey;
    }

    void HideHelp()
    {
        int i = 0;
        foreach (BoardColor c in new BoardColor[]{
            BoardColor.BLUE, BoardColor.GREEN, BoardColor.GREY, BoardColor.ORANGE,
            BoardColor.PINK, BoardColor.PURPLE, BoardColor.RED, BoardColor.YELLOW
        })
        {
            BasicRule br = rc.mapConfig.GetRuleByAlienColor(c);
            br.showHints = prevHintsState[i];
            i++;
        }
        window.SetActive(false);
    }
}
