/*
 * Tests of login and the Home screen: login results, account messages, password change and
 * withdraw requests. Each test starts its own Game and waits for the screen through Until. One
 * test logs in a second client over a raw Socket.IO connection.
 */
using System;
using SocketIOClient;
using Xunit;
using static Game;

public class HomeTests
{
    /// <summary>
    /// A message counts as shown only when both its title line and its text line are in the screen
    /// dump.
    /// </summary>
    static bool Message(string title, string text) => Shows($"App/Message/Title = \"{title}\"") && Shows($"App/Message/Text = \"{text}\"");

    [Fact]
    public void Login_reaches_Home_with_name_and_balance()
    {
        using var game = new Game();
        game.Until(() => Scene("Home") && Text("UserName") == "Demo Player");
        Assert.Equal("5,000.00", Text("Balance"));
        Assert.False(Shows("Loading..."));
    }

    [Fact]
    public void Wrong_password_shows_the_LOGIN_message_and_stays_on_Login()
    {
        using var game = new Game(password: "wrong");
        game.Until(() => Message("LOGIN", "Invalid user name or password"));
        Assert.True(Scene("Login"));
    }

    [Fact]
    public void Blocked_user_gets_USER_BLOCK()
    {
        using var game = new Game("blocked", "blocked123");
        game.Until(() => Message("USER BLOCK", "Your account is blocked"));
        Assert.True(Scene("Login"));
    }

    [Fact]
    public async System.Threading.Tasks.Task Same_user_logging_in_elsewhere_sends_this_one_to_Login()
    {
        using var game = new Game();
        game.Until(() => Scene("Home"));
        // The second client is a plain SocketIO connection, and it sends the same login event the
        // player uses ("req" with en AppLunchDetails).
        using var other = new SocketIO(new Uri(game.Url));
        await other.ConnectAsync();
        await other.EmitAsync("req", new object[] { new { en = "AppLunchDetails", data = new { user_name = "demo", password = "demo123" } } });
        // The earlier session is sent back to Login with the MULTIPLE LOGIN message.
        game.Until(() => Scene("Login") && Message("MULTIPLE LOGIN", "Other user login same account...!"));
    }

    [Fact]
    public void Change_password_shows_the_servers_message_and_closes_the_panel()
    {
        using var game = new Game();
        game.Until(() => Scene("Home"));
        game.Do("press Password", "type OldPassword nope", "type NewPassword fresh1", "press Submit");
        // A wrong old password still closes the panel, which goes to scale 0.
        game.Until(() => Message("PASSWORD RESET", "Old password is wrong") && Scale("ChangePassword") == 0);
        game.Do("press OK", "press Password", "type OldPassword demo123", "type NewPassword fresh1", "press Submit");
        game.Until(() => Message("PASSWORD RESET", "Password changed successfully") && Scale("ChangePassword") == 0);
        // Logging in again with the new password must reach Home.
        game.Do("login demo fresh1");
        game.Until(() => Scene("Home") && !Shows("Loading..."));
    }

    [Fact]
    public void Withdraw_request_and_cancel_update_list_and_balance()
    {
        using var game = new Game();
        game.Until(() => Scene("Home"));
        game.Do("press OpenWithdraw");
        // The withdrawable amount equals the full 5000 balance, and the list already holds a
        // Deposit row.
        game.Until(() => Text("Withdrawable") == "5000" && Shows("Transaction(Clone)/Type = \"Deposit\""));
        game.Do("type Amount 0", "press Request");
        // An amount of 0 is refused before any request is made.
        game.Until(() => Message("REQUEST ERROR", "Please enter a valid amount"));
        game.Do("type Amount 100", "press Request");
        // The requested 100 is taken from the balance right away: 5000 − 100 = 4900.
        game.Until(() => Message("WITHDRAW REQUEST", "Your request successfully Send...") && Text("Balance") == "4,900.00");
        game.Do("press CloseWithdraw", "press OpenWithdraw");
        game.Until(() => Text("Pending") == "100" && Shows("Transaction(Clone)/Status = \"pending\""));
        game.Do("press Cancel");
        // Cancelling marks the row as cancelled and gives the 100 back.
        game.Until(() => Message("REQUEST CANCEL", "Your request canceled successfully...") && Shows("Status = \"cancelled\"") && Text("Balance") == "5,000.00");
        game.Do("press Cancel");
        // A second Cancel must not bring back a pending row.
        Assert.False(Shows("Status = \"pending\""));
    }
}
