/*
 * Drives one alien selector button. Picking it toggles that colour as the game's current
 * selection. Every frame it re-reads the board and the game state to decide whether the button
 * works, is highlighted, shows eyes and animates. A colour already placed on the board can't be
 * selected and is drawn as used.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlienPicker : MonoBehaviour {
    
    public BoardColor alienColor;
    public GameObject[] eyes;
    public GameObject background;
    private PartsPainter painter;

    private GameController gamec;

    public void OnAlienPicked(){
        if(!gamec.board.IsColorInUse(alienColor)){
            // Picking the colour that is already selected clears the selection. For example,
            // picking BLUE twice gives BLUE and then EMPTY.
            gamec.actualAlienSelected = (gamec.actualAlienSelected == alienColor) ? BoardColor.EMPTY : alienColor;
        }
    }

    void Start () {
        painter = transform.GetComponent<PartsPainter>();
        gamec = FindObjectOfType<GameController>();
	}

	void Update () {
        transform.GetComponent<Button>().enabled = !gamec.board.IsColorInUse(alienColor) && (gamec.gameState == GameState.PLAYING);
        background.SetActive(gamec.actualAlienSelected == alienColor);

        painter.SetColor(alienColor, gamec.board.IsColorInUse(alienColor));

        foreach (GameObject eye in eyes)
        {
            eye.SetActive(!gamec.board.IsColorInUse(alienColor));
        }
        transform.GetComponent<AlienAnimatorController>().SetAnimationState(!gamec.board.IsColorInUse(alienColor) && (gamec.gameState == GameState.PLAYING));


    }
}
