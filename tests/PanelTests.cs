/*
 * Tests of the board's side panels: advance draws, the account report, game info with ticket
 * cancel and calendar, and the printing terminal. Most tests begin from BetPlaced, a board with 10
 * staked on A3 and placed. Rows reads only active clones of a row prefab, and Files reads the
 * Game's print folder, so counts reflect what is visible now.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class PanelTests
{
    static bool Message(string title, string text) => Shows($"App/Message/Title = \"{title}\"") && Shows($"App/Message/Text = \"{text}\"");
    /// <summary>
    /// Inactive clones are left out, so pooled rows that are hidden do not count.
    /// </summary>
    static T[] Rows<T>(string name) => UnityEngine.Engine.All().Where(g => g.name == name + "(Clone)" && g.activeInHierarchy).Select(g => g.GetComponent<T>()).ToArray();
    /// <summary>
    /// Picks the first child with the given name and reads its Text.
    /// </summary>
    static string Field(Component row, string child) => Enumerable.Range(0, row.transform.childCount).Select(row.transform.GetChild).First(c => c.name == child).GetComponent<Text>().text;
    static string Detail(int index) => Player.Find("FullDetailsBox").transform.GetChild(index).GetComponent<Text>().text;
    /// <summary>
    /// Gives an empty list until something has been printed, because the folder may not exist yet.
    /// </summary>
    static string[] Files(Game game) => Directory.Exists(game.Prints) ? Directory.GetFiles(game.Prints) : new string[0];

    static Game BetPlaced(bool print = false)
    {
        var game = new Game(print: print).Board();
        game.Do("press 10", "click A3", "press BET");
        // The balance of 4,990.00 confirms the 10 on A3 was accepted.
        game.Until(() => Text("Balance") == "4,990.00");
        return game;
    }

    [Fact]
    public void Advance_draw_ticks_open_slots_and_sends_the_board_bet_for_each()
    {
        using var game = new Game().Board();
        game.Do("press 10", "click A3", "press ADVANCE");
        // The panel lists 14 time slots once it is fully open at scale 1.
        game.Until(() => Rows<PFB_AdvanceDraw>("TimeSlot").Length == 14 && Scale("AdvanceDraw") == 1);
        var slots = Rows<PFB_AdvanceDraw>("TimeSlot");
        // The first three slots are grey and cannot be ticked.
        Assert.All(slots.Take(3), s => Assert.Equal((Color.gray, false), (s.GetComponent<Image>().color, s.Time_Toggle.interactable)));
        Assert.All(slots.Skip(3), s => Assert.True(s.Time_Toggle.interactable));
        game.Do("press SendAdvance");
        game.Player.Wait(0.5f);
        // Sending with no slot ticked costs nothing and keeps the panel open, with no error.
        Assert.Equal(("5,000.00", 1f), (Text("Balance"), Scale("AdvanceDraw")));
        Assert.False(Shows("PLACE BET ERROR"));
        game.Do("type TickCount 2", "press SelectTicks", "press ClearTicks");
        // ClearTicks has not taken effect yet on this frame; the ticks are only gone after later
        // frames.
        Assert.Equal(2, Rows<PFB_AdvanceDraw>("TimeSlot").Count(s => s.Time_Toggle.isOn));
        game.Until(() => Rows<PFB_AdvanceDraw>("TimeSlot").Length == 14 && !Rows<PFB_AdvanceDraw>("TimeSlot").Any(s => s.Time_Toggle.isOn));
        game.Player.Wait(0.5f);
        game.Do("type TickCount 3", "press SelectTicks", "type TickCount 0", "press SelectTicks");
        // A tick count of 0 leaves no draw selected.
        Assert.Equal(0, AdvanceDraw_Hendler.Inst.Seletced_Draw);
        game.Do("type TickCount 3", "press SelectTicks");
        // Three ticks take the first three open slots, at indexes 3 to 5.
        Assert.Equal(new[] { 3, 4, 5 }, Rows<PFB_AdvanceDraw>("TimeSlot").Select((s, i) => (s, i)).Where(x => x.s.Time_Toggle.isOn).Select(x => x.i));
        game.Do("press SendAdvance");
        // Three draws of the 10 stake on A3 cost 30: 5000 − 30 = 4970. The panel then closes.
        game.Until(() => Text("Balance") == "4,970.00" && Scale("AdvanceDraw") == 0);
    }

    [Fact]
    public void Account_report_lists_summary_then_days_for_each_range_and_prints()
    {
        using var game = BetPlaced();
        game.Do("press ACCOUNT");
        game.Until(() => Rows<PFB_History>("ReportRow").Length == 2 && Scale("History") == 1);
        var rows = Rows<PFB_History>("ReportRow");
        // The summary row comes first. Final is the total minus commission: 10 − 0.5 = 9.5.
        Assert.Equal(new[] { "10", "0", "10", "0.5", "9.5" }, new[] { "Sale", "Win", "Total", "Commission", "Final" }.Select(f => Field(rows[0], f)));
        Assert.Equal(new[] { DateTime.Today.ToString("dd-MM-yyyy"), "10", "9.5" }, new[] { "Date", "Total", "Final" }.Select(f => Field(rows[1], f)));
        game.Do("press PreviousWeek");
        // Steps back to Monday. On a Sunday (DayOfWeek 0) this is (0 + 6) % 7 = 6 days, and on a
        // Monday it is 0 days.
        var monday = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));
        Assert.Equal((monday.AddDays(-7).ToString("dd-MM-yyyy"), monday.AddDays(-1).ToString("dd-MM-yyyy")), ($"{Text("FromDay")}-{Text("FromMonth")}-{Text("FromYear")}", $"{Text("ToDay")}-{Text("ToMonth")}-{Text("ToYear")}"));
        // 8 rows is the summary plus the seven days from Monday to Sunday.
        game.Until(() => Rows<PFB_History>("ReportRow").Length == 8);
        game.Do("press CurrentWeek");
        Assert.Equal(monday.ToString("dd-MM-yyyy"), $"{Text("FromDay")}-{Text("FromMonth")}-{Text("FromYear")}");
        // One row per day from Monday to today inclusive, plus the summary row.
        game.Until(() => Rows<PFB_History>("ReportRow").Length == (DateTime.Today - monday).Days + 2 && Field(Rows<PFB_History>("ReportRow")[0], "Final") == "9.5");
        game.Do("press Print");
        game.Until(() => Files(game).Length == 1);
        Assert.Contains("FINAL : 9.5", File.ReadAllText(Files(game)[0]));
        // With a comma decimal separator, report values are formatted in the current culture and
        // appear as "9,5".
        CultureInfo.CurrentCulture = new CultureInfo("") { NumberFormat = { NumberDecimalSeparator = ",", NumberGroupSeparator = "." } };
        game.Do("press CurrentWeek");
        game.Until(() => Field(Rows<PFB_History>("ReportRow")[0], "Final") == "9,5" && Field(Rows<PFB_History>("ReportRow")[^1], "Final") == "9,5");
        game.Do("type FromDay", "press ShowResults");
        // Leaving FromDay empty makes ShowResults refuse the query.
        game.Until(() => Message("ERROR", "Please enter date month year!"));
        game.Do("press CloseReport");
        Assert.Equal(0, Scale("History"));
    }

    [Fact]
    public void Game_info_lists_tickets_cancels_the_selected_and_fills_report_tab_and_calendar()
    {
        using var game = BetPlaced();
        game.Do("press GAMEINFO");
        // Detail(2) shows the selected ticket's stake.
        game.Until(() => Rows<Spintowin_PFB_Hist_Grand>("TicketRow").Length == 1 && Detail(2) == "₹10");
        var row = Rows<Spintowin_PFB_Hist_Grand>("TicketRow")[0];
        // The selected ticket row is green, and Detail(0) shows its ID.
        Assert.Equal((Color.green, Field(row, "TicketID")), (row.GetComponent<Image>().color, Detail(0)));
        game.Do("press Details");
        game.Until(() => Scale("FullDetailsBox") == 1);
        game.Do("press CloseDetails", "press CancelTicket");
        // Cancelling the ticket refunds the 10.
        game.Until(() => Message("TICKET CANCEL", "Ticket successfully cancelled.") && Text("Balance") == "5,000.00");
        game.Do("press OK", "press Refresh");
        game.Until(() => Field(Rows<Spintowin_PFB_Hist_Grand>("TicketRow")[0], "Status") == "Canceled");
        game.Do("press TabReport");
        // The report tab shows seven day rows and hides all ticket rows.
        game.Until(() => Rows<Spintowin_PFB_Report_Grand>("DayRow").Length == 7 && Rows<Spintowin_PFB_Hist_Grand>("TicketRow").Length == 0);
        Assert.Equal((1f, 0f, 0f), (Scale("DetailsHeader_Report"), Scale("DetailsHeader_History"), Scale("AllClaim")));
        game.Do("press FromCalendar", "press PrevMonth", "press Day5");
        var first = DateTime.Today.AddMonths(-1);
        Assert.Equal(new DateTime(first.Year, first.Month, 5).ToString("dd-MM-yyyy"), Text("FromDate"));
        // Picking a day fills FromDate with it and removes the calendar.
        Assert.Null(Player.Find("CalendarPanel"));
        game.Do("press View");
        // One row per day from day 5 of last month up to today inclusive.
        game.Until(() => Rows<Spintowin_PFB_Report_Grand>("DayRow").Length == (DateTime.Today - new DateTime(first.Year, first.Month, 5)).Days + 1);
        game.Do("press CloseInfo");
        game.Until(() => Scale("GameInfo") == 0);
    }

    [Fact]
    public void Printing_terminal_prints_each_ticket_clears_the_board_and_reprints()
    {
        using var game = BetPlaced(print: true);
        game.Until(() => Files(game).Length == 1);
        var ticket = File.ReadAllText(Files(game)[0]);
        // The ticket lists each cell as "row number : stake", then the total.
        Assert.Contains("a 3 : 10", ticket);
        Assert.Contains("TOTAL : 10", ticket);
        // After printing, the board is cleared and BET stays enabled.
        Assert.Equal("0", Text("Play"));
        Assert.True(Player.Find("BET").GetComponent<Button>().interactable);
        game.Do("click B5", "press ADVANCE");
        game.Until(() => Rows<PFB_AdvanceDraw>("TimeSlot").Length == 14);
        game.Do("type TickCount 2", "press SelectTicks", "press SendAdvance");
        // Two ticked draws print two more tickets, for three files in all.
        game.Until(() => Files(game).Length == 3);
        foreach (var file in Files(game)) File.Delete(file);
        game.Do("press GAMEINFO");
        game.Until(() => Rows<Spintowin_PFB_Hist_Grand>("TicketRow").Length == 3);
        game.Do("press Reprint");
        // Reprint writes a single file.
        game.Until(() => Files(game).Length == 1);
    }
}
