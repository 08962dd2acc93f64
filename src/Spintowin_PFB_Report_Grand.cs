/*
 * Fills one row of the game-info report from a day's JSON entry. Each row sets the static Inst in
 * its own Start, so Inst ends up pointing at whichever row started last.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;


public class Spintowin_PFB_Report_Grand : MonoBehaviour
{

	/// <summary>
	/// One day of the game-info report: date, played, won, commission and played minus won.
	/// </summary>
	public static Spintowin_PFB_Report_Grand Inst;

	[SerializeField]
	private Text Txt_Date,
	Txt_Played,
	Txt_Won,
	Txt_Commission,
	Txt_End;

	private void Start()
	{
		Inst = this;
	}

	public void SET_DATA(JSONObject data)
	{
		Txt_Date.text = data.GetField("date").ToString().Trim(Casino_Config.Inst.trim_char_arry);
		Txt_Played.text = data.GetField("play_amount").ToString().Trim(Casino_Config.Inst.trim_char_arry);
		Txt_Won.text = data.GetField("win_amount").ToString().Trim(Casino_Config.Inst.trim_char_arry);
		Txt_Commission.text = data.GetField("commission_amount").ToString().Trim(Casino_Config.Inst.trim_char_arry);
		// The end value is parsed back from the two shown texts with the invariant culture. For
		// example, played "500" and won "120" give 380, which is printed in the current culture.
		// Commission is not subtracted here, unlike the printed day report.
		Txt_End.text = (double.Parse(Txt_Played.text, CultureInfo.InvariantCulture) - double.Parse(Txt_Won.text, CultureInfo.InvariantCulture)).ToString();
	}
}
