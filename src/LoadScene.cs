/*
 * Loads a named scene when the button is clicked, after waiting as long as the button's sound clip
 * so the sound can finish.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadScene : MonoBehaviour
{
    //Load different map
    public string mapToLoad;

    //Button Action
    public void OnClick()
    {
        StartCoroutine("Navegate");
    }

    IEnumerator Navegate()
    {
        AudioSource audioSource = null;
        // With volume at zero no source is looked up and the wait is 0.
        if (AudioListener.volume > 0)
        {
            audioSource = this.transform.GetComponent<AudioSource>();
            if (!audioSource)
                audioSource = this.GetComponentInChildren<AudioSource>();
        }
        //timer
        float timer = audioSource ? audioSource.clip.length : 0;
        yield return new WaitForSeconds(timer);
        //LoadScene
        SceneManager.LoadScene(mapToLoad, LoadSceneMode.Single);
    }

}
