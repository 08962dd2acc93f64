/*
 * One row in the box-bet list. SET_BOX_DATA fills in its number, type and stake and adds the stake
 * to the manager's play total, and BTN_CLOSE_BOX subtracts it again before destroying the row.
 * BET_SEND reads these texts when it builds the bet.
 */
using UnityEngine;
using UnityEngine.UI;
public class ABC_PFB_Box : MonoBehaviour
{
    public static ABC_PFB_Box Inst;
    public Text Txt_No, Txt_type, Txt_Bet;
    public int My_Prv_BetValue;

    void Start()
    {
        Inst = this;
    }
    public void SET_BOX_DATA(string no, string type, int bet)
    {
        My_Prv_BetValue = bet;
        Txt_No.text = no;
        Txt_type.text = type;
        Txt_Bet.text = bet.ToString();
        ABC_Manager.Inst.TxtPlayChips.text = (int.Parse(ABC_Manager.Inst.TxtPlayChips.text) + int.Parse(Txt_Bet.text)).ToString();
    }
    public void BTN_CLOSE_BOX()
    {
        ABC_Manager.Inst.TxtPlayChips.text = (int.Parse(ABC_Manager.Inst.TxtPlayChips.text) - int.Parse(Txt_Bet.text)).ToString();
        Destroy(gameObject);
    }

}
