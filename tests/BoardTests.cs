using System.Linq;
using UnityEngine.UI;
using Xunit;
using static Game;

public class BoardTests
{
    /// <summary>
    /// A message counts as shown only when the player's screen dump has both the title line and the
    /// text line of App/Message.
    /// </summary>
    static bool Message(string title, string text) => Shows($"App/Message/Title = \"{title}\"") && Shows($"App/Message/Text = \"{text}\"");
    /// <summary>
    /// Reads the stake label, which is the cell's second child. An empty string means the cell has
    /// no stake, as after the last right-click on A3.
    /// </summary>
    static string Bet(string cell) => Player.Find(cell).transform.GetChild(1).GetComponent<Text>().text;
    static bool Enabled(string button) => Player.Find(button).GetComponent<Button>().interactable;
    /// <summary>
    /// Renders each slip as "type number stake", for example "BOX 472 10", so a whole slip list can
    /// be compared with one array.
    /// </summary>
    static string[] Slips() => Engine().Select(s => s.GetComponent<ABC_PFB_Box>()).Select(b => $"{b.Txt_type.text} {b.Txt_No.text} {b.Txt_Bet.text}").ToArray();
    /// <summary>
    /// Slips are found by their clone name among every object that UnityEngine.Engine.All()
    /// returns.
    /// </summary>
    static System.Collections.Generic.IEnumerable<UnityEngine.GameObject> Engine() => UnityEngine.Engine.All().Where(g => g.name == "Slip(Clone)");

    [Fact]
    public void Opening_the_board_shows_game_balance_history_result_and_timer()
    {
        using var game = new Game().Board();
        Assert.Equal("PT1000", Text("GameID"));
        Assert.Equal("5,000.00", Text("Balance"));
        Assert.Equal("Demo Player", Text("UserName"));
        Assert.Matches(@"^\d\d:\d\d:\d\d$", Text("DrawTime"));
        var slots = Enumerable.Range(0, 10).Select(i => Player.Find("Hist" + i).GetComponent<ABC_HistCard>().Txt_res.text).ToList();
        // Each history result is three digits separated by three spaces.
        Assert.All(slots, r => Assert.Matches(@"^\d   \d   \d$", r));
        // ResA is "A" followed by the first digit of the last history slot.
        Assert.Equal("A" + slots[9][0], Text("ResA"));
        string counter = Text("Counter");
        // The timer must change within 3 seconds, which shows the countdown is running.
        game.Until(() => Text("Counter") != counter, 3);
        Assert.False(Shows("Loading..."));
    }

    [Fact]
    public void Chip_press_selects_one_chip_and_hover_enlarges()
    {
        using var game = new Game().Board();
        // Chip 11 starts out selected and is drawn at scale 1.2.
        Assert.Equal(1.2f, Scale("11"));
        game.Do("press 10");
        Assert.Equal(1.2f, Scale("10"));
        Assert.Equal(1f, Scale("11"));
        game.Do("hover 13");
        game.Until(() => Scale("13") > 1.19f);
        // Leaving the selected chip 10 must not shrink it; only the hovered chip 13 goes back to
        // 1.
        game.Do("leave 13", "leave 10");
        game.Until(() => Scale("13") < 1.01f);
        Assert.Equal(1.2f, Scale("10"));
    }

    [Fact]
    public void Cell_clicks_add_and_remove_stakes_and_play_total()
    {
        using var game = new Game().Board();
        // With chip 10, two clicks on A3 stack to 20, and the play total follows the board.
        game.Do("press 10", "click A3", "click A3");
        Assert.Equal(("20", "20"), (Bet("A3"), Text("Play")));
        // REPEAT stays disabled while the board has any stake, and is enabled again once the board
        // is empty.
        Assert.False(Enabled("REPEAT"));
        game.Do("rclick A3");
        Assert.Equal(("10", "10"), (Bet("A3"), Text("Play")));
        game.Do("click A");
        // The row press adds 100 at chip 10: A3 goes from 10 to 20 and A9 gets 10, so the total is
        // 10 + 100 = 110, which is ten stakes of 10.
        Assert.Equal(("20", "10", "110"), (Bet("A3"), Bet("A9"), Text("Play")));
        game.Do("rclick A");
        Assert.Equal(("10", "", "10"), (Bet("A3"), Bet("A9"), Text("Play")));
        game.Do("rclick A3");
        Assert.Equal(("", "0"), (Bet("A3"), Text("Play")));
        Assert.True(Enabled("REPEAT"));
        game.Do("click A", "rclick A");
        Assert.Equal(("", "0", true), (Bet("A9"), Text("Play"), Enabled("REPEAT")));
    }

