using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the daily history table: sales, winnings, the net of sales minus winnings,
/// commission and the final net minus commission.
/// </summary>
public class PFB_History : MonoBehaviour
{
    public static PFB_History Inst;

    [SerializeField]
    Text Txt_Date;
    [SerializeField]
    Text Txt_Sale;
    [SerializeField]
    Text Txt_Win;
    [SerializeField]
    Text Txt_Total;
    [SerializeField]
    Text Txt_Commision;
    [SerializeField]
    Text Txt_Final_Amount;
    // Start is called before the first frame update
    void Start()
    {
        Inst = this;
    }

    public void SET_Data(JSONObject data)
    {
        // Parsed with a dot as the decimal point whatever the device's culture, so a missing or
        // non-numeric amount throws before any text is set.
        double _play = double.Parse(data.GetField("play_amount").ToString().Trim(Casino_Config.Inst.trim_char_arry), CultureInfo.InvariantCulture);
        double _win = double.Parse(data.GetField("win_amount").ToString().Trim(Casino_Config.Inst.trim_char_arry), CultureInfo.InvariantCulture);
        Txt_Date.text = data.GetField("date").ToString().Trim(Casino_Config.Inst.trim_char_arry);
        Txt_Sale.text = _play.ToString();
        Txt_Win.text = _win.ToString();
        // As in the summary row: total is play minus win, and final is total minus commission,
        // e.g. play 500, win 120 and commission 25 give 380 and 355.
        Txt_Total.text = (_play - _win).ToString();
        Txt_Commision.text = data.GetField("commission_amount").ToString().Trim(Casino_Config.Inst.trim_char_arry);
        Txt_Final_Amount.text = (_play - _win - double.Parse(Txt_Commision.text, CultureInfo.InvariantCulture)).ToString();
    }

    /// <summary>
    /// Used for rows built from ready-made strings; the date text is left unchanged.
    /// </summary>
    public void SET_Data(string sal, string win, string total, string com, string final)
    {
        Txt_Sale.text = sal;
        Txt_Win.text = win;
        Txt_Total.text = total;
        Txt_Commision.text = com;
        Txt_Final_Amount.text = final;
    }
}
