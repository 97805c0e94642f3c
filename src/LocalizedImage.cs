/*
 * Shows the sprite for the current language, indexing sprites by the LANGS value (0 Spanish, 1
 * English); refresh reapplies it every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizedImage : MonoBehaviour
{
    public Image image;
    public Sprite[] sprites;

    public bool refresh;
    public void Start()
    {
        UpdateImage();
    }

    private void Update()
    {
        if (refresh)
            UpdateImage();
    }

    void UpdateImage()
    {
        int lang = (int)LangFactory.GetLang();

        image.sprite = sprites[lang];
    }

}
