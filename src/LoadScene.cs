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
        AudioSource audioClip = null;
        if (AudioListener.volume > 0)
        {
            audioClip = this.transform.GetComponent<AudioSource>();
            if (!audioClip)
                audioClip = this.GetComponentInChildren<AudioSource>();
        }
        //timer
        float timer = audioClip ? audioClip.clip.length : 0;
        yield return new WaitForSeconds(timer);
        //LoadScene
        SceneManager.LoadScene(mapToLoad, LoadSceneMode.Single);
    }

}
