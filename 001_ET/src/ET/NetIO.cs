using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LitJson;

namespace ET
{
    /// <summary>
    /// A TCP link to one server. A frame is a 4-byte little-endian length and the UTF-8 JSON of a
    /// SocketModel. A background thread reads frames and hands each to the main thread: a reply
    /// completes the oldest Call waiting for its type and command (replies come in request order),
    /// any other frame goes to the receive callback. A dropped link fails the waiting calls and calls
    /// the disconnect callback once.
    /// </summary>
    public class NetIO
    {
        private readonly string host;
        private readonly int port;
        private readonly Action<SocketModel> onReceive;
        private readonly Action onDisconnect;
        private readonly Dictionary<(byte, int), Queue<ETTask<SocketModel>>> calls = new Dictionary<(byte, int), Queue<ETTask<SocketModel>>>();
        private List<ETTask<bool>> connecting;
        private TcpClient client;
        private bool closed;

        public NetIO(string host, int port, Action<SocketModel> onReceive, Action onDisconnect)
        {
            this.host = host;
            this.port = port;
            this.onReceive = onReceive;
            this.onDisconnect = onDisconnect;
        }

        public bool IsConnect()
        {
            return client != null;
        }

        /// <summary>
        /// Connects; a call made while a connect is under way waits for the same outcome.
        /// </summary>
        public ETTask<bool> ConnectSsync()
        {
            ETTask<bool> task = ETTask<bool>.Create();
            if (connecting != null)
            {
                connecting.Add(task);
                return task;
            }
            connecting = new List<ETTask<bool>> { task };
            TcpClient c = new TcpClient();
            c.ConnectAsync(host, port).ContinueWith(t => ThreadSynchronizationContext.Instance.PostNext(() => OnConnect(c, t.Exception == null)));
            return task;
        }

        private void OnConnect(TcpClient c, bool ok)
        {
            ok = ok && !closed;
            if (ok)
            {
                client = c;
                new Thread(() => ReadLoop(c)) { IsBackground = true }.Start();
            }
            else
            {
                c.Dispose();
            }
            List<ETTask<bool>> tasks = connecting;
            connecting = null;
            foreach (ETTask<bool> task in tasks)
            {
                task.SetResult(ok);
            }
        }

        /// <summary>
        /// Sends a request and waits for the next reply with the same type and command.
        /// </summary>
        public ETTask<SocketModel> Call(byte type, int command, object data)
        {
            ETTask<SocketModel> task = ETTask<SocketModel>.Create();
            if (client == null)
            {
                task.SetException(new IOException("未连接服务器"));
                return task;
            }
            if (!calls.TryGetValue((type, command), out Queue<ETTask<SocketModel>> queue))
            {
                queue = new Queue<ETTask<SocketModel>>();
                calls.Add((type, command), queue);
            }
            queue.Enqueue(task);
            try
            {
                WriteFrame(client.GetStream(), new SocketModel(type, command, 0, data));
            }
            catch (Exception)
            {
                Drop(client);
            }
            return task;
        }

        /// <summary>
        /// Ends the link without calling the disconnect callback.
        /// </summary>
        public void Close()
        {
            closed = true;
            Drop(client);
        }

        private void ReadLoop(TcpClient c)
        {
            try
            {
                NetworkStream stream = c.GetStream();
                SocketModel model;
                while ((model = ReadFrame(stream)) != null)
                {
                    SocketModel m = model;
                    ThreadSynchronizationContext.Instance.PostNext(() => Dispatch(m));
                }
            }
            catch (Exception)
            {
            }
            ThreadSynchronizationContext.Instance.PostNext(() => Drop(c));
        }

        private void Dispatch(SocketModel model)
        {
            if (calls.TryGetValue((model.type, model.command), out Queue<ETTask<SocketModel>> queue) && queue.Count > 0)
            {
                queue.Dequeue().SetResult(model);
                return;
            }
            onReceive(model);
        }

        private void Drop(TcpClient c)
        {
            if (c == null || c != client)
            {
                return;
            }
            client = null;
            c.Dispose();
            List<ETTask<SocketModel>> waiting = new List<ETTask<SocketModel>>();
            foreach (Queue<ETTask<SocketModel>> queue in calls.Values)
            {
                waiting.AddRange(queue);
            }
            calls.Clear();
            foreach (ETTask<SocketModel> task in waiting)
            {
                task.SetException(new IOException("服务器断开链接"));
            }
            if (!closed)
            {
                onDisconnect();
            }
        }

        public static void WriteFrame(Stream stream, SocketModel model)
        {
            byte[] body = Encoding.UTF8.GetBytes(JsonMapper.ToJson(model));
            byte[] frame = new byte[body.Length + 4];
            BinaryPrimitives.WriteInt32LittleEndian(frame, body.Length);
            body.CopyTo(frame, 4);
            stream.Write(frame, 0, frame.Length);
        }

        /// <summary>
        /// Returns null at the end of the stream.
        /// </summary>
        public static SocketModel ReadFrame(Stream stream)
        {
            byte[] head = new byte[4];
            if (stream.ReadAtLeast(head, 4, false) < 4)
            {
                return null;
            }
            byte[] body = new byte[BinaryPrimitives.ReadInt32LittleEndian(head)];
            stream.ReadExactly(body);
            return JsonMapper.ToObject<SocketModel>(Encoding.UTF8.GetString(body));
        }
    }
}
