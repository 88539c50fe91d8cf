// Stand-in for the game's server, as a program: dotnet run --project stubs/server -- REPLIES_FOLDER PORT
using System;
using System.Threading;

namespace GameServerStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string folder = args.Length > 0 ? args[0] : "replies";
            int port = args.Length > 1 ? int.Parse(args[1]) : 0;
            GameServer server = new GameServer(folder, port);
            server.Start();
            Console.WriteLine("server: listening on 127.0.0.1:" + server.Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
