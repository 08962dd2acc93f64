/*
 * Shows a play report for a date range. The six input fields default to today, and the buttons and
 * week shortcuts send PICK_THREE_REPORT through the socket. SET_HISTORY_DATA turns the returned
 * game_lists into a summary row followed by one row per game. Rows are tracked in JunkList so the
 * next result or Clear_Junk can destroy them, and the totals kept from the last result feed Print.
 */
using SimpleJSON;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.UI;
using UnityEngine;

public class AccountHistory : MonoBehaviour
{

    public static AccountHistory Inst;

    [SerializeField]
    InputField F_Txt_Date, F_Txt_Month, F_Txt_Year, T_Txt_Date, T_Txt_Month, T_Txt_Year;

    string CurrentDate;

    /// <summary>
    /// Holds every history row created by SET_HISTORY_DATA, summary row included, so they can be
    /// destroyed before the next result.
    /// </summary>
    List<GameObject> JunkList = new List<GameObject>();
    [SerializeField]
    PFB_History PFB_HISTORY;

    [SerializeField]
    RectTransform ContentParent;

    [SerializeField]
    GameObject NoRecordAvailable;

    /// <summary>
    /// Sums from the last SET_HISTORY_DATA call; Print reads them.
    /// </summary>
    [SerializeField]
    double Tot_Sal;
    [SerializeField]
    double Tot_Win;
    [SerializeField]
    double Tot_Total;
    [SerializeField]
    double Tot_Com;
    [SerializeField]
    double Tot_Final;

    void Start()
    {
        Inst = this;
        SET_DEFOULT_DATE();
    }

    public void Click_Account()
    {
        // The loader stays up until SET_HISTORY_DATA stops it.
        PreeLoader.Inst.Show();
        GS.Inst.iTwin_Open(this.gameObject);
        SocketHandler.Inst.SendData(SocketEventManager.Inst.PICK_THREE_REPORT(From_Date(), To_Date()));
    }

    public void SET_HISTORY_DATA(JSONObject data)
    {
        Clear_Junk();
        JunkList.Clear();
        JunkList = new List<GameObject>();

        Tot_Sal = 0;
        Tot_Win = 0;
        Tot_Total = 0;
        Tot_Com = 0;
        Tot_Final = 0;

        // An empty list shows NoRecordAvailable instead of rows. The totals stay zero, and Print
        // does nothing because JunkList is empty.
        if (data.GetField("game_lists").Count > 0)
        {
            NoRecordAvailable.transform.localScale = Vector3.zero;

            //Add Summery

            for (int i = 0; i < data.GetField("game_lists").Count; i++)
            {
                // Each amount is trimmed of Casino_Config's trim characters and then parsed with
                // the invariant culture, so a period is read as the decimal point whatever the
                // device culture. A value that still fails to parse throws, and Stop_Loader is
                // then not reached.
                Tot_Sal += double.Parse(data.GetField("game_lists")[i].GetField("play_amount").ToString().Trim(Casino_Config.Inst.trim_char_arry), CultureInfo.InvariantCulture);
                Tot_Win += double.Parse(data.GetField("game_lists")[i].GetField("win_amount").ToString().Trim(Casino_Config.Inst.trim_char_arry), CultureInfo.InvariantCulture);
                Tot_Com += double.Parse(data.GetField("game_lists")[i].GetField("commission_amount").ToString().Trim(Casino_Config.Inst.trim_char_arry), CultureInfo.InvariantCulture);
            }

            // Total is sales minus wins, and Final subtracts commission: sales 1000, wins 600 and
            // commission 50 give 400 and 350.
            Tot_Total = Tot_Sal - Tot_Win;
            Tot_Final = Tot_Total - Tot_Com;

            // The summary row is added first, so it sits at the top of ContentParent above the
            // per-game rows.
            PFB_History _Summary_Row = Instantiate(PFB_HISTORY);
            _Summary_Row.transform.SetParent(ContentParent, false);
            _Summary_Row.SET_Data(Tot_Sal.ToString(), Tot_Win.ToString(), Tot_Total.ToString(), Tot_Com.ToString(), Tot_Final.ToString());
            JunkList.Add(_Summary_Row.gameObject);

            for (int i = 0; i < data.GetField("game_lists").Count; i++)
            {
                PFB_History _Game_Row = Instantiate(PFB_HISTORY);
                _Game_Row.transform.SetParent(ContentParent, false);
                _Game_Row.SET_Data(data.GetField("game_lists")[i]);
                JunkList.Add(_Game_Row.gameObject);
            }
        }
        else
        {
            NoRecordAvailable.transform.localScale = Vector3.one;
        }
        PreeLoader.Inst.Stop_Loader();
    }

    public void Btn_ShowResults()
    {
        // The from and to fields must all be filled before the report is asked for.
        if (F_Txt_Date.text.Length > 0 && F_Txt_Month.text.Length > 0 && F_Txt_Year.text.Length > 0 && T_Txt_Date.text.Length > 0 && T_Txt_Month.text.Length > 0 && T_Txt_Year.text.Length > 0)
        {
            PreeLoader.Inst.Show();
            SocketHandler.Inst.SendData(SocketEventManager.Inst.PICK_THREE_REPORT(From_Date(), To_Date()));
        }
        else
        {
            CommenMSG.Inst.MSG("ERROR", "Please enter date month year!");
        }
    }

