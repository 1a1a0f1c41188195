// Frame (both directions): 4-byte big-endian length N of what follows, 2-byte big-endian message number,
// 1 byte type, then N-3 bytes UTF-8 body. Type 0: body is the JSON of the message object
// (JsonConvert.SerializeObject); type 1: body is a string sent as it is (the SDK login token).
using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Events;

namespace Platform.Net
{
    /// <summary>
    /// One TCP connection to the game server. A background thread connects, then reads frames and
    /// queues them on GameMgr.ReciveMsgPool; writes happen on the main thread (GameMgr.SendMsgHandler).
    /// </summary>
    public class SocketClient
    {
        /// <summary>
        /// Run once on the main thread after connecting (NetMgr calls DispatchConnected each tick).
        /// </summary>
        public UnityAction OnConnectSuccessful;

        private readonly TcpClient client = new TcpClient();
        private NetworkStream stream;
        private volatile bool connected;
        private volatile bool connectPending;

        public bool IsConnected { get { return connected; } }

        public SocketClient(string host, int port, UnityAction onConnectSuccessful)
        {
            OnConnectSuccessful = onConnectSuccessful;
            Thread thread = new Thread(() => Run(host, port));
            thread.IsBackground = true;
            thread.Start();
        }

        private void Run(string host, int port)
        {
            try
            {
                client.Connect(host, port);
            }
            catch (Exception e)
            {
                Debug.LogError("connect " + host + ":" + port + " failed: " + e.Message);
                return;
            }
            try
            {
                stream = client.GetStream();
                connected = true;
                connectPending = true;
                byte[] head = new byte[4];
                while (true)
                {
                    stream.ReadExactly(head, 0, 4);
                    int len = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
                    byte[] frame = new byte[len];
                    stream.ReadExactly(frame, 0, len);
                    byte[] body = new byte[len - 3];
                    Array.Copy(frame, 3, body, 0, body.Length);
                    GameMgr.Instance.ReciveMsgPool.Enqueue(new ReciveMsgVO { channel = (frame[0] << 8) | frame[1], bytes = body });
                }
            }
            catch (Exception)
            {
                // closed by either side
            }
            connected = false;
        }

        /// <summary>
        /// Main thread: invokes OnConnectSuccessful once after the connect thread has succeeded.
        /// </summary>
        public void DispatchConnected()
        {
            if (!connectPending) return;
            connectPending = false;
            if (OnConnectSuccessful != null) OnConnectSuccessful();
        }

        /// <summary>
        /// Writes one frame. offCheckTimeOut (no reply expected) needs nothing here: no reply timeout is kept.
        /// </summary>
        public void SendBuff<T>(int no, T body, int type, bool offCheckTimeOut)
        {
            string text = type == 1 ? body.ToString() : JsonConvert.SerializeObject(body);
            byte[] data = Encoding.UTF8.GetBytes(text);
            int len = data.Length + 3;
            byte[] frame = new byte[4 + len];
            frame[0] = (byte)(len >> 24);
            frame[1] = (byte)(len >> 16);
            frame[2] = (byte)(len >> 8);
            frame[3] = (byte)len;
            frame[4] = (byte)(no >> 8);
            frame[5] = (byte)no;
            frame[6] = (byte)type;
            Buffer.BlockCopy(data, 0, frame, 7, data.Length);
            try
            {
                stream.Write(frame, 0, frame.Length);
            }
            catch (Exception)
            {
                Close();
            }
        }

        /// <summary>
        /// Closes the socket; the receive thread then ends.
        /// </summary>
        public void Close()
        {
            connected = false;
            client.Close();
        }
    }
}