    [Fact]
    public void Combination_slips_follow_number_toggles_and_stakes()
    {
        using var game = new Game().Board();
        game.Do("toggle ALL");
        Assert.Equal(new[] { "BOX", "STR", "SP", "FP", "BP" }, new[] { "BOX", "STR", "SP", "FP", "BP", "AP" }.Where(t => Player.Find(t).GetComponent<Toggle>().isOn));
        game.Do("toggle AP", "type Number 47");
        game.Player.Wait(0.1f);
        Assert.Empty(Slips());
        game.Do("type Number 472");
        game.Until(() => Slips().Length == 6);
        // For 472: BOX and STR use all three digits, AC uses the first and third digits (42), and
        // AB, BC and AP use two-digit pairs. Six slips at 10 give a play of 60, and the Number
        // field is cleared afterwards.
        Assert.Equal(new[] { "BOX 472 10", "STR 472 10", "AC 42 10", "AB 47 10", "BC 72 10", "AP 47 10" }, Slips());
        Assert.Equal(("60", ""), (Text("Play"), Text("Number")));
        game.Do("press Stake20");
        // Stake20 sets every slip to 20: 6 × 20 = 120.
        Assert.Equal(("120", "STR 472 20"), (Text("Play"), Slips()[1]));
        game.Do("press CloseSlip");
        game.Player.Wait(0.1f);
        // Closing one slip leaves 5 slips at 20, which is 100.
        Assert.Equal(("100", 5), (Text("Play"), Slips().Length));
        game.Do("toggle ALL", "toggle FP", "type Number 12");
        game.Until(() => Slips().Length == 7);
        // The two new slips take the current stake of 20 and come after the five slips already
        // there.
        Assert.Equal(new[] { "AB 12 20", "AP 12 20" }, Slips()[5..]);
    }

    [Fact]
    public void Bet_above_the_balance_is_refused_with_the_servers_message()
    {
        using var game = new Game().Board();
        game.Do("press 15", "click A", "press BET");
        game.Until(() => Message("PLACE BET ERROR", "Insufficient balance"));
        // A refused bet leaves the balance unchanged.
        Assert.Equal("5,000.00", Text("Balance"));
    }

    [Fact]
    public void Bet_with_cells_and_merged_slips_is_placed_and_locks_betting()
    {
        using var game = new Game().Board();
        game.Do("press 10", "click A3", "toggle BOX", "type Number 123");
        game.Until(() => Slips().Length == 1);
        game.Do("type Number 123");
        game.Until(() => Slips().Length == 2);
        game.Do("press BET");
        // Cost is A3 at 10 plus two BOX slips for 123 at 10 each: 5000 − 30 = 4970. After placing,
        // BET and CLEAR stay disabled.
        game.Until(() => Text("AdminText") == "Bet successfully placed" && Text("Balance") == "4,970.00");
        Assert.False(Enabled("BET"));
        Assert.False(Enabled("CLEAR"));
    }

    [Fact]
    public void Clear_Repeat_and_Double_change_cells_and_play_total_together()
    {
        using var game = new Game(print: true).Board();
        // DOUBLE doubles every stake, so A3 and B5 each go from 10 to 20, for a total of 40.
        game.Do("press 10", "click A3", "click B5", "press DOUBLE");
        Assert.Equal(("20", "20", "40"), (Bet("A3"), Bet("B5"), Text("Play")));
        game.Do("press BET");
        game.Until(() => Text("Balance") == "4,960.00");
        Assert.Equal(("", "0"), (Bet("A3"), Text("Play")));
        // REPEAT puts back the last placed bet and then disables itself.
        game.Do("press REPEAT");
        Assert.Equal(("20", "20", "40"), (Bet("A3"), Bet("B5"), Text("Play")));
        Assert.False(Enabled("REPEAT"));
        game.Do("press CLEAR");
        Assert.Equal(("", "", "0"), (Bet("A3"), Bet("B5"), Text("Play")));
    }

    [Fact]
    public void Close_returns_to_Home_and_reopening_rejoins_the_round()
    {
        using var game = new Game().Board();
        game.Do("press CLOSE");
        game.Until(() => Scene("Home") && !Shows("Loading..."));
        // CLOSE returns to Home without quitting the player.
        Assert.False(game.Player.Quit);
        game.Board();
        Assert.Equal("PT1000", Text("GameID"));
    }

    [Fact]
    public void Heartbeat_keeps_the_socket_running_and_GAME_HISTORY_opens_the_report()
    {
        using var game = new Game().Board();
        // The socket state is read directly from SocketHandler.Inst. Allowing 5 seconds leaves
        // room for a heartbeat pong.
        game.Until(() => SocketHandler.Inst._socketState == SocketState.Running && SocketHandler.Inst.isPongReceived, 5);
        var history = new JSONObject();
        history.AddField("en", "GAME_HISTORY");
        // A GAME_HISTORY event sent from the client opens the report panel, which reaches scale 1.
        SocketHandler.Inst.SendData(history);
        game.Until(() => Scale("History") == 1);
    }
}
