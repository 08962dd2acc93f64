/*
 * Controller for the three-position pick game. On Start it asks the server for game info, and
 * JOIN_OLD_GAME restores the round's state from the reply data. Update turns mouse clicks into
 * calls on the board cells through a 2D raycast, and BET_SEND builds a PICK_THREE_PLACE_BET
 * message from the cell stakes and the box-bet rows. The running play total is shared text in
 * TxtPlayChips that the cells and ABC_PFB_Box also edit. After a send, Play_Plus is false, which
 * makes the next cell click restart that total. DISABLE_BUTTON_AFTER_10SEC turns CLICK_ACTION and
 * the four action buttons on or off together.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
public class ABC_Manager : MonoBehaviour
{
    public static ABC_Manager Inst;

    /// <summary>
    /// The chip amount each cell click adds or removes. ABC_BetSelection sets it.
    /// </summary>
    public int Selected_Bet_Amount;
    /// <summary>
    /// Starts at 10 in Awake and is changed through CHECK_BOX_SELECTED_AMOUNT.
    /// </summary>
    public int CheckBox_Selected_Bet_Amount;
    internal int GameMainTimer, GameSpinTimer, RoundStartTimer;
    public string GameID = "";


    internal string WinCard;
    public string X_Value;
    string AdminMessage = "";

    public Text TxtAdminText;
    [SerializeField] public Text TxtGameID, TxtTotalBalance, TxtWinChips, TxtPlayChips;
    [SerializeField] public Text Txt_DROW_TIME, Txt_SPIN_DROW_TIME, TXT_USERNAME;

    public Button BTN_CLEAR, BTN_REPET, BTN_DOUBLE, BTN_BET;

    public double TotalWin_Chips, TotalPlay_Chips;
    /// <summary>
    /// Play_Plus false means the next cell click resets the play total to zero before adding.
    /// </summary>
    public bool Play_Plus,BetPlaced;

    /// <summary>
    /// Holds the inverse of Toggle_AC: it is false when the toggle is on. It is sent as the
    /// auto-claim flag.
    /// </summary>
    bool active_ac = true;
    [SerializeField] Toggle Toggle_AC;
    /// <summary>
    /// AllBox_LIST order matters to BET_SEND: indexes 0–9 are group A, 10–19 are group B, and the
    /// rest are group C. Last_BETBOX_LIST holds the cells that had a stake at the last send.
    /// </summary>
    [SerializeField] public List<ABC_A_To_C_Number_hendler> Last_BETBOX_LIST, AllBox_LIST;
    /// <summary>
    /// When false, Update ignores all board clicks.
    /// </summary>
    public bool CLICK_ACTION;
    void Awake()
    {
        Inst = this;
        CLICK_ACTION = true;
        Play_Plus = true;
        BetPlaced = false;
        RoundStartTimer = 0;
        GameMainTimer =0;
        GameSpinTimer = 0;
        WinCard = "";
        GameID = "";
        X_Value = "0";
        CheckBox_Selected_Bet_Amount = 10;
        for (int index = 0; index < Last_BETBOX_LIST.Count; index++)
        {
            Last_BETBOX_LIST[index].Txt_MyBet.text = "";
            Last_BETBOX_LIST[index].My_Last_BetValue = "";
        }
    }
    void Start()
    {
        // Requests game info from the server, then reports the current auto-claim setting.
        SocketHandler.Inst.SendData(SocketEventManager.Inst.PICK_THREE_GAME_INFO());
        AC();
    }
    public void AC()
    {
        if (Toggle_AC.isOn)
        {
            active_ac = false;
        }
        else
        {
            active_ac = true;
        }
        // Called at Start and when the toggle changes, so the server always receives the current
        // setting.
        SocketHandler.Inst.SendData(SocketEventManager.Inst.PICK_THREE_AUTO_ON_OFF(active_ac));
    }

    void Update()
    {
        // Shows the local date and time every frame.
        Txt_SPIN_DROW_TIME.text = System.DateTime.Now.ToString();
        // Clicks count only when betting is open, the three overlay panels are hidden (scale x at
        // or below zero), and the displayed balance is positive and at least the chip amount.
        if (CLICK_ACTION && AdvanceDraw_Hendler.Inst.transform.localScale.x <= 0 &&AccountHistory.Inst.transform.localScale.x <= 0 && Spintowin_GameInfo_Grand.Inst.transform.localScale.x <= 0 && float.Parse(TxtTotalBalance.text) > 0 && float.Parse(TxtTotalBalance.text) >= Selected_Bet_Amount)
        {
            if (Input.GetMouseButtonDown(0))
            {
                // A ray with zero direction returns the collider at the cursor's world point. That
                // object is expected to carry ABC_A_To_C_Number_hendler.
                RaycastHit2D hit2D = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                if (hit2D.collider != null)
                {
                    ABC_SoundManager.Inst.PlaySFX(0);
                    TxtWinChips.text = "0";
                    hit2D.collider.gameObject.GetComponent<ABC_A_To_C_Number_hendler>().ON_CLICK_LEFT_MOUSE_BUTTON();
                    // Any added bet turns off Repeat, so a saved bet cannot be stacked onto new
                    // ones.
                    if (BTN_REPET.interactable)
                    {
                        BTN_REPET.interactable = false;
                    }
                }
            }
            if (Input.GetMouseButtonDown(1))
            {
                // Box_Blank is assumed true and then cleared if any non-Row cell still holds a
                // stake. Repeat is re-enabled only when the whole board is empty.
                Box_Blank = true;
                RaycastHit2D hit2D = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
                if (hit2D.collider != null)
                {
                    ABC_SoundManager.Inst.PlaySFX(0);
                    hit2D.collider.gameObject.GetComponent<ABC_A_To_C_Number_hendler>().ON_CLICK_RIGHT_MOUSE_BUTTON();
                    for (int index = 0; index < AllBox_LIST.Count; index++)
                    {
                        if (AllBox_LIST[index].BoxType != "Row" && AllBox_LIST[index].Txt_MyBet.text != "")
                        {
                            Box_Blank = false;
                        }
                    }
                    if (Box_Blank)
                    {
                        BTN_REPET.interactable = true;
                    }
                    else
                    {
                        BTN_REPET.interactable = false;
                    }
                }
            }
        }
    }
    bool Box_Blank;
    public void Board_TEXT_DATA_SET()
    {
        TxtGameID.text = GameID;
        // Formats the balance with "n2", which gives group separators and two decimals.
        TxtTotalBalance.text = GS.Inst._userData.TotalChips.ToString("n2");
        TxtWinChips.text = TotalWin_Chips.ToString();
        TXT_USERNAME.text = GS.Inst._userData.Name;
    }
    public void JOIN_OLD_GAME(JSONObject data)
    {
        PreeLoader.Inst.Stop_Loader();
        string game_state = (data.GetField("game_state")).ToString().Trim(Casino_Config.Inst.trim_char_arry);
        GameID = (data.GetField("game_id")).ToString().Trim(Casino_Config.Inst.trim_char_arry);
        // Amounts are parsed with the invariant culture, so the server's decimal point is read the
        // same way on every locale.
        GS.Inst._userData.TotalChips = double.Parse((data.GetField("total_wallet")).ToString().Trim(Casino_Config.Inst.trim_char_arry), CultureInfo.InvariantCulture);
        TotalPlay_Chips = double.Parse((data.GetField("user_total_bet_amount")).ToString().Trim(Casino_Config.Inst.trim_char_arry), CultureInfo.InvariantCulture);
        Txt_DROW_TIME.text = (data.GetField("next_deal_time")).ToString().Trim(Casino_Config.Inst.trim_char_arry);
        Board_TEXT_DATA_SET();
        if (TotalPlay_Chips > 0)
        {
            BetPlaced = true;
        }
        ABC_HistoryManager.Inst.SET_HISTO(data);
        // The entry at index 9 is taken as the latest winning card. This needs at least ten
        // entries in "last_win_cards".
        string[] HistSplitdData = (data.GetField("last_win_cards")[9]).ToString().Trim(Casino_Config.Inst.trim_char_arry).Split('|');
        WinCard = HistSplitdData[0];
        if (game_state == "game_timer_start")
        {
            ABC_Spinner_Hendler.Inst.REJOIN_SPIN_DATA(WinCard);
            GameMainTimer = int.Parse((data.GetField("timer")).ToString().Trim(Casino_Config.Inst.trim_char_arry));
            // A timer above 1 means betting is still open, and the play total restarts at 0. With
            // 10 seconds or less the controls lock; for example, a timer of 8 locks them and a
            // timer of 45 enables them.
            if (GameMainTimer > 1)
            {
                TxtPlayChips.text = "0";
                if (GameMainTimer <= 10)
                {
                    DISABLE_BUTTON_AFTER_10SEC(false);
                }
                else
                {
                    DISABLE_BUTTON_AFTER_10SEC(true);
                }
                ABC_TimerHendler.Inst.StartTimerAnim(GameMainTimer, 120, true);
                BTN_REPET.interactable = false;
            }
        }
        else if(game_state == "start_spin")
        {
            DISABLE_BUTTON_AFTER_10SEC(false);
            GameSpinTimer = int.Parse((data.GetField("timer")).ToString().Trim(Casino_Config.Inst.trim_char_arry));
            if (GameSpinTimer <= 1)
            {
                ABC_Spinner_Hendler.Inst.REJOIN_SPIN_DATA(WinCard);
            }
        }
    }
    /// <summary>
    /// Passing true enables clicking and the four buttons; passing false disables them all.
    /// </summary>
    internal void DISABLE_BUTTON_AFTER_10SEC(bool Enable_Disable)
    {
        CLICK_ACTION = Enable_Disable;
        BTN_CLEAR.interactable = Enable_Disable;
        BTN_REPET.interactable = Enable_Disable;
        BTN_DOUBLE.interactable = Enable_Disable;
        BTN_BET.interactable = Enable_Disable;
    }
    /// <summary>
    /// Builds {"en":"PICK_THREE_PLACE_BET","data":{_id, auto_claim, advance_bet:false,
    /// advance_bet_times, card_details}}. card_details holds only the groups that got at least one
    /// bet.
    /// </summary>
    public void BET_SEND()
    {
        ABC_SoundManager.Inst.PlaySFX(0);
        JSONObject BetBaseData = new JSONObject();
        JSONObject pick_three_place_bet_data = new JSONObject();
        JSONObject card_details = new JSONObject();
        JSONObject a_bets = new JSONObject();
        JSONObject b_bets = new JSONObject();
        JSONObject c_bets = new JSONObject();
        JSONObject box_bets = new JSONObject();
        JSONObject straight_bets = new JSONObject();
        JSONObject split_pair_bets = new JSONObject();
        JSONObject front_pair_bets = new JSONObject();
        JSONObject back_pair_bets = new JSONObject();
        JSONObject any_two_bets = new JSONObject();
        JSONObject advance_bet_times = new JSONObject();
        // The repeat list is rebuilt on every send, so Repeat always replays the latest sent bet.
        Last_BETBOX_LIST.Clear();
        advance_bet_times.Clear();
        // advance_bet_times is sent as an array holding one empty string.
        advance_bet_times.Add("");
        for (int i = 0; i < AllBox_LIST.Count; i++)
        {
            if (AllBox_LIST[i].Txt_MyBet.text != "")
            {
                if (i <= 9)
                {
                    // The key is the second character of the cell's GameObject name, and the value
                    // is the stake. For example, a cell named "x7" with stake 20 adds "7":20.
                    a_bets.AddField(AllBox_LIST[i].name.Substring(1, 1), int.Parse(AllBox_LIST[i].Txt_MyBet.text));
                }
                else if (i > 9 && i < 20)
                {
                    b_bets.AddField(AllBox_LIST[i].name.Substring(1, 1), int.Parse(AllBox_LIST[i].Txt_MyBet.text));
                }
                else
                {
                    c_bets.AddField(AllBox_LIST[i].name.Substring(1, 1), int.Parse(AllBox_LIST[i].Txt_MyBet.text));
                }
                // Saves each sent stake so that REPET_LAST_BET can restore it later.
                AllBox_LIST[i].My_Last_BetValue = AllBox_LIST[i].Txt_MyBet.text;
                Last_BETBOX_LIST.Add(AllBox_LIST[i]);
            }
        }
        // A group with no fields is detected by its ToString() returning "null" and is left out of
        // card_details.
        if (a_bets.ToString() != "null")
        {
            card_details.AddField("a", a_bets);
        }
        if (b_bets.ToString() != "null")
        {
            card_details.AddField("b", b_bets);
        }
        if (c_bets.ToString() != "null")
        {
            card_details.AddField("c", c_bets);
        }
        // Reads each ABC_PFB_Box row in the box-bet list for its type, number and stake.
        for(int i=0; i < ABC_Toggle_Box_hendler.Inst._Box_Content.childCount; i++)
        {
            string box_type = (ABC_Toggle_Box_hendler.Inst._Box_Content.GetChild(i).transform.GetComponent<ABC_PFB_Box>().Txt_type.text);
            string box_no = (ABC_Toggle_Box_hendler.Inst._Box_Content.GetChild(i).transform.GetComponent<ABC_PFB_Box>().Txt_No.text);
            int box_bet = int.Parse(ABC_Toggle_Box_hendler.Inst._Box_Content.GetChild(i).transform.GetComponent<ABC_PFB_Box>().Txt_Bet.text);
            bool Have_Field = false;
            // Row types map to keys: BOX to box, STR to straight, AC to split_pair, AB to
            // front_pair, BC to back_pair and AP to any_two. Any other type is skipped.
            switch (box_type)
            {
                case "BOX":
                    // Rows with the same number and type are merged. For example, two BOX rows for
                    // "123" with stakes 10 and 20 become "123":30, written by removing the field
                    // and adding it again with the sum.
                    if (box_bets.HasField(box_no))
                    {
                        Have_Field = true;
                        int summed_bet = int.Parse((box_bets.GetField(box_no)).ToString().Trim(Casino_Config.Inst.trim_char_arry)) + box_bet;
                        box_bets.RemoveField(box_no);
                        box_bets.AddField(box_no, summed_bet);
                    }
                    if (!Have_Field){ box_bets.AddField(box_no, box_bet); }
                    break;
                case "STR":
                    if (straight_bets.HasField(box_no))
                    {
                        Have_Field = true;
                        int summed_bet = int.Parse((straight_bets.GetField(box_no)).ToString().Trim(Casino_Config.Inst.trim_char_arry)) + box_bet;
                        straight_bets.RemoveField(box_no);
                        straight_bets.AddField(box_no, summed_bet);
                    }
                    if (!Have_Field) { straight_bets.AddField(box_no, box_bet); }
                    break;
                case "AC":
                    if (split_pair_bets.HasField(box_no))
                    {
                        Have_Field = true;
                        int summed_bet = int.Parse((split_pair_bets.GetField(box_no)).ToString().Trim(Casino_Config.Inst.trim_char_arry)) + box_bet;
                        split_pair_bets.RemoveField(box_no);
                        split_pair_bets.AddField(box_no, summed_bet);
                    }
                    if (!Have_Field) { split_pair_bets.AddField(box_no, box_bet); }
                    break;
                case "AB":
                    if (front_pair_bets.HasField(box_no))
                    {
                        Have_Field = true;
                        int summed_bet = int.Parse((front_pair_bets.GetField(box_no)).ToString().Trim(Casino_Config.Inst.trim_char_arry)) + box_bet;
                        front_pair_bets.RemoveField(box_no);
                        front_pair_bets.AddField(box_no, summed_bet);
                    }
                    if (!Have_Field) { front_pair_bets.AddField(box_no, box_bet); }
                    break;
                case "BC":
                    if (back_pair_bets.HasField(box_no))
                    {
                        Have_Field = true;
                        int summed_bet = int.Parse((back_pair_bets.GetField(box_no)).ToString().Trim(Casino_Config.Inst.trim_char_arry)) + box_bet;
                        back_pair_bets.RemoveField(box_no);
                        back_pair_bets.AddField(box_no, summed_bet);
                    }
                    if (!Have_Field) { back_pair_bets.AddField(box_no, box_bet); }
                    break;
                case "AP":
                    if (any_two_bets.HasField(box_no))
                    {
                        Have_Field = true;
                        int summed_bet = int.Parse((any_two_bets.GetField(box_no)).ToString().Trim(Casino_Config.Inst.trim_char_arry)) + box_bet;
                        any_two_bets.RemoveField(box_no);
                        any_two_bets.AddField(box_no, summed_bet);
                    }
                    if (!Have_Field) { any_two_bets.AddField(box_no, box_bet); }
                    break;
            }

        }
        if (box_bets.ToString() != "null")
        {
            card_details.AddField("box", box_bets);
        }
        if (straight_bets.ToString() != "null")
        {
            card_details.AddField("straight", straight_bets);
        }
        if (split_pair_bets.ToString() != "null")
        {
            card_details.AddField("split_pair", split_pair_bets);
        }
        if (front_pair_bets.ToString() != "null")
        {
            card_details.AddField("front_pair", front_pair_bets);
        }
        if (back_pair_bets.ToString() != "null")
        {
            card_details.AddField("back_pair", back_pair_bets);
        }
        if (any_two_bets.ToString() != "null")
        {
            card_details.AddField("any_two", any_two_bets);
        }
        // Nothing is sent when no group holds a bet, and in that case the buttons and Play_Plus
        // stay unchanged.
        if (card_details.ToString() != "null")
        {
            BetBaseData.AddField("en", "PICK_THREE_PLACE_BET");
            pick_three_place_bet_data.AddField("_id", GS.Inst._userData.Id);
            pick_three_place_bet_data.AddField("auto_claim", active_ac);
            pick_three_place_bet_data.AddField("advance_bet", false);
            pick_three_place_bet_data.AddField("advance_bet_times", advance_bet_times);
            pick_three_place_bet_data.AddField("card_details", card_details);
            BetBaseData.AddField("data", pick_three_place_bet_data);
            SocketHandler.Inst.SendData(BetBaseData);
            // When GS.Inst.Print_V is true, the board is cleared at once and the play total is
            // zeroed. Otherwise the bet stays on screen and the controls lock.
            if (GS.Inst.Print_V)
            {
                CLEAR_FOR_NEW_ROUND();
                TxtPlayChips.text = "0";
            }
            else
            {
                BetPlaced = true;
                DISABLE_BUTTON_AFTER_10SEC(false);
            }
            BTN_REPET.interactable = CLICK_ACTION;
            // The next cell click will start a fresh play total.
            Play_Plus = false;
        }
    }
    /// <summary>
    /// Clears every cell and every box-bet row, leaving the play total and buttons as they are.
    /// </summary>
    void CLEAR_FOR_NEW_ROUND()
    {
        for (int i = 0; i < AllBox_LIST.Count; i++)
        {
            AllBox_LIST[i].IM_CLEAR();
        }
        ABC_Toggle_Box_hendler.Inst.Clear_Box_Child();
    }
    /// <summary>
    /// Besides clearing, this re-enables Repeat, refreshes the board texts and zeroes the play
    /// total.
    /// </summary>
    public void CLICK_CLEAR()
    {
        ABC_SoundManager.Inst.PlaySFX(0);
        for (int i = 0; i < AllBox_LIST.Count; i++)
        {
            AllBox_LIST[i].IM_CLEAR();
        }
        ABC_Toggle_Box_hendler.Inst.Clear_Box_Child();
        BTN_REPET.interactable = true;
        Board_TEXT_DATA_SET();
        TxtPlayChips.text = "0";
    }
    public void CLICK_REPET()
    {
        ABC_SoundManager.Inst.PlaySFX(0);
        // Uses the same balance check that Update applies to board clicks.
        if (float.Parse(TxtTotalBalance.text) > 0 && float.Parse(TxtTotalBalance.text) >= Selected_Bet_Amount)
        {
            // The play total is zeroed first, so after the loop it equals the sum of the restored
            // stakes.
            TxtPlayChips.text = "0";
            for (int i = 0; i < Last_BETBOX_LIST.Count; i++)
            {
                Last_BETBOX_LIST[i].REPET_LAST_BET();
            }
            BTN_REPET.interactable = false;
        }
    }
    public void CLICK_DOUBLE()
    {
        ABC_SoundManager.Inst.PlaySFX(0);
        if (float.Parse(TxtTotalBalance.text) > 0 && float.Parse(TxtTotalBalance.text) >= Selected_Bet_Amount)
        {
            for (int i = 0; i < AllBox_LIST.Count; i++)
            {
                // Cells with an empty stake are left unchanged by IM_DOUBLE.
                AllBox_LIST[i].IM_DOUBLE();
            }
        }
    }

    internal void WINNING_SCREEN(JSONObject data)
    {
        // Updates the next draw time and the history rows from the round-result data.
        Txt_DROW_TIME.text = (data.GetField("next_deal_time")).ToString().Trim(Casino_Config.Inst.trim_char_arry);
        ABC_HistoryManager.Inst.SET_HISTO(data);
    }
    internal void CONGO_WINNING(JSONObject data)
    {
        ABC_SoundManager.Inst.PlaySFX(2);
        // The win amount is parsed with the invariant culture, then shown both in the popup and on
        // the board.
        TotalWin_Chips = double.Parse((data.GetField("win_amount")).ToString().Trim(Casino_Config.Inst.trim_char_arry), CultureInfo.InvariantCulture);
        ABC_Congrats.Inst.OPEN_CONGRATS(TotalWin_Chips.ToString());
        TxtWinChips.text = TotalWin_Chips.ToString();
    }
    public void CLOSE_GAME()
    {
        ABC_SoundManager.Inst.PlaySFX(0);
        // Drops every chip subscriber, shows the loader and tells the server the game is closing.
        ABC_EventSystem.Inst.BET_SYSTEM_CLEAR();
        PreeLoader.Inst.Show();
        SocketHandler.Inst.SendData(SocketEventManager.Inst.PICK_THREE_CLOSE_GAME());
    }

    public void CHECK_BOX_SELECTED_AMOUNT(int amount)
    {
        CheckBox_Selected_Bet_Amount = amount;
        // Tells the box handler to apply the new amount to its rows.
        ABC_Toggle_Box_hendler.Inst.Update_Bet_Value_OnBox();
    }
}
