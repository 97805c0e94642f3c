/*
 * Tracks the level and the running score of a challenge run; NewGame and NextMap request a map for
 * the level, and OnMapGenerated restarts the game controller with the solution count.
 */
using UnityEngine;

public class ChallengeGameFlowController : MonoBehaviour
{
    public MapGenerator mapGenerator;
    public ChallengeGameController gameController;

    private int level;
    private int score;

    void Start()
    {
        NewGame();
    }

    public void NewGame()
    {
        level = 1;
        score = 0;
        mapGenerator.GenerateMap(level);
    }

    public void NextMap(int hours)
    {
        score += hours;
        level++;
        mapGenerator.GenerateMap(level);
    }

    public void OnMapGenerated(int numSolutions)
    {
        gameController.Restart(level, score, numSolutions);
    }
}
