// Stand-in for the game's ad service: it is not rebuilt here, and ShowAd shows nothing.
using UnityEngine;

public class AdsController : MonoBehaviour
{
    public void ShowAd()
    {
    }
}
