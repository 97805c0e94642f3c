/*
 * Runs one round of the puzzle. StartGame resets the board and timer and starts the countdown,
 * which calls back OnInitialCountdownEnd to enter PLAYING and start a one-second timer coroutine.
 * While playing, picking an alien sets actualAlienSelected and picking a ship places that colour
 * on the board. When time runs out, OnEndGame scores the board through the rules controller and
 * shows the score window. ExitGame stores the best score per map and loads the next scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public int mapId = 0;
    public int maxGameTime = 60;
    public GameState gameState;

    public bool forceShowHints = false;
    public string nextGameScene = "SelectMap";

    public GameObject finishWindow;
    public GameObject scoreWindow;

    public BoardColor actualAlienSelected;

    public AudioClip bsoInGame;

    public int gameTime;
    public Board board = new Board();

    public RulesController rulesController;
    public bool[] hints = new bool[8];

    public bool startGameOnInit = true;
    // Use this for initialization
    public void Start()
    {
        gameState = GameState.PAUSE;

        if (startGameOnInit)
            StartGame();

        for (int i = 0; i <= 7; i++)
        {
            hints[i] = false;
        }

    }

    // Update is called once per frame
    public void Update()
    {
        // Hints are computed only while playing with an alien selected, and only when that alien's
        // rule allows hints or forceShowHints is set. Each slot's flag says whether the rule
        // accepts that slot on the current board.
        if (actualAlienSelected != BoardColor.EMPTY && gameState == GameState.PLAYING)
        {
            var basicRule = rulesController.mapConfig.GetRuleByAlienColor(actualAlienSelected);
            if (basicRule.showHints || forceShowHints)
            {
                for (int i = 0; i <= 7; i++)
                {
                    hints[i] = basicRule.Evaluate(i, board);
                }
            }
        }
        else
        {
            for (int i = 0; i <= 7; i++)
            {
                hints[i] = false;
            }
        }
    }


    public void OnShipPicked(int boardIndex)
    {
        if (gameState == GameState.PLAYING)
        {
            // With no alien selected this places EMPTY, which clears the slot.
            board.SetColor(boardIndex, actualAlienSelected);

            // The finish window appears only once all eight slots are filled.
            finishWindow.SetActive(board.GetNotEmptyCount() > 7);

            actualAlienSelected = BoardColor.EMPTY;
        }
    }


    public void StartGame()
    {
        gameTime = maxGameTime;
        actualAlienSelected = BoardColor.EMPTY;
        gameState = GameState.STARTING;
        finishWindow.SetActive(false);
        scoreWindow.SetActive(false);
        board = new Board();

        transform.GetComponentInChildren<InitialCountdown>().StartCount();
    }

    public void ExitGame()
    {
        // Keeps the best score for each map under the key Map plus the map id; an unsaved key
        // reads as 0.
        if (PlayerPrefs.GetInt("Map" + mapId) < board.GetScore())
            PlayerPrefs.SetInt("Map" + mapId, board.GetScore());

        if (mapId == 20 && IsVictory())
        {
            AnalyticsEvent.Custom("adventureFinished", new Dictionary<string, object>
            {
                { "time_elapsed", Time.timeSinceLevelLoad }
            });

            PlayerPrefs.SetInt("ChallengeMode", 1);
            nextGameScene = "FinishAdventure";
        }

        var ads = FindObjectOfType<AdsController>();
        if (ads != null)
            ads.ShowAd();

        SceneManager.LoadScene(nextGameScene, LoadSceneMode.Single);
    }

    public void OnEndGame()
    {
        GetComponent<AudioSource>().Stop();
        gameState = GameState.END;
        board = rulesController.EvaluateBoard(board);
        finishWindow.SetActive(false);
        scoreWindow.SetActive(true);
        scoreWindow.GetComponent<ScoreController>().UpdateScore(board.GetScore(), IsVictory());
    }

    protected virtual bool IsVictory()
    {
        return board.GetScore() >= 2;
    }

    private IEnumerator TimerCoroutine()
    {
        // Each pass waits one second. Starting from 60, the count reaches 0 about 59 seconds in,
        // and OnEndGame runs on the next tick. OnEndGame sets END, which ends the loop.
        while (gameState == GameState.PLAYING)
        {
            if (gameTime >= 1)
                gameTime--;
            else
                OnEndGame();

            yield return new WaitForSeconds(1.0f);
        }
    }

    public void OnInitialCountdownEnd()
    {
        gameState = GameState.PLAYING;
        GetComponent<AudioSource>().Stop();
        GetComponent<AudioSource>().PlayOneShot(bsoInGame);
        StartCoroutine("TimerCoroutine");
    }

    internal int GetGameTime()
    {
        return gameTime;
    }
}
