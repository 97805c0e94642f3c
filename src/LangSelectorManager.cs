/*
 * Keeps a language dropdown in step with the stored preference, where option index equals the
 * LANGS value (0 Spanish, 1 English).
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LangSelectorManager : MonoBehaviour
{
    public TMP_Dropdown selector;

    public void Start()
    {
        UpdateOptions();
        //Update value
        selector.value = (int)LangFactory.GetLang();
    }

    public void UpdateOptions()
    {
        LangDictionary dic = LangFactory.GetDictionary();
        selector.options[0].text = dic.GetTranslation("SPANISH");
        selector.options[1].text = dic.GetTranslation("ENGLISH");
        if(selector.value == (int)LangFactory.LANGS.EN)
        {
            selector.captionText.text = dic.GetTranslation("ENGLISH");
        } else
        {
            selector.captionText.text = dic.GetTranslation("SPANISH");
        }
            
    }

    public void OnLangChange()
    {
        // The preference has to be written before Reload, because loading reads it to pick the
        // file.
        PlayerPrefs.SetInt("Lang", selector.value);
        LangFactory.Reload();
        // Relabels the options and the caption in the new language.
        UpdateOptions();
    }
   
}
