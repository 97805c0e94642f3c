/*
 * Shows the developers window from the fifth OnTouch call on; the counter never goes down.
 */
using UnityEngine;

public class DevelopersMode : MonoBehaviour
{
    int touchCounter = 0;
    public GameObject developersModeWindow;

    public void OnTouch()
    {
        touchCounter++;
    }

    private void Update()
    {
        developersModeWindow.SetActive(touchCounter >= 5);
            
    }
}
