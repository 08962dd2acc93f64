using Xunit;
using static Game;

public class HomeTests
{
    [Fact]
    public void Login_reaches_Home_with_name_and_balance()
    {
        using var game = new Game();
        game.Until(() => Scene("Home") && Text("UserName") == "Demo Player");
        Assert.Equal("5,000.00", Text("Balance"));
        Assert.False(Shows("Loading..."));
    }
}
