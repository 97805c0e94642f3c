/*
 * When isActive is set during PLAYING, Update clears it and runs one freeze: the first
 * maxFrozenShips of a copy of ships, after Shuffle.ShuffleElements, are disabled, and after
 * frozenTime seconds every ship is enabled again. maxFrozenShips must not exceed the length of
 * ships.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FrozeController : MonoBehaviour
{
    public bool isActive;
    public int maxFrozenShips;
    public float frozenTime = 5f;
    public Button[] ships;

    private GameController gamec;

    void Start()
    {
        gamec = FindObjectOfType<GameController>();
    }

    void Update()
    {
        //One freeze per level
        if (isActive && gamec.gameState == GameState.PLAYING)
        {
            isActive = false;
            StartCoroutine(Froze());
        }
    }

    IEnumerator Froze()
    {
        Button[] frozen = (Button[])ships.Clone();
        Shuffle.ShuffleElements(frozen);
        for (int i = 0; i < maxFrozenShips; i++)
            frozen[i].enabled = false;

        yield return new WaitForSeconds(frozenTime);

        foreach (Button ship in frozen)
            ship.enabled = true;
    }
}
