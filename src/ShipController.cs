/*
 * Each frame shows position boardIndex of the GameController's board on this ship: the alien, with
 * that colour as forceColor, only when the position is not EMPTY; the hint from hints; and, at
 * END, right or wrong by the board's result.
 */
using UnityEngine;

public class ShipController : MonoBehaviour
{
    public int boardIndex;
    public PartsPainter alien;
    public GameObject hint;
    public GameObject right;
    public GameObject wrong;

    private GameController gamec;

    void Start()
    {
        gamec = FindObjectOfType<GameController>();
    }

    void Update()
    {
        BoardColor color = gamec.board.GetColorForPosition(boardIndex);
        alien.gameObject.SetActive(color != BoardColor.EMPTY);
        alien.forceColor = color;
        hint.SetActive(gamec.hints[boardIndex]);
        right.SetActive(gamec.gameState == GameState.END && gamec.board.GetResult(boardIndex));
        wrong.SetActive(gamec.gameState == GameState.END && !gamec.board.GetResult(boardIndex));
    }
}
