using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ET.Tests
{
    /// <summary>
    /// The real start as the example host runs it (the scene, Init, the frame loop), against the
    /// stand-in server started in this process. Each Start begins a new session with a new account.
    /// </summary>
    public static class Session
    {
        public const string Layer = "/Global/UI/UILayer/";
        public const string Bar = Layer + "UIStatusBar/StatusBar/BgImg/";

        public static GameServer.Server Server;
        /// <summary>
        /// The README's data file, and the tests' copy of it in which a new player is past the tutorial.
        /// </summary>
        public static readonly string GameData = Path.Combine(AppContext.BaseDirectory, "GameData.json");
        public static readonly string PastTutorial = Path.Combine(AppContext.BaseDirectory, "PastTutorial.json");
        private static int accounts;

        /// <summary>
        /// The player's state on the server can be shaped before the game enters (player).
        /// </summary>
        public static string Start(Action<ClientProtocol.UserInfo> player = null, string account = null, string password = "123456", bool toMain = true)
        {
            if (Server == null)
            {
                File.WriteAllText(PastTutorial, File.ReadAllText(GameData).Replace("\"guideStep\":1000", "\"guideStep\":1011"));
                Server = GameServer.Server.Start(0, 0, PastTutorial);
            }
            Reset();
            Application.dataPath = AssetsFolder();
            account ??= "test" + Interlocked.Increment(ref accounts);
            if (player != null)
            {
                lock (Server.Gate)
                {
                    GameServer.Player p = Server.Register(account, password);
                    Server.NewPlayer(p);
                    player(p.User);
                }
            }
            Host.BuildScene().AddComponent<Init>();
            Options.Instance.LoginAddress = "127.0.0.1:" + Server.LoginPort;
            Options.Instance.Account = account;
            Options.Instance.Password = password;
            if (toMain)
            {
                RunUntil(() => UI("UIMain") != null);
            }
            return account;
        }

        /// <summary>
        /// The source tree's Assets folder, wherever the tests were built.
        /// </summary>
        private static string AssetsFolder([CallerFilePath] string file = null)
        {
            return Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(file)), "Assets");
        }

        /// <summary>
        /// Ends the previous session: its links, its singletons, its entities and scene objects.
        /// </summary>
        private static void Reset()
        {
            // Leftovers of the previous session (a request's retry) run on the frame queue, where errors are logged.
            SynchronizationContext.SetSynchronizationContext(ThreadSynchronizationContext.Instance);
            Game.Scene.Dispose();
            foreach (Type type in typeof(Entry).Assembly.GetTypes())
            {
                if (typeof(Entity).IsAssignableFrom(type))
                {
                    type.GetField("Instance", BindingFlags.Static | BindingFlags.Public)?.SetValue(null, null);
                }
                Type baseType = type.BaseType;
                if (baseType == null || !baseType.IsGenericType || baseType.GetGenericTypeDefinition() != typeof(SingleInstance<>))
                {
                    continue;
                }
                FieldInfo field = baseType.GetField("instance", BindingFlags.Static | BindingFlags.NonPublic);
                if (field.GetValue(null) is NetWork net)
                {
                    net.GetLogin()?.Close();
                    net.GameClose();
                }
                field.SetValue(null, null);
            }
            DG.Tweening.DOTween.KillAll();
            Engine.Reset();
            CodeLoader.Instance.Update = null;
            Defines.isLoding = false;
            MelravanGameHelper.lastShowAdTime = 0;
        }

        /// <summary>
        /// The player's state on the stand-in server.
        /// </summary>
        public static ClientProtocol.UserInfo User(string account)
        {
            return Server.Accounts[account].User;
        }

        public static UI UI(string name)
        {
            return UIComponent.Instance == null ? null : UIComponentSystem.Get(UIComponent.Instance, name);
        }

        /// <summary>
        /// Runs frames until the condition holds; the network answers in real time meanwhile.
        /// </summary>
        public static void RunUntil(Func<bool> condition, float realSeconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(realSeconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                {
                    throw new TimeoutException("the condition did not come true:\n" + Engine.Print(null));
                }
                Engine.Step();
                Thread.Sleep(1);
            }
        }

        /// <summary>
        /// Runs frames for this much game time.
        /// </summary>
        public static void Run(float gameSeconds)
        {
            float end = Time.time + gameSeconds;
            while (Time.time < end)
            {
                Engine.Step();
                Thread.Sleep(0);
            }
        }

        public static GameObject Find(string path)
        {
            GameObject go = GameObject.Find(path);
            Assert.True(go != null, "no object at " + path);
            return go;
        }

        public static void Click(string path)
        {
            Assert.True(Engine.Click(Find(path)), "nothing to click at " + path);
            Run(0.1f);
        }

        public static void Drag(string from, string to)
        {
            Assert.True(Engine.Drag(Find(from), Find(to)), "nothing to drag at " + from);
            Run(0.1f);
        }

        /// <summary>
        /// A cell of the merge board, and the item on it.
        /// </summary>
        public static string Cell(int lattice)
        {
            return Layer + "UISynthesis/view/mainPanel/lattices/Viewport/Content/SynthesisLattice[" + lattice + "]";
        }

        public static string Item(int lattice)
        {
            return Cell(lattice) + "/UISynthesisItem";
        }

        public static string Text(string path)
        {
            return Find(path).GetComponent<UnityEngine.UI.Text>().text;
        }
    }
}
