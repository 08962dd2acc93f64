/*
 * One cell of the A/B/C betting board. A left click adds ABC_Manager.Inst.Selected_Bet_Amount to
 * the cell's stake and to the manager's play total in TxtPlayChips, and a right click takes it
 * back off. A cell whose BoxType is "Row" holds no stake and passes each click on to every cell in
 * All_Click_ChildBox. The stake is kept only as text in Txt_MyBet, where an empty string means no
 * bet, and a BetBox scale of zero hides it. ABC_Manager drives the board-wide actions through
 * IM_DOUBLE, IM_CLEAR and REPET_LAST_BET, and fills My_Last_BetValue when it sends a bet.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ABC_A_To_C_Number_hendler : MonoBehaviour
{
    /// <summary>
    /// Each instance overwrites this in Start, so it points at whichever cell started last.
    /// </summary>
    public static ABC_A_To_C_Number_hendler Inst;
    public List<ABC_A_To_C_Number_hendler> All_Click_ChildBox;
    public GameObject BetBox;
    public Text Txt_MyBet;
    public string BoxType,  My_Last_BetValue;

    void Start()
    {
        Inst = this;
        // Row cells skip this setup and never get a BetBox or Txt_MyBet, so only the Row branches
        // of the click handlers may run for them.
        if (BoxType != "Row")
        {
            My_Last_BetValue = "";
            // The stake label is taken from the second child of the cell, so the prefab's child
            // order must keep it at index 1.
            BetBox = transform.GetChild(1).gameObject;
            Txt_MyBet = BetBox.GetComponent<Text>();
            Txt_MyBet.text = "";
        }
    }

    public void ON_CLICK_LEFT_MOUSE_BUTTON()
    {
        if (BoxType.Equals("Row"))
        {
            for (int i = 0; i < All_Click_ChildBox.Count; i++)
            {
                All_Click_ChildBox[i].ON_CLICK_LEFT_MOUSE_BUTTON();
            }
        }
        if (BoxType != "Row")
        {
            // A BetBox scaled to zero means the cell has no bet yet. The first click shows the box
            // and sets the stake to the chip amount instead of parsing the empty text.
            if (BetBox.transform.localScale.x == 0)
            {
                BetBox.transform.localScale = Vector3.one;
                Txt_MyBet.text = ABC_Manager.Inst.Selected_Bet_Amount.ToString();
                if (BoxType != "Row")
                {
                    // Play_Plus is false right after a bet is sent, so the first new click
                    // restarts the play total. For example, if the total shows 50 after a send and
                    // the chip is 10, it becomes 10, not 60.
                    if (!ABC_Manager.Inst.Play_Plus)
                    {
                        ABC_Manager.Inst.TxtPlayChips.text = "0";
                        ABC_Manager.Inst.Play_Plus = true;
                    }
                    ABC_Manager.Inst.TxtPlayChips.text = (int.Parse(ABC_Manager.Inst.TxtPlayChips.text) + ABC_Manager.Inst.Selected_Bet_Amount).ToString();
                }
            }
            else
            {
                // This branch parses the current stake, so it relies on the text already holding a
                // number.
                Txt_MyBet.text = (int.Parse(Txt_MyBet.text) + ABC_Manager.Inst.Selected_Bet_Amount).ToString();
                if (BoxType != "Row")
                {
                    if (!ABC_Manager.Inst.Play_Plus)
                    {
                        ABC_Manager.Inst.TxtPlayChips.text = "0";
                        ABC_Manager.Inst.Play_Plus = true;
                    }
                    ABC_Manager.Inst.TxtPlayChips.text = (int.Parse(ABC_Manager.Inst.TxtPlayChips.text) + ABC_Manager.Inst.Selected_Bet_Amount).ToString();
                }
            }
        }
    }
    public void ON_CLICK_RIGHT_MOUSE_BUTTON()
    {
        if (BoxType.Equals("Row"))
        {
            for (int i = 0; i < All_Click_ChildBox.Count; i++)
            {
                All_Click_ChildBox[i].ON_CLICK_RIGHT_MOUSE_BUTTON();
            }
            return;
        }
        // The chip amount is taken off only while the stake is larger than it. For example, a
        // stake of 30 with a chip of 10 becomes 20, but a stake of 10 falls through and the whole
        // bet is removed.
        if (Txt_MyBet.text != "" && int.Parse(Txt_MyBet.text) > ABC_Manager.Inst.Selected_Bet_Amount)
        {
            Txt_MyBet.text = (int.Parse(Txt_MyBet.text) - ABC_Manager.Inst.Selected_Bet_Amount).ToString();
            if (BoxType != "Row")
            {
                if (!ABC_Manager.Inst.Play_Plus)
                {
                    ABC_Manager.Inst.TxtPlayChips.text = "0";
                    ABC_Manager.Inst.Play_Plus = true;
                }
                ABC_Manager.Inst.TxtPlayChips.text = (int.Parse(ABC_Manager.Inst.TxtPlayChips.text) - ABC_Manager.Inst.Selected_Bet_Amount).ToString();
            }
        }
        else
        {
            // The bet is removed entirely: the box is hidden and the full remaining stake is
            // subtracted from the play total.
            BetBox.transform.localScale = Vector3.zero;
            if (BoxType != "Row" && Txt_MyBet.text != "")
            {
                ABC_Manager.Inst.TxtPlayChips.text = (int.Parse(ABC_Manager.Inst.TxtPlayChips.text) - int.Parse(Txt_MyBet.text)).ToString();
            }
            Txt_MyBet.text = "";
            // Setting Play_Plus to true here lets later clicks add to the reduced total instead of
            // restarting it.
            ABC_Manager.Inst.Play_Plus = true;
        }
    }

    /// <summary>
    /// Doubles this cell's stake and adds the added amount to the board play total.
    /// </summary>
    public void IM_DOUBLE()
    {
        if (Txt_MyBet.text != "")
        {
            int Stake = int.Parse(Txt_MyBet.text);
            Debug.Log("Stake :" + Stake);
            int SUM = Stake + Stake;
            Debug.Log("SUM :" + SUM);
            Txt_MyBet.text = SUM.ToString();
            // The play total rises by Stake, which is the added half. For example, a stake of 25
            // becomes 50 and the total rises by 25.
            ABC_Manager.Inst.TxtPlayChips.text = (int.Parse(ABC_Manager.Inst.TxtPlayChips.text) + Stake).ToString();
        }
    }
    /// <summary>
    /// Only the cell is reset here. The manager zeroes the play total on its own when it needs to.
    /// </summary>
    public void IM_CLEAR()
    {
        BetBox.transform.localScale = Vector3.zero;
        Txt_MyBet.text = "";
        ABC_Manager.Inst.Play_Plus = true;
    }
    /// <summary>
    /// Puts back the stake saved at the last BET_SEND and adds it to the play total. CLICK_REPET
    /// zeroes the total before calling this on each saved cell.
    /// </summary>
    public void REPET_LAST_BET()
    {
        if (BoxType != "Row" && My_Last_BetValue != string.Empty)
        {
            BetBox.transform.localScale = Vector3.one;
            Txt_MyBet.text = My_Last_BetValue;
            ABC_Manager.Inst.TxtPlayChips.text = (int.Parse(ABC_Manager.Inst.TxtPlayChips.text) + int.Parse(Txt_MyBet.text)).ToString();
        }
    }
    /// <summary>
    /// A cell counts as bet on whenever its stake text is non-empty.
    /// </summary>
    public bool SelectedORnot()
    {
        return Txt_MyBet.text != "";
    }
}
