/*
 * Steps a painter through the eight colours in a fixed order, once per second after a one-second
 * delay, wrapping back to the first.
 */
using UnityEngine;

public class RandomColors : MonoBehaviour
{
    public PartsPainter painter;

    BoardColor[] validColors = new BoardColor[]{
        BoardColor.BLUE,BoardColor.GREEN,BoardColor.GREY,BoardColor.ORANGE,
        BoardColor.PINK,BoardColor.PURPLE,BoardColor.RED,BoardColor.YELLOW
    };

    int position = 0;

    private void Start()
    {
        InvokeRepeating("ChangeALienColor",1,1);
    }

    public void ChangeALienColor()
    {
        BoardColor color = validColors[position];
        painter.SetColor(color, false);
        position++;
        // After index 7 the position returns to 0.
        if (position >= validColors.Length)
            position = 0;
    }

}