    public void Close_SC()
    {
        // The panel is hidden by scale and the dates are reset to today; old rows stay until the
        // next result arrives.
        transform.localScale = Vector3.zero;
        SET_DEFOULT_DATE();
    }

    private void SET_DEFOULT_DATE()
    {
        System.DateTime CurrentDay = System.DateTime.Now;
        // Day, month and year come out zero-padded to two, two and four digits, in the same order
        // that From_Date and To_Date join them back.
        CurrentDate = CurrentDay.ToString("dd-MM-yyyy");
        Debug.Log("Current DATE :" + CurrentDate);

        string[] names = CurrentDate.Split('-');

        string _Date = names[0];
        string _Month = names[1];
        string _Year = names[2];

        F_Txt_Date.text = _Date;
        F_Txt_Month.text = _Month;
        F_Txt_Year.text = _Year;

        T_Txt_Date.text = _Date;
        T_Txt_Month.text = _Month;
        T_Txt_Year.text = _Year;
    }

    string From_Date()
    {
        // The parts are sent as typed, joined by hyphens in day-month-year order.
        return (F_Txt_Date.text + "-" + F_Txt_Month.text + "-" + F_Txt_Year.text);
    }

    string To_Date()
    {
        return (T_Txt_Date.text + "-" + T_Txt_Month.text + "-" + T_Txt_Year.text);
    }

    public void VIEW_SUMMERY()
    {
        // Sends the current field values as they stand, with no empty-field check and no loader.
        SocketHandler.Inst.SendData(SocketEventManager.Inst.PICK_THREE_REPORT(From_Date(), To_Date()));
    }
    /// <summary>
    /// day counts Monday as 1 and Sunday as 7. The range runs from 6 + day days ago up to the last
    /// Sunday. On a Wednesday (3) that means 9 days ago through 3 days ago, Monday to Sunday.
    /// </summary>
    public void PreviousWeek()
    {
        int day;
        // Sunday's DayOfWeek of 0 becomes 7 here, so on a Sunday the range runs from 13 to 7 days
        // ago rather than covering the week ending today.
        day = ((int)System.DateTime.Today.DayOfWeek + 6) % 7 + 1;

        F_Txt_Month.text = (System.DateTime.Now.AddDays(-(6 + day))).Month.ToString("00");
        F_Txt_Date.text = (System.DateTime.Now.AddDays(-(6 + day))).Day.ToString("00");
        F_Txt_Year.text = (System.DateTime.Now.AddDays(-(6 + day))).Year + "";

        T_Txt_Month.text = (System.DateTime.Now.AddDays(-day)).Month.ToString("00");
        T_Txt_Date.text = (System.DateTime.Now.AddDays(-day)).Day.ToString("00");
        T_Txt_Year.text = (System.DateTime.Now.AddDays(-day)).Year + "";

        SocketHandler.Inst.SendData(SocketEventManager.Inst.PICK_THREE_REPORT(From_Date(), To_Date()));
    }
    /// <summary>
    /// The range starts on this week's Monday, (day + 6) % 7 days ago, also on a Sunday (0), and
    /// ends today.
    /// </summary>
    public void CurrrentWeek()
    {
        int day;
        day = ((int)System.DateTime.Today.DayOfWeek);

        // On a Monday the offset is 0, so the range is just today.
        F_Txt_Month.text = (System.DateTime.Now.AddDays(-((day + 6) % 7))).Month.ToString("00");
        F_Txt_Date.text = (System.DateTime.Now.AddDays(-((day + 6) % 7))).Day.ToString("00");
        F_Txt_Year.text = "" + (System.DateTime.Now.AddDays(-((day + 6) % 7))).Year;

        T_Txt_Month.text = System.DateTime.Now.Month.ToString("00");
        T_Txt_Date.text = System.DateTime.Now.Day.ToString("00");
        T_Txt_Year.text = "" + System.DateTime.Now.Year;

        SocketHandler.Inst.SendData(SocketEventManager.Inst.PICK_THREE_REPORT(From_Date(), To_Date()));
    }
    public void Print()
    {
        // Prints only after a result with rows has been shown, passing that result's totals
        // together with whatever dates the fields now hold.
        if (JunkList.Count > 0)
        {
            PrintingManager.Instance.REPORT_GenerateFileForPrint("", From_Date(), To_Date(), Tot_Sal, Tot_Win, Tot_Com, Tot_Final);
        }

    }

    public void Clear_Junk()
    {
        if (JunkList.Count > 0)
        {
            for (int i = 0; i < JunkList.Count; i++)
            {
                Destroy(JunkList[i]);

            }
            // The destroyed objects are dropped from the list so that a second call does nothing.
            JunkList.Clear();
        }
    }

}
