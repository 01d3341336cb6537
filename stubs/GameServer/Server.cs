// Stand-in for the game's server (its login server and game server), which is not part of this
// project. It listens on loopback, answers each request of the client with plain game rules taken
// from its data file (GameData.json) and keeps its players in memory while it runs.
// Each group of commands has its own file (Login.cs, Enter.cs, Island.cs, Buildings.cs, Board.cs,
// Progression.cs, Screens.cs) that registers its handlers in its Register... method.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ClientProtocol;
using ET;
using Protocol;

namespace GameServer
{
    /// <summary>
    /// Handles one request: returns the reply payload (sent with code 200), or throws Refuse
    /// (code 400 with its message). Game handlers read the player from c.Player.
    /// </summary>
    public delegate object Handle(Conn c, SocketModel m);

    /// <summary>
    /// Thrown by a handler to refuse the request: the client gets code 400 and the message.
    /// </summary>
    public class Refuse : Exception
    {
        public Refuse(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// One account and its player state. Other files may add fields (partial).
    /// </summary>
    public partial class Player
    {
        public long Id;
        public string Account;
        public string Password;
        public UserInfo User;
        public SignInInfo SignIn;
        public AllTaskRecord TaskRecord;
        public GuideTaskState GuideTask;
        /// <summary>
        /// The player's game connection, for pushes that no request causes.
        /// </summary>
        public Conn Game;
    }

    /// <summary>
    /// One client connection.
    /// </summary>
    public class Conn
    {
        public Player Player;
        public readonly Stream Stream;
        /// <summary>
        /// The command of the request being answered (-1: none). A timed push of that command must
        /// wait: the client would take it for the reply it waits for.
        /// </summary>
        public volatile int Serving = -1;
        readonly TcpClient client;
        readonly List<SocketModel> pushes = new List<SocketModel>();

        public Conn(TcpClient client)
        {
            this.client = client;
            Stream = client.GetStream();
        }

        /// <summary>
        /// Queues a push, sent after the reply of the request being handled.
        /// </summary>
        public void Push(LoginCmd cmd, object payload)
        {
            lock (pushes)
            {
                pushes.Add(new SocketModel(Convert.ToByte(MsgType.Login), (int)cmd, 200, payload));
            }
        }

        public void Push(GameCmd cmd, object payload)
        {
            lock (pushes)
            {
                pushes.Add(new SocketModel(Convert.ToByte(MsgType.GameServer), (int)cmd, 200, payload));
            }
        }

        /// <summary>
        /// Sends a frame now (a reply, or a push that no request causes).
        /// </summary>
        public void Send(SocketModel m)
        {
            try
            {
                lock (Stream)
                {
                    NetIO.WriteFrame(Stream, m);
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        public void SendPushes()
        {
            List<SocketModel> list;
            lock (pushes)
            {
                list = new List<SocketModel>(pushes);
                pushes.Clear();
            }
            foreach (SocketModel m in list)
            {
                Send(m);
            }
        }

        public void Close()
        {
            client.Close();
        }
    }

    public partial class Server
    {
        public Data Data;
        public int LoginPort;
        public int GamePort;
        // The players outlive Stop: a server started again in the same process knows them, as the game's
        // server keeps them in its database. A new process starts with none.
        static readonly Dictionary<string, Player> accounts = new Dictionary<string, Player>();
        static readonly Dictionary<long, Player> players = new Dictionary<long, Player>();
        static readonly object gate = new object();
        static long lastId = 10000;
        public readonly Dictionary<string, Player> Accounts = accounts;
        public readonly Dictionary<long, Player> Players = players;
        /// <summary>
        /// Held while a request is handled; anything else that touches the players holds it too.
        /// </summary>
        public readonly object Gate = gate;
        readonly Dictionary<int, Handle> login = new Dictionary<int, Handle>();
        readonly Dictionary<int, Handle> game = new Dictionary<int, Handle>();
        readonly List<TcpListener> listeners = new List<TcpListener>();
        readonly List<Conn> conns = new List<Conn>();

        Server(string dataPath)
        {
            Data = new Data(dataPath ?? Path.Combine(AppContext.BaseDirectory, "GameData.json"));
            RegisterLogin();
            RegisterEnter();
            RegisterIsland();
            RegisterBuildings();
            RegisterBoard();
            RegisterProgression();
            RegisterScreens();
        }

        partial void RegisterIsland();
        partial void RegisterBuildings();
        partial void RegisterBoard();
        partial void RegisterProgression();
        partial void RegisterScreens();

        /// <summary>
        /// Starts listening on loopback; a port of 0 takes a free one (see LoginPort, GamePort).
        /// </summary>
        public static Server Start(int loginPort, int gamePort, string dataPath = null)
        {
            Server s = new Server(dataPath);
            s.LoginPort = s.Listen(loginPort);
            s.GamePort = s.Listen(gamePort);
            return s;
        }

        public void Stop()
        {
            foreach (TcpListener l in listeners)
            {
                l.Stop();
            }
            lock (conns)
            {
                foreach (Conn c in conns)
                {
                    c.Close();
                }
            }
        }

        public void On(LoginCmd cmd, Handle h)
        {
            login[(int)cmd] = h;
        }

        public void On(GameCmd cmd, Handle h)
        {
            game[(int)cmd] = h;
        }

        int Listen(int port)
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, port);
            l.Start();
            listeners.Add(l);
            new Thread(() => Accept(l)) { IsBackground = true }.Start();
            return ((IPEndPoint)l.LocalEndpoint).Port;
        }

        void Accept(TcpListener l)
        {
            try
            {
                while (true)
                {
                    Conn c = new Conn(l.AcceptTcpClient());
                    lock (conns)
                    {
                        conns.Add(c);
                    }
                    new Thread(() => Serve(c)) { IsBackground = true }.Start();
                }
            }
            catch (Exception)
            {
                // stopped
            }
        }

        void Serve(Conn c)
        {
            try
            {
                SocketModel m;
                while ((m = NetIO.ReadFrame(c.Stream)) != null)
                {
                    c.Serving = m.command;
                    c.Send(Dispatch(c, m));
                    c.Serving = -1;
                    c.SendPushes();
                }
            }
            catch (Exception)
            {
                // the client went away
            }
            c.Close();
            lock (conns)
            {
                conns.Remove(c);
            }
        }

        /// <summary>
        /// Exactly one reply per request, with its type and command.
        /// </summary>
        SocketModel Dispatch(Conn c, SocketModel m)
        {
            bool isLogin = m.type == Convert.ToByte(MsgType.Login);
            string name = isLogin ? ((LoginCmd)m.command).ToString() : ((GameCmd)m.command).ToString();
            Handle h;
            if (!(isLogin ? login : game).TryGetValue(m.command, out h))
            {
                return new SocketModel(m.type, m.command, 400, "未实现: " + name);
            }
            try
            {
                lock (Gate)
                {
                    if (!isLogin && c.Player == null && m.command != (int)GameCmd.Cmd_EnterGame && m.command != (int)GameCmd.Cmd_Reconnect)
                    {
                        throw new Refuse("请先进入游戏");
                    }
                    return new SocketModel(m.type, m.command, 200, h(c, m));
                }
            }
            catch (Refuse e)
            {
                return new SocketModel(m.type, m.command, 400, e.Message);
            }
            catch (Exception e)
            {
                Console.WriteLine(name + ": " + e);
                return new SocketModel(m.type, m.command, 400, name + ": " + e.Message);
            }
        }
    }
}
