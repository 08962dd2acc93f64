/*
 * Shows one ticket row in the history list. SET_DATA fills its text fields from a ticket JSON
 * object, and ON_ROW_Click broadcasts the row's ticket id through ABC_EventSystem. Every enabled
 * row listens for that event and compares the id with its own. The matching row turns green and
 * pushes its fields and JSON into the screen's details popup; the others turn white.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;


public class Spintowin_PFB_Hist_Grand : MonoBehaviour
{

	/// <summary>
	/// Each row's Start overwrites this, so it refers to whichever row started last.
	/// </summary>
	public static Spintowin_PFB_Hist_Grand Inst;

	[SerializeField]
	private Text TxtTick_ID,
	TxtGame_ID,
	Txt_Played,
	Txt_Won,
	Txt_End,
	Txt_Status,
	Txt_Drow_TIme,
	Txt_Ticket_Time,
	TxtResult;

	public string _id;
	JSONObject DATA;

	private void Start()
	{
		Inst = this;
	}

	public void ON_ROW_Click()
	{
		// The selection is stored on the screen before the broadcast, so claim and cancel act on
		// this row.
		Spintowin_GameInfo_Grand.Inst.SelectedRow_DATA_ID = _id;
		Spintowin_GameInfo_Grand.Inst.SelectedRow_DATA_TicketID = TxtTick_ID.text;
		ABC_EventSystem.SELECTED_HISTORY_ROW(TxtTick_ID.text);
	}

	#region EVENT_FOR_PFB
	private void OnEnable()
	{
		// The row subscribes while enabled and unsubscribes in OnDisable, so disabled or destroyed
		// rows stop reacting to selections.
		ABC_EventSystem.Game_History_Row_Selected += IM_SELECTED;
	}
	public void OnDisable()
	{
		ABC_EventSystem.Game_History_Row_Selected -= IM_SELECTED;
	}
	#endregion EVENT_FOR_PFB

	#region ROW_FULL_COLOR_CHANGE_COND_BEG
	void IM_SELECTED(string TickID)
	{
		if (TickID.Equals(TxtTick_ID.text))
		{
			GetComponent<Image>().color = Color.green;
			Spintowin_GameInfo_Grand.Inst.SET_DetailsPAGE(TxtTick_ID.text, TxtGame_ID.text, Txt_Played.text, TxtResult.text, Txt_Won.text, DATA);
		}
		else
		{
			GetComponent<Image>().color = Color.white;
		}
	}
	void IM_NOT_SELECTED(string TxtName_data)
	{
		GetComponent<Image>().color = Color.white;
	}
	#endregion ROW_FULL_COLOR_CHANGE_COND_END


	#region DATA_SET_BEG
	public void SET_DATA(JSONObject data)
	{
		DATA = data;
		TxtTick_ID.text = data.GetField("ticket_id").ToString().Trim(Casino_Config.Inst.trim_char_arry);
		TxtGame_ID.text = data.GetField("game_id").ToString().Trim(Casino_Config.Inst.trim_char_arry);
		Txt_Played.text = data.GetField("total_bet_amount").ToString().Trim(Casino_Config.Inst.trim_char_arry);
		Txt_Won.text = data.GetField("total_win_amount").ToString().Trim(Casino_Config.Inst.trim_char_arry);
		TxtResult.text = data.GetField("result_card").ToString().Trim(Casino_Config.Inst.trim_char_arry);
		Txt_Drow_TIme.text = data.GetField("draw_time").ToString().Trim(Casino_Config.Inst.trim_char_arry);
		// A non-numeric status throws here. By then the ticket, game, amount, result and draw-time
		// texts are already set, but the rest of the method does not run.
		int StatusValue = int.Parse(data.GetField("status").ToString().Trim(Casino_Config.Inst.trim_char_arry));
		Txt_Ticket_Time.text = data.GetField("time_stamp").ToString().Trim(Casino_Config.Inst.trim_char_arry);
		// Played minus won, e.g. 100 - 30 = 70, or 50 - 200 = -150 when the win is larger;
		// the amounts are read with a dot as the decimal point.
		Txt_End.text = (double.Parse(Txt_Played.text, CultureInfo.InvariantCulture) - double.Parse(Txt_Won.text, CultureInfo.InvariantCulture)).ToString();

		// Stored so ON_ROW_Click can hand it to the screen.
		_id = data.GetField("_id").ToString().Trim(Casino_Config.Inst.trim_char_arry);

		// Status values outside 0–4 leave Txt_Status as it was. Status 2 is the one claim-all
		// looks for.
		switch (StatusValue)
		{
			case 0://pending
				Txt_Status.text = "";
				break;

			case 1://canceld
				Txt_Status.text = "Canceled";
				break;

			case 2://not claimed
				Txt_Status.text = "Not claim";
				break;

			case 3://claimed
				Txt_Status.text = "Claim";
				break;
			case 4://loss
				Txt_Status.text = "Loss";
				break;

			default:
				break;
		}
	}
	#endregion DATA_SET_END
}
