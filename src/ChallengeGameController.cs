/*
 * Adapts the game controller to challenge mode, where a flow controller supplies each map. Restart
 * resets the board and timer and shows a level details layer, and InitGame then hides that layer
 * and starts the countdown. Exiting passes a value derived from the score to the flow controller,
 * and victory needs the full score of 3.
 */
using UnityEngine;

public class ChallengeGameController : GameController
{

    public ChallengeGameFlowController gameFlowController;
    public LevelDetailsController detailsLayer;

    public void ExitGame()
    {
        int hours = 0;

        if (gameState == GameState.END)
            hours = 3 - board.GetScore();

        gameFlowController.NextMap(hours);
    }

    new public void OnRestartGame()
    {
        transform.GetComponentInChildren<InitialCountdown>().CleanCount();
        StopCoroutine("TimerCoroutine");
        gameState = GameState.PAUSE;
        gameFlowController.NewGame();
    }

    internal void Restart(int lvl, int score, int solutions)
    {
        gameState = GameState.STARTING;
        finishWindow.SetActive(false);
        scoreWindow.SetActive(false);
        board = new Board();
        gameTime = maxGameTime;

        detailsLayer.gameObject.SetActive(true);
        detailsLayer.SetData(lvl, solutions, score);
    }

    new public void InitGame()
    {
        detailsLayer.gameObject.SetActive(false);
        transform.GetComponentInChildren<InitialCountdown>().StartCount();
    }

    protected override bool IsVictory()
    {
        return board.GetScore() >= 3;
    }
}
