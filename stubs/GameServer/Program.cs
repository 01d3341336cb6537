// Stand-in for the game's server, which is not part of this project:
// `dotnet run --project stubs/GameServer -- --port N` serves the login port N (default 7000) and
// the game port N+1 on loopback until it is killed; `--data FILE` serves that data file instead of
// GameData.json (e.g. a copy whose new player is past the tutorial).
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = 7000;
            string data = null;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--port")
                {
                    port = int.Parse(args[i + 1]);
                }
                else if (args[i] == "--data")
                {
                    data = args[i + 1];
                }
            }
            Server s = Server.Start(port, port + 1, data);
            Console.WriteLine("login port " + s.LoginPort + ", game port " + s.GamePort);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
