/*
 * Mirrors the game timer on screen every frame, drives the timer animator's Playing flag, and
 * plays a warning beep sequence when three seconds remain.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class TimerController : MonoBehaviour
{
    public TextMeshProUGUI textGui;
    public AudioClip beep1;
    public AudioClip beep2;

    public Animator timerAnimator;

    private GameController gmc;
    private bool beepEnabled;

    // Use this for initialization
    void Start()
    {
        gmc = FindObjectOfType<GameController>();
    }

    // Update is called once per frame
    void Update()
    {
        textGui.text = gmc.GetGameTime().ToString();

        timerAnimator.SetBool("Playing", gmc.gameState == GameState.PLAYING);

        // The time reads 3 for a whole second of frames. beepEnabled keeps only one sequence
        // running, and it clears three seconds later, after the time has moved on.
        if (gmc.gameState == GameState.PLAYING && gmc.GetGameTime() == 3 && beepEnabled == false)
            StartCoroutine("BeepCoroutine");
    }

    private IEnumerator BeepCoroutine()
    {
        beepEnabled = true;
        transform.GetComponent<AudioSource>().PlayOneShot(beep1);

        yield return new WaitForSeconds(1.0f);

        transform.GetComponent<AudioSource>().PlayOneShot(beep1);

        yield return new WaitForSeconds(1.0f);

        transform.GetComponent<AudioSource>().PlayOneShot(beep1);

        yield return new WaitForSeconds(1.0f);

        // This last, different beep comes three seconds after the first, around when the timer
        // reaches zero.
        transform.GetComponent<AudioSource>().PlayOneShot(beep2);
        beepEnabled = false;
    }

}
