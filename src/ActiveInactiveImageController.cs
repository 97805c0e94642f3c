/*
 * Puts activeSprite on the image when SetActive is called; nothing reverts it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActiveInactiveImageController : MonoBehaviour
{
    public Image image;
    public Sprite activeSprite;

    public void SetActive()
    {
        image.sprite = activeSprite;
    }
}
