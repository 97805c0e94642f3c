/*
 * Runs a scripted two-step tutorial on a map: the player must select and place firstColor, then
 * secondColor, and each placement is checked against that colour's rule from the map config.
 * Update advances an integer state machine every frame, with 22 and 44 as the failed-placement
 * states of each step. It holds the game timer at its maximum in states below 5 and shows a
 * translated hint whose key is built from mapId and the state.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ExtendedTutorialController : MonoBehaviour {

    public TextMeshProUGUI messageText;
    public int mapId;
    public BoardColor firstColor;
    public BoardColor secondColor;
    GameController gmc;
    RulesController rc;
    /// <summary>
    /// States 0 and 2 wait for a colour to be selected, 1 and 3 for it to be placed, 22 and 44 for
    /// a placement its rule accepts, 4 for any selection, and 5 means done.
    /// </summary>
    int state;
    
	public void Start () {
        //Cache Object
        gmc = FindObjectOfType<GameController>();
        rc = FindObjectOfType<RulesController>();

    }

    // Update is called once per frame
    public void Update () {

        //hidden setup
        if(gmc.gameState != GameState.PLAYING)
            SetVisibleHelpState(false);
        if (gmc.gameState == GameState.PLAYING && state == 0)
            SetVisibleHelpState(true);

        /*
         * Primero: 
         * - seleccionar verde
         * - verificar que está bien
         */
        if (state == 0)
        {
            //selected
            if (gmc.actualAlienSelected == firstColor)
                state = 1;
            else
                gmc.actualAlienSelected = BoardColor.EMPTY;
        }
        //selected
        if (state == 1 && gmc.actualAlienSelected == BoardColor.EMPTY && gmc.board.GetPositionForColor(firstColor) < 0)
            state = 0;
        //move
        if (state == 1 && gmc.board.GetNotEmptyCount() >= 1)
        {
            BasicRule firstRule = rc.mapConfig.GetRuleByAlienColor(firstColor);
            state = firstRule.Evaluate(gmc.board.GetPositionForColor(firstColor), gmc.board) ? 2 : 22;
        }
        if (state == 22)
        {
            //move
            BasicRule firstRule2 = rc.mapConfig.GetRuleByAlienColor(firstColor);
            // The state stays at 22 until firstColor sits on the board at a position its rule
            // accepts.
            state = gmc.board.GetPositionForColor(firstColor) >= 0 && firstRule2.Evaluate(gmc.board.GetPositionForColor(firstColor), gmc.board) ? 2 : 22;
        }
        /*
         * Segundo: 
         * - seleccionar rojo
         * - validar que esté bien
         */
        if (state == 2)
        {
            //selected
            if (gmc.actualAlienSelected == secondColor)
                state = 3;
            else
                gmc.actualAlienSelected = BoardColor.EMPTY;
        }
        //selected
        if (state == 3 && gmc.actualAlienSelected == BoardColor.EMPTY && gmc.board.GetPositionForColor(secondColor) < 0)
            state = 2;
        //move
        if (state == 3 && gmc.board.GetNotEmptyCount() >= 2)
        {
            BasicRule secondRule = rc.mapConfig.GetRuleByAlienColor(secondColor);
            state = secondRule.Evaluate(gmc.board.GetPositionForColor(secondColor), gmc.board) ? 4 : 44;
        }
        //remove first
        if (state == 3 && gmc.board.GetNotEmptyCount() < 2 && gmc.board.GetPositionForColor(firstColor) < 0)
        {
            gmc.board = new Board();
            state = 0;
        }
        if (state == 44)
        {
            //move
            BasicRule secondRule2 = rc.mapConfig.GetRuleByAlienColor(secondColor);
            state = gmc.board.GetPositionForColor(secondColor) >= 0 && secondRule2.Evaluate(gmc.board.GetPositionForColor(secondColor), gmc.board) ? 4 : 44;
        }
        //selected
        if (state == 4 && gmc.actualAlienSelected != BoardColor.EMPTY)
            state = 5;

        //Pause
        if (state < 5)
            gmc.gameTime = gmc.maxGameTime;

        //Texts
        switch (state)
        {
            case 0:
                SetText("MAP"+ mapId +"_TUTORIAL_TEXT_0");
                break;
            case 1:
                SetText("MAP" + mapId + "_TUTORIAL_TEXT_1");
                break;
            case 2:
                SetText("MAP" + mapId + "_TUTORIAL_TEXT_2");
                break;
            // For example, mapId 3 in state 22 gives the key MAP3_TUTORIAL_TEXT_2_KO.
            case 22:
                SetText("MAP" + mapId + "_TUTORIAL_TEXT_2_KO");
                break;
            case 3:
                SetText("MAP" + mapId + "_TUTORIAL_TEXT_3");
                break;
            case 4:
                SetText("MAP" + mapId + "_TUTORIAL_TEXT_4");
                break;
            case 44:
                SetText("MAP" + mapId + "_TUTORIAL_TEXT_4_KO");
                break;
            case 5:
                SetVisibleHelpState(false);
                break;
        }
      
    }

    void SetText(string keyText)
    {
        LangDictionary dicc = LangFactory.GetDictionary();
        messageText.text = dicc.GetTranslation(keyText);
    }

    void SetVisibleHelpState(bool state)
    {
        transform.GetComponent<Image>().enabled = state;
        messageText.enabled =  state;
    }

}
