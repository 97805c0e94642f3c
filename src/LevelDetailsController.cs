/*
 * Writes the level, the solution count and the score as plain integers into their three texts.
 */
using TMPro;
using UnityEngine;

public class LevelDetailsController : MonoBehaviour
{
    public TextMeshProUGUI levelText;
    public TextMeshProUGUI solutionsText;
    public TextMeshProUGUI scoreText;

    public void SetData(int lvl, int solutions, int score)
    {
        levelText.text = lvl.ToString();
        solutionsText.text = solutions.ToString();
        scoreText.text = score.ToString();
    }
}
