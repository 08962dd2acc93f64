/*
 * Drives a screen that switches between a ticket history list and a report list, requested over
 * the socket for the date range shown in two calendar text fields. Most button handlers play a
 * sound, show the preloader and send a request. GAME_HISTORY_DATA_SET and GAME_REPORT_DATA_SET
 * take a reply object, stop the preloader, destroy the previous rows, build one prefab row per
 * "game_lists" entry and reset the scroll. OpenedHistory records the active tab and decides which
 * request View, Refresh and Reprint use. History rows reach back through the static Inst to store
 * the selected ticket and fill the details popup, which claim, cancel and reprint then act on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class Spintowin_GameInfo_Grand : MonoBehaviour
{

	/// <summary>
	/// Assigned in Start, so it stays null until this component has started; history rows reach the
	/// screen through it.
	/// </summary>
	public static Spintowin_GameInfo_Grand Inst;

	/// <summary>
	/// Both start as today's date in dd-MM-yyyy. The calendar writes into them, and their text is
	/// sent as the date range.
	/// </summary>
	[SerializeField]
	private Text TxtFrom_CAL, Txt_To_CAL;

	[SerializeField]
	private Image BG_GAMEHISTORY, BG_GAMEREPORT;

	[SerializeField]
	private Sprite Select_HISTORY_REPORT_IMG, UN_Select_HISTORY_REPORT_IMG;

	[SerializeField]
	private GameObject PFB_GAME_HIST, PFB_GAME_REPORT;

	/// <summary>
	/// Holds every row built by the data setters so Destroyee_junk can remove them before the next
	/// list is built.
	/// </summary>
	private List<GameObject> JunkList = new List<GameObject>();
	/// <summary>
	/// Written by a history row's ON_ROW_Click; the ticket id is what single claim and cancel send.
	/// </summary>
	public string SelectedRow_DATA_ID, SelectedRow_DATA_TicketID;
	/// <summary>
	/// True while the history tab is shown and false for the report tab. It is false until the
	/// screen is first opened.
	/// </summary>
	bool OpenedHistory;

	//Details
	[SerializeField]
	private Text Txt_TicketID_Details, Txt_GameID_Details, Txt_PlaayedAmount_Details,
		Txt_Won_Details, Txt_Result_Details;

	[SerializeField]
	private GameObject BTN_ALLCLAIM, BTN_DETAILS, BTN_CLAIM, BTN_CENCEL;

	/// <summary>
	/// RePrintData is the selected history row's JSON from SET_DetailsPAGE. RePrint_ReportData is
	/// the first report entry. HistoryData is the last history reply, which claim-all walks.
	/// </summary>
	JSONObject RePrintData, RePrint_ReportData, HistoryData;

	[SerializeField]
	private ScrollRect Scroll_HistAndReport;

	[SerializeField]
	private RectTransform Scroll_Content;

	string CurrentDate;

	private void Start()
	{
		Inst = this;
		DateTime dt = DateTime.Now;
		TxtFrom_CAL.text = Txt_To_CAL.text = dt.ToString("dd-MM-yyyy");
	}
	/// <summary>
	/// True shrinks the four action buttons to scale zero, which the report tab uses. False
	/// restores them to full size.
	/// </summary>
	void BUTON_HIDE(bool action)
	{
        if (action == false)
        {
			BTN_ALLCLAIM.transform.localScale = BTN_DETAILS.transform.localScale = BTN_CLAIM.transform.localScale = BTN_CENCEL.transform.localScale = Vector3.one;
		}
		else
		{
			BTN_ALLCLAIM.transform.localScale = BTN_DETAILS.transform.localScale = BTN_CLAIM.transform.localScale = BTN_CENCEL.transform.localScale = Vector3.zero;
		}
	}
	#region Single_ROW_DATA_SET_FOR_HIST_AND_REPORT
	public void GAME_HISTORY_DATA_SET(JSONObject data)
	{
		// Scrolling is turned off during the rebuild; Scroll_START resets the position and turns
		// it back on.
		Scroll_HistAndReport.enabled = false;
		Destroyee_junk();
		PreeLoader.Inst.Stop_Loader();
		HistoryData = data;
		// The first row is clicked automatically so a selection and the details popup are filled
		// at once. If the list is empty, nothing is selected and the previous selection fields
		// keep their values.
		for (int i = 0; i < data.GetField("game_lists").Count; i++)
		{
			// The parent is looked up by name for every row.
			GameObject go = Instantiate(PFB_GAME_HIST, GameObject.Find("Game_InfoContent").transform);
			JunkList.Add(go);
			go.GetComponent<Spintowin_PFB_Hist_Grand>().SET_DATA(data.GetField("game_lists")[i]);

			if (i.Equals(0))
			{
				go.GetComponent<Spintowin_PFB_Hist_Grand>().ON_ROW_Click();
			}
		}
		Scroll_START();
	}

	public void GAME_REPORT_DATA_SET(JSONObject data)
	{
		Scroll_HistAndReport.enabled = false;
		Destroyee_junk();
		PreeLoader.Inst.Stop_Loader();
		// Report rows are not auto-selected. Only the first entry is kept, as the report reprint
		// source.
		for (int i = 0; i < data.GetField("game_lists").Count; i++)
		{
			GameObject go = Instantiate(PFB_GAME_REPORT, GameObject.Find("Game_InfoContent").transform);
			JunkList.Add(go);
			go.GetComponent<Spintowin_PFB_Report_Grand>().SET_DATA(data.GetField("game_lists")[i]);

			if (i.Equals(0))
			{
				RePrint_ReportData = data.GetField("game_lists")[i];
			}
		}
		Scroll_START();
	}

	void Destroyee_junk()
	{
		ABC_EventSystem.Inst.EVENT_SYSTEM_CLEAR();
		for (int i = 0; i < JunkList.Count; i++)
		{
			Destroy(JunkList[i]);
		}
		JunkList.Clear();
	}

	void Scroll_START()
	{
		// Moving the content back to the origin shows the list from its top.
		Scroll_Content.anchoredPosition3D = new Vector3(0, 0, 0);
		Scroll_HistAndReport.enabled = true;
	}

	#endregion
	//TO_GAME_INFO_REPORT_SCREEN
	public void CLOSE_INFO_SCREEN()
	{
		ABC_SoundManager.Inst.PlaySFX(0);
		Destroyee_junk();
		CalendarController.Inst._calendarPanel.SetActive(false);
		GS.Inst.iTwin_Close(gameObject, 0.3f);
	}

	public void OPEN_INFO_SCREEN()
	{
		ABC_SoundManager.Inst.PlaySFX(0);
		OpenedHistory = true;
		// Unlike the other buttons, this requests history without showing the preloader. The
		// screen then opens on the history tab.
		SocketHandler.Inst.SendData(SocketEventManager.Inst.PICK_THREE_RESULTS_HISTORY(false, TxtFrom_CAL.text, Txt_To_CAL.text));
		GS.Inst.iTwin_Open(gameObject);
		SEE_GAME_HISTORY();
	}

	void SEE_GAME_HISTORY()
	{
		OpenedHistory = true;
		BG_GAMEHISTORY.sprite = Select_HISTORY_REPORT_IMG;
		BG_GAMEREPORT.sprite = UN_Select_HISTORY_REPORT_IMG;

		//Text Change
		GameObject.Find("DetailsHeader_History").transform.localScale = Vector3.one;
		GameObject.Find("DetailsHeader_Report").transform.localScale = Vector3.zero;
		BUTON_HIDE(false);
	}

	void SEE_GAME_REPORT()
	{
		OpenedHistory = false;
		BG_GAMEREPORT.sprite = Select_HISTORY_REPORT_IMG;
		BG_GAMEHISTORY.sprite = UN_Select_HISTORY_REPORT_IMG;
		//Text Change
		GameObject.Find("DetailsHeader_Report").transform.localScale = Vector3.one;
		GameObject.Find("DetailsHeader_History").transform.localScale = Vector3.zero;
		BUTON_HIDE(true);
	}

	public void CLICK_GAME_HISTORY()
	{
		ABC_SoundManager.Inst.PlaySFX(0);
		PreeLoader.Inst.Show();
		SocketHandler.Inst.SendData(SocketEventManager.Inst.PICK_THREE_RESULTS_HISTORY(false, TxtFrom_CAL.text, Txt_To_CAL.text));
		SEE_GAME_HISTORY();
	}

	public void CLICK_GAME_REPORT()
	{
		ABC_SoundManager.Inst.PlaySFX(0);
		PreeLoader.Inst.Show();
		// The report is requested with empty dates here, whereas View sends the calendar dates.
		SocketHandler.Inst.SendData(SocketEventManager.Inst.PICK_THREE_REPORT("", ""));
		SEE_GAME_REPORT();
	}

	public void CLICK_FROM_CALANDR()
	{
		ABC_SoundManager.Inst.PlaySFX(0);
		// Moves the shared calendar to x = -150, under the From field, and keeps its current y.
		// The To button uses x = 116.
		GameObject.Find("CalendarController").transform.localPosition =
			new Vector3(-150, GameObject.Find("CalendarController").transform.localPosition.y, 0);
		CalendarController.Inst.ShowCalendar(TxtFrom_CAL);
	}

	public void CLICK_TO_CALANDER()
	{
		ABC_SoundManager.Inst.PlaySFX(0);
		GameObject.Find("CalendarController").transform.localPosition =
			new Vector3(116, GameObject.Find("CalendarController").transform.localPosition.y, 0);
		CalendarController.Inst.ShowCalendar(Txt_To_CAL);
	}

	public void CLICL_VIEW()
	{
		ABC_SoundManager.Inst.PlaySFX(0);
		PreeLoader.Inst.Show();
		// Sends the request that matches the active tab, using the chosen dates.
		if (OpenedHistory == false)
		{
			SocketHandler.Inst.SendData(SocketEventManager.Inst.PICK_THREE_REPORT(TxtFrom_CAL.text, Txt_To_CAL.text));
		}
		else
		{
			SocketHandler.Inst.SendData(SocketEventManager.Inst.PICK_THREE_RESULTS_HISTORY(true, TxtFrom_CAL.text, Txt_To_CAL.text));
		}
	}

	public void CLICL_SINGLE_CLAIM()
	{
		ABC_SoundManager.Inst.PlaySFX(0);
		PreeLoader.Inst.Show();
		SocketHandler.Inst.SendData(SocketEventManager.Inst.PICK_THREE_TICKET_CLAIM(SelectedRow_DATA_TicketID));
	}

	public void CLICL_REPRINT()
	{
		ABC_SoundManager.Inst.PlaySFX(0);
		// Nothing happens, not even the preloader, unless GS.Inst.Print_V is set.
		if (GS.Inst.Print_V)
		{
			PreeLoader.Inst.Show();
			if (OpenedHistory == false)
			{
				PrintingManager.Instance.GenerateFileForPrint_REPORT(RePrint_ReportData);
			}
			else
			{
				PrintingManager.Instance.GetTicketDataForPrint(RePrintData);
			}
		}
	}

	public void CLICK_ALL_CLAIM()
	{
		ABC_SoundManager.Inst.PlaySFX(0);
		PreeLoader.Inst.Show();
		// Claims every listed ticket that won and is not claimed yet (status 2).
		bool claimed = false;
		// Sends one claim per ticket with status 2. For example, statuses 0, 2, 3, 2 send two
		// requests. With no history reply, or no such ticket, the loop sends nothing and the
		// loader is stopped below.
		for (int i = 0; HistoryData != null && i < HistoryData.GetField("game_lists").Count; i++)
		{
			JSONObject ticket = HistoryData.GetField("game_lists")[i];
			if (ticket.GetField("status").ToString().Trim(Casino_Config.Inst.trim_char_arry) == "2")
			{
				claimed = true;
				SocketHandler.Inst.SendData(SocketEventManager.Inst.PICK_THREE_TICKET_CLAIM(ticket.GetField("ticket_id").ToString().Trim(Casino_Config.Inst.trim_char_arry)));
			}
		}
		if (!claimed)
		{
			PreeLoader.Inst.Stop_Loader();
		}
	}

	public void CLICK_REFRESH()
	{
		ABC_SoundManager.Inst.PlaySFX(0);
		PreeLoader.Inst.Show();
		if (OpenedHistory == true)
		{
			SocketHandler.Inst.SendData(SocketEventManager.Inst.PICK_THREE_RESULTS_HISTORY(false, TxtFrom_CAL.text, Txt_To_CAL.text));
		}
		else
		{
			SocketHandler.Inst.SendData(SocketEventManager.Inst.PICK_THREE_REPORT("", ""));
		}
	}

	public void CLICK_CENCEL_BET()
	{
		ABC_SoundManager.Inst.PlaySFX(0);
		PreeLoader.Inst.Show();
		SocketHandler.Inst.SendData(SocketEventManager.Inst.PICK_THREE_CANCEL_TICKET(SelectedRow_DATA_TicketID));
	}

	#region Details_pOPUP
	public void OPEN_FULL_DETAILS()
	{
		ABC_SoundManager.Inst.PlaySFX(0);
		// The popup is found by name each time it opens.
		GS.Inst.iTwin_Open(GameObject.Find("FullDetailsBox"));
	}
	public void SET_DetailsPAGE(string ticketid, string gameid, string totplayed, string result, string mainWon, JSONObject Data)
	{
		Txt_TicketID_Details.text = ticketid;
		Txt_GameID_Details.text = gameid;
		// Both amounts get a rupee prefix. The row's JSON is kept as the history reprint source.
		Txt_PlaayedAmount_Details.text = "₹" + totplayed;
		Txt_Result_Details.text = result;
		Txt_Won_Details.text = "₹" + mainWon;
		RePrintData = Data;
	}
	public void CLOSE_DETAILS_POP()
	{
		ABC_SoundManager.Inst.PlaySFX(0);
		GS.Inst.iTwin_Close(GameObject.Find("FullDetailsBox"), 0.3f);
	}
	#endregion
}
