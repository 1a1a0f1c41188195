// Stand-in for the game server: TCP on loopback with NetMgr's framing, one thread per connection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace Server
{
    public partial class GameServer
    {
        public Dictionary<string, Player> Players = new Dictionary<string, Player>();
        public string ConfigVersion { get; set; } = "1.0.1";
        public int Decenter { get; set; } = 1;
        public string AppAddress { get; set; } = "http://game.example/luckycat/";
        public string TableDir { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources", "TableData");
        public int TcpPort { get; private set; }
        public int HttpPort { get; private set; }

        // A handler gets the request body (UTF-8 text) and returns the reply, sent on the request's number (null: no reply).
        private delegate object Handler(Session s, string body);
        private readonly Dictionary<int, Handler> handlers = new Dictionary<int, Handler>();
        private readonly List<Session> sessions = new List<Session>();
        private readonly object stateLock = new object();
        private TcpListener tcp;

        // The server's clock: real time plus what Skip added; scheduled work runs when it falls due.
        private readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        private double skipped;
        private readonly List<KeyValuePair<double, Action>> due = new List<KeyValuePair<double, Action>>();
        private Timer ticker;
        private double? running;

        public double Now
        {
            get { return clock.Elapsed.TotalSeconds + skipped; }
        }

        public GameServer(string playerFile = null)
        {
            string json = File.ReadAllText(playerFile ?? Path.Combine(AppContext.BaseDirectory, "player.json"));
            foreach (Player p in JsonConvert.DeserializeObject<List<Player>>(json))
            {
                Players[p.loginid] = p;
            }
            RegisterHandlers();
        }

        public void Start(int tcpPort = 0, int httpPort = 0)
        {
            tcp = new TcpListener(IPAddress.Loopback, tcpPort);
            tcp.Start();
            TcpPort = ((IPEndPoint)tcp.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true }.Start();
            StartHttp(httpPort);
            ticker = new Timer(_ => RunDue(), null, 100, 100);
        }

        // Runs the action (under the state lock) once the clock has gone the seconds further; from scheduled work, the
        // seconds count from when that work fell due.
        public void After(double seconds, Action action)
        {
            lock (due)
            {
                due.Add(new KeyValuePair<double, Action>((running ?? Now) + seconds, action));
            }
        }

        // Moves the clock on, running what falls due on the way.
        public void Skip(double seconds)
        {
            lock (due)
            {
                skipped += seconds;
            }
            RunDue();
        }

        private void RunDue()
        {
            while (true)
            {
                KeyValuePair<double, Action> next;
                lock (due)
                {
                    int first = -1;
                    for (int i = 0; i < due.Count; i++)
                    {
                        if (due[i].Key <= Now && (first < 0 || due[i].Key < due[first].Key))
                        {
                            first = i;
                        }
                    }
                    if (first < 0)
                    {
                        return;
                    }
                    next = due[first];
                    due.RemoveAt(first);
                }
                lock (stateLock)
                {
                    try
                    {
                        running = next.Key;
                        next.Value();
                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine("server: scheduled work failed: " + e.Message);
                    }
                    running = null;
                }
            }
        }

        public void Stop()
        {
            ticker.Dispose();
            tcp.Stop();
            http.Close();
            lock (sessions)
            {
                foreach (Session s in sessions)
                {
                    s.Client.Close();
                }
            }
        }

        private void AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = tcp.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;     // listener stopped
                }
                Session s = new Session(client);
                lock (sessions)
                {
                    sessions.Add(s);
                }
                new Thread(() => Serve(s)) { IsBackground = true }.Start();
            }
        }

        // Frame: 4-byte big-endian length N, then 2-byte big-endian message number, 1 byte type, N-3 bytes UTF-8 body.
        private void Serve(Session s)
        {
            NetworkStream stream = s.Client.GetStream();
            try
            {
                byte[] head = new byte[4];
                while (ReadExact(stream, head))
                {
                    byte[] frame = new byte[(head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3]];
                    if (!ReadExact(stream, frame))
                    {
                        break;
                    }
                    Dispatch(s, (frame[0] << 8) | frame[1], Encoding.UTF8.GetString(frame, 3, frame.Length - 3));
                }
            }
            catch (Exception)
            {
                // connection closed
            }
            lock (sessions)
            {
                sessions.Remove(s);
            }
            s.Closed = true;
            s.Client.Close();
            lock (stateLock)
            {
                if (s.Player != null)
                {
                    s.Player.logouttime = Now;
                }
            }
        }

        private static bool ReadExact(Stream stream, byte[] buf)
        {
            int got = 0;
            while (got < buf.Length)
            {
                int n = stream.Read(buf, got, buf.Length - got);
                if (n == 0)
                {
                    return false;
                }
                got += n;
            }
            return true;
        }

        private void Dispatch(Session s, int no, string body)
        {
            Handler h;
            if (!handlers.TryGetValue(no, out h))
            {
                Console.Error.WriteLine("server: no handler for message " + no);
                return;
            }
            object reply;
            try
            {
                lock (stateLock)
                {
                    reply = h(s, body);
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("server: message " + no + " failed: " + e.Message);
                return;
            }
            if (reply != null)
            {
                s.Send(no, reply);
            }
        }
    }

    // One client connection and the user logged in on it.
    public class Session
    {
        public readonly TcpClient Client;
        public Player Player;
        public bool Closed;
        public double OfflineAward;     // the login's offline award, until an ad doubles it

        public Session(TcpClient client)
        {
            Client = client;
        }

        public void Send(int no, object body)
        {
            byte[] json = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body));
            int n = json.Length + 3;
            byte[] frame = new byte[4 + n];
            frame[0] = (byte)(n >> 24);
            frame[1] = (byte)(n >> 16);
            frame[2] = (byte)(n >> 8);
            frame[3] = (byte)n;
            frame[4] = (byte)(no >> 8);
            frame[5] = (byte)no;
            frame[6] = 0;
            Buffer.BlockCopy(json, 0, frame, 7, json.Length);
            lock (this)
            {
                if (!Closed)
                {
                    Client.GetStream().Write(frame, 0, frame.Length);
                }
            }
        }
    }
}
