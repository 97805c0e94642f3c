/*
 * Paints a set of UI images in one colour per BoardColor, with a dark palette for pieces in use
 * and a light one for free pieces. A forceColor other than EMPTY repaints every frame in the light
 * palette.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartsPainter : MonoBehaviour
{
    public Image[] PartsToPaint;
    public BoardColor forceColor;

    private void Update()
    {
        // Because this runs every frame, it overrides SetColor calls from elsewhere while
        // forceColor is set.
        if (forceColor != BoardColor.EMPTY)
            SetColor(forceColor, false);
    }

    public void SetColor(BoardColor color, bool inUse)
    {
        foreach (Image i in PartsToPaint)
        {
            //property
            i.color = inUse ? GetInUseColor(color) : GetFreeColor(color);
        }
    }

    /// <summary>
    /// In-use colours keep every channel at or below 0.5; EMPTY and unlisted values fall back to
    /// black.
    /// </summary>
    public Color GetInUseColor(BoardColor c)
    {
        switch(c)
        {
            case BoardColor.BLUE: return new Color(0.3f, 0.4f, 0.5f, 1f);
            case BoardColor.GREEN: return new Color(0.3f, 0.5f, 0.3f, 1f);
            case BoardColor.GREY: return new Color(0.35f, 0.35f, 0.35f, 1f);
            case BoardColor.ORANGE: return new Color(0.5f, 0.35f, 0f, 1f);
            case BoardColor.PINK: return new Color(0.5f, 0.25f, 0.5f, 1f);
            case BoardColor.PURPLE: return new Color(0.35f, 0.2f, 0.5f, 1f);
            case BoardColor.RED: return new Color(0.5f, 0.25f, 0.25f, 1f);
            case BoardColor.YELLOW: return new Color(0.5f, 0.5f, 0.25f, 1f);
            default: return Color.black;
        }
    }

    /// <summary>
    /// Free colours are roughly double the in-use ones: RED is (0.5, 0.25, 0.25) in use and (1,
    /// 0.5, 0.5) free.
    /// </summary>
    public Color GetFreeColor(BoardColor c)
    {
        switch (c)
        {
            case BoardColor.BLUE: return new Color(0.6f, 0.8f, 1f, 1f);
            case BoardColor.GREEN: return new Color(0.6f, 1f, 0.6f, 1f);
            case BoardColor.GREY: return new Color(0.7f, 0.7f, 0.7f, 1f);
            case BoardColor.ORANGE: return new Color(1f, 0.7f, 0f, 1f);
            case BoardColor.PINK: return new Color(1f, 0.5f, 1f, 1f);
            case BoardColor.PURPLE: return new Color(0.7f, 0.4f, 1f, 1f);
            case BoardColor.RED: return new Color(1f, 0.5f, 0.5f, 1f);
            case BoardColor.YELLOW: return new Color(1f, 1f, 0.5f, 1f);
            default: return Color.black;
        }
    }

}
