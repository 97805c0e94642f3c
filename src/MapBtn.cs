/*
 * Shows a map's stored star score and unlocks its button when the previous map scored at least two
 * points.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MapBtn : MonoBehaviour
{
    public int mapId;

    public StarsController stars;

    public ActiveInactiveImageController[] partsToActive;

    public GameObject padlock;

    bool isUnlock = false;

    public void Start()
    {
        int points = PlayerPrefs.GetInt("Map" + mapId);
        // The default of 3 means map 1 is always unlocked; for map 3 the check reads "Map2".
        int prevPoints = 3;
        if (mapId > 1)
            prevPoints = PlayerPrefs.GetInt("Map" + (mapId-1));

        stars.ShowScore(points);
        //Unlock logic
        isUnlock = prevPoints >= 2;
        if (isUnlock)
        {
            padlock.SetActive(false);
            //active parts
            foreach (ActiveInactiveImageController c in partsToActive)
            {
                c.SetActive();
            }
        } 
    }

    public void LoadMap()
    {
        // The scene name follows the same pattern, so mapId 4 loads "Map4".
        if(isUnlock)
            SceneManager.LoadScene("Map" + mapId, LoadSceneMode.Single);
    }

 

}
