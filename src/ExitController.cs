/*
 * Hides the exit confirmation window at start, shows or hides it on request, and quits the
 * application when exit is confirmed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitController : MonoBehaviour {

    public GameObject exitWindow;

	void Start () {
        //Close exit window
        CloseExitWindow();
    }

    public void OpenExitWindow()
    {
        //Enable window
        exitWindow.SetActive(true);
    }

    public void CloseExitWindow()
    {
        //Dissable window
        exitWindow.SetActive(false);
    }

    public void OnExit()
    {
        //Quit Game
        Application.Quit();
    }

}
