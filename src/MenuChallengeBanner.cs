/*
 * Sets the banner text from a stored unlock value: zero or missing shows MENU_PANEL_1, a positive
 * value shows MENU_PANEL_2.
 */
using TMPro;
using UnityEngine;

public class MenuChallengeBanner : MonoBehaviour
{
    public string unLockString;

    public void Start()
    {
        int unLockValue = PlayerPrefs.GetInt(unLockString);
        GetComponentInChildren<TextMeshProUGUI>().text = unLockValue <= 0 ? GetTextLock() : GetTextUnlock();
    }

    string GetTextLock()
    {
        return LangFactory.GetDictionary().GetTranslation("MENU_PANEL_1");
    }

    string GetTextUnlock()
    {
        return LangFactory.GetDictionary().GetTranslation("MENU_PANEL_2");
    }

}
