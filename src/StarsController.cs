/*
 * Shows one star per point of score, up to three; 0 shows none.
 */
using UnityEngine;

public class StarsController : MonoBehaviour
{
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;

    public void ShowScore(int score)
    {
        star1.SetActive(score >= 1);
        star2.SetActive(score >= 2);
        star3.SetActive(score >= 3);
    }
}
