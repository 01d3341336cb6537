/*
 * Runs start-up scenarios against a game session and checks what reaches the UI, the disk and the
 * servers. The hot-update tests serve a version list and bundle files over a local HTTP listener,
 * record each request, and check which files are written under the hotfix folder. The reconnect
 * test stops the game server, starts a new one on the same ports and waits for the client to log
 * in again. Each test gets its own persistent data folder, which Dispose deletes before restoring
 * the shared path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;
using static ET.Tests.Session;

namespace ET.Tests
{
    public class StartupTests : System.IDisposable
    {
        // The hot-update download and the reconnect after a dropped link.
        private const string HotUpdate = "/Global/UI/UILayer/HotUpdate(Clone)";
        /// <summary>
        /// The shared path is saved before the constructor replaces it, so Dispose can put it back
        /// after each test.
        /// </summary>
        private readonly string persistent = Application.persistentDataPath;
        private readonly string hotfix;

        public StartupTests()
        {
            // A Guid in the folder name gives each test an empty hotfix folder, so files left by
            // one test cannot make another skip a download.
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "startup-tests-" + Guid.NewGuid());
            hotfix = Path.Combine(Application.persistentDataPath, "Hotfix");
        }

        public void Dispose()
        {
            // StartWithHotfix turns async mode on, and it must not carry into later tests; the
            // folder is deleted recursively with everything the test downloaded.
            Define.IsAsync = false;
            if (Directory.Exists(Application.persistentDataPath))
            {
                Directory.Delete(Application.persistentDataPath, true);
            }
            Application.persistentDataPath = persistent;
        }

        [Fact]
        public void HotUpdateFetchesTheNewFilesAndItsRestartButtonLetsTheStartGoOn()
        {
            using FileServer files = new FileServer(("uimain.unity3d", "main v2"), ("uiworld.unity3d", "world v2"));
            StartWithHotfix(files);
            // The restart button appears only once the download has finished, so both files can be
            // checked on disk before the click.
            RunUntil(() => GameObject.Find(HotUpdate + "/Button") != null);
            Assert.Null(UI("UIMain"));
            Assert.Equal("main v2", File.ReadAllText(Path.Combine(hotfix, "uimain.unity3d")));
            Assert.Equal("world v2", File.ReadAllText(Path.Combine(hotfix, "uiworld.unity3d")));
            Click(HotUpdate + "/Button");
            RunUntil(() => UI("UIMain") != null);
            Assert.Null(GameObject.Find(HotUpdate));
        }

        [Fact]
        public void MatchingFilesAreNotFetchedAndNothingToFetchSkipsTheScreen()
        {
            using FileServer files = new FileServer(("uimain.unity3d", "main v2"), ("uiworld.unity3d", "world v2"));
            Directory.CreateDirectory(hotfix);
            File.WriteAllText(Path.Combine(hotfix, "uimain.unity3d"), "main v2");
            StartWithHotfix(files);
            RunUntil(() => GameObject.Find(HotUpdate + "/Button") != null);
            // Only uimain.unity3d is on disk, and its text "main v2" hashes to the MD5 listed for
            // it, so after Version.txt only uiworld.unity3d is requested.
            Assert.Equal(new[] { "Version.txt", "uiworld.unity3d" }, files.Fetched);

            // On the second start both local files match the list, so only Version.txt is
            // requested and the start goes straight to the main UI.
            files.Fetched.Clear();
            StartWithHotfix(files);
            RunUntil(() => UI("UIMain") != null);
            Assert.Equal(new[] { "Version.txt" }, files.Fetched);
            Assert.Null(GameObject.Find(HotUpdate));
        }

        [Fact]
        public void ADroppedLinkLogsInAgainAndReconnectsOnceTheServerIsBack()
        {
            string account = Start();
            GameServer.Conn link = Server.Accounts[account].Game;
            // The ports are saved so that the new server listens where the client will try to
            // reconnect.
            int loginPort = Server.LoginPort, gamePort = Server.GamePort;
            Server.Stop();
            RunUntil(() => Engine.Print(null).Contains("\"服务器断开链接\""));
            Server = GameServer.Server.Start(loginPort, gamePort, PastTutorial);
            RunUntil(() => Engine.Print(null).Contains("\"重连成功\""));
            Assert.True(NetWork.Instance.GetGame().IsConnect());
            // A different connection object shows that the client made a new link and did not
            // reuse the stopped one.
            Assert.NotSame(link, Server.Accounts[account].Game);
            // The visitor update sent after the toast gets its answer before the session ends, so that no retry of it
            // reaches the next session.
            DateTime settled = DateTime.Now.AddSeconds(1);
            RunUntil(() => DateTime.Now > settled);
        }

        private static void StartWithHotfix(FileServer files)
        {
            // Start stops short of the main UI, then async mode and the hotfix URL are set before
            // the run loop drives the update.
            Start(toMain: false);
            Define.IsAsync = true;
            Options.Instance.HotfixUrl = files.Url;
        }

        /// <summary>
        /// A loopback file server: Version.txt lists the files with their MD5; Fetched names what was asked for.
        /// </summary>
        private sealed class FileServer : System.IDisposable
        {
            public readonly List<string> Fetched = new List<string>();
            public readonly string Url;
            private readonly HttpListener http = new HttpListener();
            private readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();

            public FileServer(params (string name, string text)[] contents)
            {
                VersionConfig version = new VersionConfig { Version = 2 };
                foreach ((string name, string text) in contents)
                {
                    files[name] = Encoding.UTF8.GetBytes(text);
                    // The lowercase hex MD5 and the byte length are taken from the exact bytes
                    // that will be served, so a local file matches only if its content is
                    // identical.
                    version.FileInfoDict[name] = new FileVersionInfo { File = name, MD5 = Convert.ToHexStringLower(MD5.HashData(files[name])), Size = files[name].Length };
                }
                files["Version.txt"] = Encoding.UTF8.GetBytes(JsonHelper.ToJson(version));
                // Port 0 lets the system choose a free loopback port; the probe is stopped so the
                // HTTP listener can bind that port.
                TcpListener free = new TcpListener(IPAddress.Loopback, 0);
                free.Start();
                Url = $"http://127.0.0.1:{((IPEndPoint)free.LocalEndpoint).Port}/";
                free.Stop();
                http.Prefixes.Add(Url);
                http.Start();
                new Thread(Serve) { IsBackground = true }.Start();
            }

            private void Serve()
            {
                try
                {
                    while (true)
                    {
                        HttpListenerContext c = http.GetContext();
                        // A request for "/uiworld.unity3d" is recorded and looked up as
                        // "uiworld.unity3d".
                        string name = c.Request.Url.AbsolutePath.TrimStart('/');
                        // The list is appended on the server thread, so each add takes the lock.
                        lock (Fetched)
                        {
                            Fetched.Add(name);
                        }
                        if (files.TryGetValue(name, out byte[] data))
                        {
                            c.Response.OutputStream.Write(data);
                        }
                        else
                        {
                            // An unknown name gets a 404 with no body but is still recorded in
                            // Fetched.
                            c.Response.StatusCode = 404;
                        }
                        c.Response.Close();
                    }
                }
                catch (Exception)
                {
                    // stopped
                }
            }

            public void Dispose()
            {
                // Closing the listener makes the blocked GetContext throw, which ends the Serve
                // loop through its catch.
                http.Close();
            }
        }
    }
}
