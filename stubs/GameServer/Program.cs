// Stand-in for the game's servers, as a console program:
// dotnet run --project stubs/GameServer -- PORT [ASSETS_DIR] [DATA_DIR]
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: GameServer PORT [ASSETS_DIR] [DATA_DIR]");
                return 2;
            }
            var server = new Server(args.Length > 2 ? args[2] : null, args.Length > 1 ? args[1] : null);
            server.ClientVersion = Environment.GetEnvironmentVariable("CHEFBEAR_VERSION") ?? server.ClientVersion;
            server.Start(port);
            Console.WriteLine("GameServer on " + server.Address + "/ data " + server.DataFolder + " assets " + server.AssetsFolder);
            Console.WriteLine("CHEFBEAR_SERVER=" + server.Address + " CHEFBEAR_ASSETS=" + server.AssetsAddress
                + " CHEFBEAR_LOGHUB=" + server.LogHubAddress + " CHEFBEAR_SQLAPI=" + server.Address);
            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            stop.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
