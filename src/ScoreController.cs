/*
 * Fills in the end-of-game score window. The background shows victory or defeat, and a score from
 * 0 to 3 picks the matching star count, sound and localized message.
 */
using TMPro;
using UnityEngine;

public class ScoreController : MonoBehaviour
{

	public string keyScoreText1 = "GAME_SCORE_WINDOW_TEXT_1";
	public string keyScoreText2 = "GAME_SCORE_WINDOW_TEXT_2";
	public string keyScoreText3 = "GAME_SCORE_WINDOW_TEXT_3";
	public string keyScoreText4 = "GAME_SCORE_WINDOW_TEXT_4";
	public TextMeshProUGUI messageText;

	public Sprite backgroundVictory;
	public Sprite backgroundDefeat;
	public UnityEngine.UI.Image background;

	public AudioClip audio0Stars;
	public AudioClip audio1Star;
	public AudioClip audio2Stars;
	public AudioClip audio3Stars;

	public GameObject star1;
	public GameObject star2;
	public GameObject star3;

	public void UpdateScore(int score, bool isVictory)
    {
		var dictionary = LangFactory.GetDictionary();

		// Victory is decided by the caller, so the same star count can show either background. For
		// example, 2 stars is a win in the normal game but not in challenge mode.
		background.sprite = isVictory ? backgroundVictory : backgroundDefeat;

		// Message keys run in reverse order: 3 stars uses TEXT_1 and 0 stars uses TEXT_4. A score
		// outside 0 to 3 changes only the background and leaves the stars, text and sound as they
		// were.
		switch (score)
		{
			case 3:
				transform.GetComponent<AudioSource>().PlayOneShot(audio3Stars);
				messageText.text = dictionary.GetTranslation(keyScoreText1);
				star1.SetActive(true);
				star2.SetActive(true);
				star3.SetActive(true);
				break;
			case 2:
				transform.GetComponent<AudioSource>().PlayOneShot(audio2Stars);
				messageText.text = dictionary.GetTranslation(keyScoreText2);
				star1.SetActive(true);
				star2.SetActive(true);
				star3.SetActive(false);
				break;
			case 1:
				transform.GetComponent<AudioSource>().PlayOneShot(audio1Star);
				messageText.text = dictionary.GetTranslation(keyScoreText3);
				star1.SetActive(true);
				star2.SetActive(false);
				star3.SetActive(false);
				break;
            case 0:
				transform.GetComponent<AudioSource>().PlayOneShot(audio0Stars);
				messageText.text = dictionary.GetTranslation(keyScoreText4);
				star1.SetActive(false);
				star2.SetActive(false);
				star3.SetActive(false);
				break;
        }
    }
}
