/*
 * Static string-keyed events that link UI parts: history-row selection, report-row selection and
 * bet-chip selection. Each raise method calls its event only when it has at least one subscriber.
 * The clear methods set an event to null, which drops all of its subscribers at once;
 * ABC_Manager.CLOSE_GAME calls BET_SYSTEM_CLEAR.
 */
using UnityEngine;
using UnityEngine.UI;
public class ABC_EventSystem : MonoBehaviour
{
    public static ABC_EventSystem Inst;

    void Start()
    {
        Inst = this;
    }
    public static event System.Action<string> Game_History_Row_Selected;
    public static event System.Action<string> Game_Report_Row_Selected;
    public static void SELECTED_HISTORY_ROW(string nameselected)
    {
        if (Game_History_Row_Selected != null)
        {
            Game_History_Row_Selected(nameselected);
        }
    }
    public static void SELECTED_REPORT_ROW(string nameselected)
    {
        if (Game_Report_Row_Selected != null)
        {
            Game_Report_Row_Selected(nameselected);
        }
    }
    public static event System.Action<string> BetSelect_Card;
    public static void SelectedBET_Card(string nameselected)
    {
        if (BetSelect_Card != null)
        {
            BetSelect_Card(nameselected);
        }
    }
    public void EVENT_SYSTEM_CLEAR()
    {
        Game_History_Row_Selected = null;
        Game_Report_Row_Selected = null;
    }
    public void BET_SYSTEM_CLEAR()
    {
        BetSelect_Card = null;
    }

}
