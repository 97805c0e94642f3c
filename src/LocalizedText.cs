/*
 * Fills a text field with the translation of textKey at start, and again every frame while refresh
 * is set, so the text follows language changes.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LocalizedText : MonoBehaviour
{
    public TextMeshProUGUI textObject;
    public string textKey;

    public bool refresh;

    public void Start()
    {
        UpdateText();
    }

    private void Update()
    {
        if(refresh)
            UpdateText();
    }

    void UpdateText()
    {
        string text = LangFactory.GetDictionary().GetTranslation(textKey);
        textObject.text = text;
    }

}
