// Stand-in for the game server: the command line host (--tcp N --http N; 0 or none = any free port).
using System;
using System.Threading;

namespace Server
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int tcpPort = 0, httpPort = 0;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--tcp") tcpPort = int.Parse(args[i + 1]);
                if (args[i] == "--http") httpPort = int.Parse(args[i + 1]);
            }
            GameServer server = new GameServer();
            server.Start(tcpPort, httpPort);
            Console.WriteLine("server tcp=" + server.TcpPort + " http=" + server.HttpPort);

            ManualResetEvent done = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
            new Thread(() => { while (Console.In.ReadLine() != null) { } done.Set(); }) { IsBackground = true }.Start();
            done.WaitOne();
            server.Stop();
        }
    }
}
