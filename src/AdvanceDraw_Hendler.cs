/*
 * Builds the advance-draw screen from a server list of time slots, then joins the player's bets
 * with the ticked slots into one bet message. Open_AdvanceDraw_SC shows the panel and creates one
 * PFB_AdvanceDraw row per slot, keeping the rows in JunkList so Reset can destroy them.
 * Btn_Select_Count_Tick and each row's own toggle decide which slots are ticked.
 * SEND_BET_AND_PRINT_ADVANC_DRAW reads the number boxes from ABC_Manager and the special tickets
 * from ABC_Toggle_Box_hendler. It sends only when there is at least one bet and one ticked slot,
 * then closes the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AdvanceDraw_Hendler : MonoBehaviour
{
    /// <summary>
    /// Set in Start; the rows reach the handler through it to update Seletced_Draw.
    /// </summary>
    public static AdvanceDraw_Hendler Inst;
    [SerializeField]
    private PFB_AdvanceDraw _AdvanceDraw;
    [SerializeField]
    private RectTransform TimeSloteParent;
    /// <summary>
    /// Rows created by the last open; the only list that Reset destroys and check_TickOrNot reads.
    /// </summary>
    List<GameObject> JunkList = new List<GameObject>();

    [SerializeField]
    private InputField Input_NoOfTicks;

    string lastAmountCalc;
    bool PrintORnot;
    /// <summary>
    /// Count of ticked rows kept by PFB_AdvanceDraw's toggle handler; zeroed on every open.
    /// </summary>
    public int Seletced_Draw;
    // Start is called before the first frame update
    void Start()
    {
        lastAmountCalc = "";
        Inst = this;
    }

    /// <summary>
    /// Ticks the first N not-completed slots in child order and unticks the rest; nothing changes
    /// if the field is empty or not a number. With 3 typed and slots [completed, open, open, open,
    /// open], slots 2-4 are ticked.
    /// </summary>
    public void Btn_Select_Count_Tick()
    {
        int count;
        if (!int.TryParse(Input_NoOfTicks.text, out count))
        {
            return;
        }
        int c = 0;
        // Zero unticks every open slot but leaves completed ones alone; a negative count unticks
        // every row, since c < count never holds.
        if (count != 0)
        {
            for (int i = 0; i < TimeSloteParent.transform.childCount; i++)
            {
                PFB_AdvanceDraw _pfb = TimeSloteParent.transform.GetChild(i).GetComponent<PFB_AdvanceDraw>();
                // Completed rows never count toward N, and once c reaches count every later row is
                // unticked, completed or not.
                if (_pfb.status != "completed" && c < count)
                {
                    c++;
                    _pfb.Time_Toggle.isOn = true;
                }
                else
                {
                    _pfb.Time_Toggle.isOn = false;
                }
            }
        }
        else
        {
            for (int i = 0; i < TimeSloteParent.transform.childCount; i++)
            {
                PFB_AdvanceDraw _pfb = TimeSloteParent.transform.GetChild(i).GetComponent<PFB_AdvanceDraw>();
                if (_pfb.status != "completed")
                {
                    _pfb.Time_Toggle.isOn = false;
                }
            }
        }
    }

    public void Clear()
    {
        CLICK_ADVANCE_DRAW_TIME();
        // The slots are requested again first, so the rebuilt list starts with an empty count box.
        Input_NoOfTicks.text = "";
    }

    public void CLICK_ADVANCE_DRAW_TIME()
    {
        // The loader stays up until Open_AdvanceDraw_SC stops it after building the rows.
        PreeLoader.Inst.Show();
        SocketHandler.Inst.SendData(SocketEventManager.Inst.PICK_THREE_ADVANCE_DRAW_TIME_SLOT());
    }

    public void Open_AdvanceDraw_SC(JSONObject data)
    {
        // The count is zeroed before any row exists, so the toggle handler starts from nothing.
        Seletced_Draw = 0;
        PrintORnot = false;
        // Destroys the rows of the previous open and empties the count box.
        Reset();
        JunkList.Clear();
        JunkList = new List<GameObject>();
        GS.Inst.iTwin_Open(gameObject);
        for (int i = 0; i < data.GetField("time_slot").Count; i++)
        {
            PFB_AdvanceDraw _pfb = Instantiate(_AdvanceDraw);
            // Passing false keeps the prefab's local layout under the parent instead of its world
            // position.
            _pfb.transform.SetParent(TimeSloteParent, false);
            _pfb.SET_Draw_Data(data.GetField("time_slot")[i]);
            JunkList.Add(_pfb.gameObject);
        }
        PreeLoader.Inst.Stop_Loader();
    }

    public void Close_SC()
    {
        // Hidden by scaling to zero, so the object stays active.
        transform.localScale = Vector3.zero;
        Reset();
    }

    public void SEND_BET_AND_PRINT_ADVANC_DRAW()
    {
        PrintORnot = true;
        JSONObject j_Rootbet = new JSONObject();
        JSONObject j_a = new JSONObject();
        JSONObject j_b = new JSONObject();
        JSONObject j_c = new JSONObject();
        JSONObject j_box = new JSONObject();
        JSONObject j_straight = new JSONObject();
        JSONObject j_split_pair = new JSONObject();
        JSONObject j_front_pair = new JSONObject();
        JSONObject j_back_pair = new JSONObject();
        JSONObject j_any_two = new JSONObject();
        // Rebuilt on each send so it lists only the boxes bet on this time.
        ABC_Manager.Inst.Last_BETBOX_LIST.Clear();
        // --1 Selected box Number And Bet taking 
        for (int i = 0; i < ABC_Manager.Inst.AllBox_LIST.Count; i++)
        {
            if (ABC_Manager.Inst.AllBox_LIST[i].Txt_MyBet.text != "")
            {
                // Boxes 0–9 go to "a", 10–19 to "b" and 20 onward to "c", keyed by the second
                // character of the box's name. For example, the box at index 12 with bet "5" adds
                // 5 to "b"; a non-numeric bet text makes int.Parse throw.
                if (i <= 9)
                {
                    j_a.AddField(ABC_Manager.Inst.AllBox_LIST[i].name.Substring(1, 1), int.Parse(ABC_Manager.Inst.AllBox_LIST[i].Txt_MyBet.text));
                }
                else if (i > 9 && i < 20)
                {
                    j_b.AddField(ABC_Manager.Inst.AllBox_LIST[i].name.Substring(1, 1), int.Parse(ABC_Manager.Inst.AllBox_LIST[i].Txt_MyBet.text));
                }
                else
                {
                    j_c.AddField(ABC_Manager.Inst.AllBox_LIST[i].name.Substring(1, 1), int.Parse(ABC_Manager.Inst.AllBox_LIST[i].Txt_MyBet.text));
                }
                // Remembered even if the send below is skipped for lack of a ticked slot.
                ABC_Manager.Inst.AllBox_LIST[i].My_Last_BetValue = ABC_Manager.Inst.AllBox_LIST[i].Txt_MyBet.text;
                ABC_Manager.Inst.Last_BETBOX_LIST.Add(ABC_Manager.Inst.AllBox_LIST[i]);
            }
        }
        // A group is added only when its text is not "null", which is how an object with no fields
        // added shows here.
        if (j_a.ToString() != "null")
        {
            j_Rootbet.AddField("a", j_a);
        }
        if (j_b.ToString() != "null")
        {
            j_Rootbet.AddField("b", j_b);
        }
        if (j_c.ToString() != "null")
        {
            j_Rootbet.AddField("c", j_c);
        }

        // --2 SPECIAL TICKET 
        for (int i = 0; i < ABC_Toggle_Box_hendler.Inst._Box_Content.childCount; i++)
        {
            // The row's type text picks the group; any type not listed is dropped without error.
            string type = ABC_Toggle_Box_hendler.Inst._Box_Content.GetChild(i).transform.GetComponent<ABC_PFB_Box>().Txt_type.text;
            string pair_No = ABC_Toggle_Box_hendler.Inst._Box_Content.GetChild(i).transform.GetComponent<ABC_PFB_Box>().Txt_No.text;
            // A bet text that is not an integer throws, and nothing is sent.
            int pair_Bet = int.Parse(ABC_Toggle_Box_hendler.Inst._Box_Content.GetChild(i).transform.GetComponent<ABC_PFB_Box>().Txt_Bet.text);
            switch (type)
            {
                case "BOX":
                    j_box.AddField(pair_No, pair_Bet);
                    break;
                case "STR":
                    j_straight.AddField(pair_No, pair_Bet);
                    break;
                case "AC":
                    j_split_pair.AddField(pair_No, pair_Bet);
                    break;
                case "AB":
                    j_front_pair.AddField(pair_No, pair_Bet);
                    break;
                case "BC":
                    j_back_pair.AddField(pair_No, pair_Bet);
                    break;
                case "AP":
                    j_any_two.AddField(pair_No, pair_Bet);
                    break;
                default:
                    break;
            }
        }
        if (j_box.ToString() != "null")
        {
            j_Rootbet.AddField("box", j_box);
        }
        if (j_straight.ToString() != "null")
        {
            j_Rootbet.AddField("straight", j_straight);
        }
        if (j_split_pair.ToString() != "null")
        {
            j_Rootbet.AddField("split_pair", j_split_pair);
        }
        if (j_front_pair.ToString() != "null")
        {
            j_Rootbet.AddField("front_pair", j_front_pair);
        }
        if (j_back_pair.ToString() != "null")
        {
            j_Rootbet.AddField("back_pair", j_back_pair);
        }
        if (j_any_two.ToString() != "null")
        {
            j_Rootbet.AddField("any_two", j_any_two);
        }

        // Nothing is sent and the screen stays open when no bet was found or no draw is ticked.
        if (j_Rootbet.ToString() != "null" && check_TickOrNot())
        {
            // --Send the bet together with the selected time slots
            SocketHandler.Inst.SendData(SocketEventManager.Inst.PICK_THREE_ADVANCE_DRAW_BET(j_Rootbet, Time_SLOTE_JSON_READY()));
            // Closing after the send destroys the rows, so the time-slot list must be built before
            // this.
            Close_SC();
        }
    }

    /// <summary>
    /// Returns a JSON array of the time texts of ticked, not-completed rows in child order.
    /// </summary>
    JSONObject Time_SLOTE_JSON_READY()
    {
        JSONObject j_time_slot = new JSONObject();
        j_time_slot.Clear();
        for (int i = 0; i < TimeSloteParent.transform.childCount; i++)
        {
            PFB_AdvanceDraw _pfb = TimeSloteParent.transform.GetChild(i).GetComponent<PFB_AdvanceDraw>();

            if (_pfb.status != "completed")
            {
                if (_pfb.Time_Toggle.isOn)
                {
                    j_time_slot.Add(_pfb.TxtTime.text);
                }
            }
        }
        return j_time_slot;
    }

    void Reset()
    {
        if (JunkList.Count > 0)
        {
            for (int i = 0; i < JunkList.Count; i++)
            {
                Destroy(JunkList[i]);
            }
            JunkList.Clear();
        }
        Input_NoOfTicks.text = "";
    }

    /// <summary>
    /// True if any tracked row is ticked; completed rows are not excluded here, but
    /// Time_SLOTE_JSON_READY filters them out.
    /// </summary>
    bool check_TickOrNot()
    {
        bool ticked = false;
        if (JunkList.Count > 0)
        {
            for (int i = 0; i < JunkList.Count; i++)
            {
                if (JunkList[i].transform.GetComponent<PFB_AdvanceDraw>().Time_Toggle.isOn)
                {
                    ticked = true;
                }
            }
        }
        return ticked;
    }
}
