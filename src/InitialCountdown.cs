/*
 * Plays a three-two-one countdown, showing one digit object per second with a beep. It then plays
 * a different beep and calls the game controller's OnInitialCountdownEnd, about three seconds
 * after StartCount. CleanCount stops the coroutine and hides every digit.
 */
using System.Collections;
using UnityEngine;

public class InitialCountdown : MonoBehaviour
{
    private GameController gmc;
	public AudioClip beep1;
    public AudioClip beep2;

	public GameObject three;
	public GameObject two;
	public GameObject one;

    public void StartCount()
    {
		// The coroutine is started by name so CleanCount can stop it by the same name.
		StartCoroutine("CountTime");
    }

    public void CleanCount()
    {
        StopCoroutine("CountTime");
        one.SetActive(false);
        two.SetActive(false);
        three.SetActive(false);
    }

	IEnumerator CountTime()
	{
		for (int i = 0; i <= 3; i++)
		{
			switch (i)
			{
				case 0:
					transform.GetComponent<AudioSource>().PlayOneShot(beep1);
					three.SetActive(true);
					break;
				case 1:
					transform.GetComponent<AudioSource>().PlayOneShot(beep1);
					three.SetActive(false);
					two.SetActive(true);
					break;
				case 2:
					transform.GetComponent<AudioSource>().PlayOneShot(beep1);
					two.SetActive(false);
					one.SetActive(true);
					break;
				case 3:
					transform.GetComponent<AudioSource>().PlayOneShot(beep2);
					one.SetActive(false);
					FindObjectOfType<GameController>().OnInitialCountdownEnd();
					break;
			}

			yield return new WaitForSeconds(1.0f);
		}

	}
}
