/*
 * Plays whole rounds through the `Game` harness: each test builds a fresh board with `Round`,
 * feeds scripted input with `Do`, and polls the screen with `Until` until a condition holds or its
 * timeout passes. The helpers read the UI by name: text values, whether buttons are enabled,
 * message box fields and the ticket rows listed in game info.
 */
using System.Linq;
using UnityEngine.UI;
using Xunit;
using static Game;

/// <summary>Whole rounds on a short clock: 16 s of betting (locked at 10 s left), 8 s of spin, draw 472.</summary>
public class RoundTests
{
    static Game Round(bool print = false) => new Game(print: print, draws: "472", round: 16, spin: 8).Board();
    static bool Message(string title, string text) => Shows($"App/Message/Title = \"{title}\"") && Shows($"App/Message/Text = \"{text}\"");
    /// <summary>
    /// Collects every cloned ticket row in the scene, in the order `All` returns them.
    /// </summary>
    static Spintowin_PFB_Hist_Grand[] Tickets() => UnityEngine.Engine.All().Where(g => g.name == "TicketRow(Clone)").Select(g => g.GetComponent<Spintowin_PFB_Hist_Grand>()).ToArray();
    /// <summary>
    /// Child 0 holds the ticket number and child 5 its claim status.
    /// </summary>
    static string Row(Spintowin_PFB_Hist_Grand row, int child) => row.transform.GetChild(child).GetComponent<Text>().text;
    static bool Enabled(string button) => Player.Find(button).GetComponent<Button>().interactable;

    [Fact]
    public void Round_counts_down_locks_spins_declares_and_opens_the_next()
    {
        using var game = Round();
        string drawTime = Text("DrawTime");
        Assert.True(Enabled("BET"));
        game.Until(() => !Enabled("BET"), 10);
        // Ordinal comparison works because the counter is zero-padded mm:ss, so "00:09" sorts
        // before "00:10".
        Assert.True(string.CompareOrdinal(Text("Counter"), "00:10") <= 0);
        game.Do("press CLOSE");
        game.Until(() => Scene("Home"));
        // The board is reopened after going Home, and BET must still be locked because the round
        // is still in its locked phase.
        game.Board();
        Assert.False(Enabled("BET"));
        // Draw 472 shows as A4, B7 and C2 on the three results.
        game.Until(() => Text("ResA") == "A4" && Text("ResB") == "B7" && Text("ResC") == "C2" && Scale("ResultPatti") == 1, 20);
        Assert.Equal("A4", Player.Find("ReelA").GetComponent<Image>().sprite.name);
        game.Until(() => Player.Find("Hist9").GetComponent<ABC_HistCard>().Txt_res.text == "4   7   2", 10);
        Assert.NotEqual(drawTime, Text("DrawTime"));
        game.Until(() => Enabled("BET") && Text("AdminText") == "Timer Strarted", 3);
    }

    [Fact]
    public void Won_draw_with_auto_claim_opens_congrats_for_five_seconds_and_credits()
    {
        using var game = Round();
        game.Do("press 10", "click A4", "toggle AP", "type Number 47");
        // Play reads 20 because two bets of 10 are placed, so the balance drops from 5,000.00 to
        // 4,980.00.
        game.Until(() => Text("Play") == "20");
        game.Do("press BET");
        game.Until(() => Text("Balance") == "4,980.00");
        // The win is 990, and crediting it gives 4,980 + 990 = 5,970.00.
        game.Until(() => Text("WonAmount") == "990" && Text("Win") == "990", 30);
        game.Until(() => Text("Balance") == "5,970.00", 2);
        game.Player.Wait(3);
        Assert.True(Scale("Congrats") > 0);
        game.Until(() => Scale("Congrats") == 0, 4);
    }

    [Fact]
    public void Auto_claim_off_leaves_the_win_for_a_ticket_scan_claim()
    {
        using var game = Round();
        game.Do("toggle AC", "press 10", "click A4", "press BET");
        game.Until(() => Text("Balance") == "4,990.00");
        // A single bet of 10 on A4 wins 90, but with auto claim off the balance stays at 4,990.00.
        game.Until(() => Text("WonAmount") == "90", 30);
        game.Player.Wait(1);
        Assert.Equal("4,990.00", Text("Balance"));
        game.Do("press GAMEINFO");
        game.Until(() => Tickets().Length == 1 && Row(Tickets()[0], 5) == "Not claim");
        string ticket = Row(Tickets()[0], 0);
        game.Do("press CloseInfo");
        game.Until(() => Text("WonAmount") == "", 6);
        // The first nine characters alone are rejected, while the full number in lower case is
        // accepted, giving 4,990 + 90 = 5,080.00.
        game.Do("type TicketField " + ticket.Substring(0, 9), "press Claim");
        game.Until(() => Message("TICKET CLAIM ERROR", "Invalid ticket"));
        game.Do("press OK", "type TicketField " + ticket.ToLowerInvariant());
        game.Until(() => Text("WonAmount") == "90" && Text("Balance") == "5,080.00");
        Assert.Equal("", Text("TicketField"));
    }

    [Fact]
    public void Game_info_claims_the_selected_ticket_then_all_that_won()
    {
        using var game = Round(print: true);
        game.Do("toggle AC", "press 10", "click A4", "press BET");
        game.Until(() => Text("Balance") == "4,990.00");
        game.Do("click B7", "press BET");
        game.Until(() => Text("Balance") == "4,980.00");
        // Bets of 10 on A4 and B7 each win 90, for 180 in total.
        game.Until(() => Text("WonAmount") == "180", 30);
        game.Do("press GAMEINFO");
        game.Until(() => Tickets().Length == 2 && Tickets().All(t => Row(t, 5) == "Not claim"));
        game.Do("press ClaimTicket");
        // Claiming the selected ticket credits one win: 4,980 + 90 = 5,070.00.
        game.Until(() => Text("Balance") == "5,070.00");
        game.Do("press Refresh");
        game.Until(() => Row(Tickets()[0], 5) == "Claim" && Row(Tickets()[1], 5) == "Not claim");
        game.Do("press AllClaim");
        game.Until(() => Text("Balance") == "5,160.00");
        // A second AllClaim, with nothing left to claim, must still clear the loading text.
        game.Do("press Refresh", "press AllClaim");
        game.Until(() => !Shows("Loading..."));
    }
}
