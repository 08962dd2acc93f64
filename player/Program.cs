using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Threading;

/// <summary>
/// dotnet run --project player -- --server URL --user NAME --password PASS [--print]
/// Reads one command a line from stdin while the frames run at about 30 a second.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        var options = new Player.Options();
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--server": options.Server = args[++i]; break;
                case "--user": options.User = args[++i]; break;
                case "--password": options.Password = args[++i]; break;
                case "--print": options.Print = true; break;
                default: Console.Error.WriteLine("usage: --server URL --user NAME --password PASS [--print]"); return 2;
            }
        }
        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        var player = new Player(options);
        while (!player.Quit)
        {
            if (lines.TryTake(out var command, 0))
            {
                string output = player.Command(command);
                if (output.Length > 0) Console.WriteLine(output);
                Console.Out.Flush();
            }
            else if (lines.IsCompleted) player.Wait(0.5f);
            else player.Wait(1f / 30);
        }
        player.Stop();
        return 0;
    }
}
