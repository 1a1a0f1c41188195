using System;
using System.Text;
using Newtonsoft.Json;
using UnityEngine.Events;

namespace Platform.Net
{
    /// <summary>
    /// TCP front end: opens the SocketClient, queues sends on GameMgr.SendMsgPool (sent in GameMgr.Update),
    /// decodes received bodies, and sends a heartbeat every HEARTBEAT_SECONDS while connected.
    /// </summary>
    public class NetMgr
    {
        private const float TICK_SECONDS = 0.1f;
        private const double HEARTBEAT_SECONDS = 5;

        private static NetMgr instance;
        public static NetMgr Instance
        {
            get
            {
                if (instance == null) instance = new NetMgr();
                return instance;
            }
        }

        /// <summary>
        /// Connection attempts since the last successful login (LoginProxy resets it to 0).
        /// </summary>
        public int connectTimes;

        /// <summary>
        /// The current connection, null when none.
        /// </summary>
        public SocketClient ConnentSocket { get; private set; }

        private int tickTimerId;
        private DateTime nextHeartBeat;

        public void CreateConnect(string host, int port, UnityAction onConnected)
        {
            StopTcpConnection();
            connectTimes++;
            ConnentSocket = new SocketClient(host, port, onConnected);
            nextHeartBeat = DateTime.UtcNow.AddSeconds(HEARTBEAT_SECONDS);
            // Timer callbacks run in GameMgr.Update, i.e. on the main thread.
            tickTimerId = global::Utils.Timer.Instance.AddTimer(TICK_SECONDS, 0, TICK_SECONDS, Tick);
        }

        private void Tick()
        {
            if (ConnentSocket == null) return;
            ConnentSocket.DispatchConnected();
            if (ConnentSocket != null && ConnentSocket.IsConnected && DateTime.UtcNow >= nextHeartBeat)
            {
                nextHeartBeat = DateTime.UtcNow.AddSeconds(HEARTBEAT_SECONDS);
                HeartBeatC2S beat = new HeartBeatC2S { heartbeat = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString() };
                SendBuff(MsgNoC2S.C2S_HEARTBEAT.GetHashCode(), beat);
            }
        }

        public void SendBuff<T>(int no, T body, int type = 0, bool offCheckTimeOut = false)
        {
            GameMgr.Instance.SendMsgPool.Enqueue(new SendMsgVO { channel = no, tbuff = body, type = type, offCheckTimeOut = offCheckTimeOut });
        }

        public T DeSerializes<T>(byte[] bytes)
        {
            return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(bytes));
        }

        public void StopTcpConnection()
        {
            if (tickTimerId != 0)
            {
                global::Utils.Timer.Instance.CancelTimer(tickTimerId);
                tickTimerId = 0;
            }
            if (ConnentSocket != null)
            {
                ConnentSocket.Close();
                ConnentSocket = null;
            }
        }

        public void OnDisable()
        {
            StopTcpConnection();
        }
    }
}
