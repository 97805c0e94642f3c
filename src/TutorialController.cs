/*
 * Guides the first map's tutorial from the board contents: each frame, state is recomputed from
 * how many pieces are placed and whether a piece is selected, the game timer is held at its
 * maximum until a second piece is placed, and the matching translated hint is shown.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TutorialController : MonoBehaviour {

    public TextMeshProUGUI messageText;
    GameController gmc;
    public int state;

    public void Start()
    {
        gmc = FindObjectOfType<GameController>();
    }

    // Update is called once per frame
    public void Update () {

        //hidden
        if (gmc.gameState != GameState.PLAYING)
        {
            messageText.enabled = false;
            transform.GetComponent<Image>().enabled =  false;
        }
        else
        {
            messageText.enabled = true;
            transform.GetComponent<Image>().enabled = true;
        }

        //Verify nothing added
        if (gmc.board.GetNotEmptyCount() == 0 && gmc.actualAlienSelected == BoardColor.EMPTY)
            state = 0;
        //Verify nothing added, but alien selected
        if (gmc.board.GetNotEmptyCount() == 0 && gmc.actualAlienSelected != BoardColor.EMPTY)
            state = 1;
        //verify only have 1 alien added
        if (gmc.board.GetNotEmptyCount() == 1)
            state = 2;
        //verify more than one alien added
        if (gmc.board.GetNotEmptyCount() > 1)
            state = 3;

        //Pause
        if (state < 3)
            gmc.gameTime = gmc.maxGameTime;

        //Show messages
        switch (state)
        {
            case 0:
                messageText.text = LangFactory.GetDictionary().GetTranslation("MAP1_TUTORIAL_TEXT_1");
                break;
            case 1:
                messageText.text = LangFactory.GetDictionary().GetTranslation("MAP1_TUTORIAL_TEXT_2");
                break;
            case 2:
                messageText.text = LangFactory.GetDictionary().GetTranslation("MAP1_TUTORIAL_TEXT_3");
                break;
            case 3:
                // This runs after the panel was enabled above, so in state 3 it stays hidden while
                // playing.
                transform.GetComponent<Image>().enabled = false;
                messageText.enabled = false;
                break;
        }

    }
}
