/*
 * Shows a menu item as locked or unlocked from a stored integer and loads its scene on click.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadSceneItemLocked : MonoBehaviour
{
    //Load different map
    public string mapToLoad;

    //check active
    public string unLockString;
    //padlock
    public GameObject padlock;
    //highlited object
    public GameObject active;
    //shadow object
    public GameObject inactive;

    public void Start()
    {
        // A missing key reads as 0, so the item stays locked until a positive value is stored.
        int unLockValue = PlayerPrefs.GetInt(unLockString);
        //Change active
        padlock.SetActive(unLockValue <= 0);
        // Disabling the Button keeps OnClick from firing while the item is locked; padlock and
        // shadow are shown opposite to highlight and button.
        GetComponent<Button>().enabled = unLockValue > 0;
        inactive.SetActive(unLockValue <= 0);
        active.SetActive(unLockValue > 0);
    }

    //Button Action
    public void OnClick()
    {
        //LoadScene
        SceneManager.LoadScene(mapToLoad, LoadSceneMode.Single);
    }

}
