/*
 * Client start-up and hot-update support. Init is the scene behaviour that sets up logging, the
 * synchronization context and options in Awake, then forwards each Unity lifecycle call to the
 * shared CodeLoader. BundleHelper.DownloadBundle runs a BundleDownloader when Define.IsAsync is
 * set and, if it reports anything to fetch, shows a HotUpdate panel under the global UI layer and
 * waits for it. VersionConfig lists per-file MD5s and sizes for GetBundleMD5, and
 * WebDownRequestAsync wraps one UnityWebRequest download with progress readouts.
 */
using System;
using System.Threading;
using UnityEngine;

namespace ET {
    public static class BundleHelper {
        /// <summary>
        /// Any exception from the downloader or the UI setup is logged and swallowed, so the caller
        /// always resumes; with Define.IsAsync off nothing is downloaded.
        /// </summary>
        public static async ETTask DownloadBundle() {
            if (Define.IsAsync) {
                try {
                    BundleDownloader bundleDownloader = new BundleDownloader();
                    long result = await bundleDownloader.StartAsync();
                    // A positive result means there is something to download; zero or a negative
                    // value skips the UI entirely.
                    if (result > 0L) {
                        Debug.Log("有需要下载的文件:" + result);
                        GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load("UI/HotUpdate")) as GameObject;
                        gameObject.transform.SetParent(GameObject.Find("/Global/UI/UILayer").transform, false);
                        HotUpdate hotUpdate = gameObject.GetComponent<HotUpdate>();
                        if (hotUpdate == null) {
                            hotUpdate = gameObject.AddComponent<HotUpdate>();
                        }
                        // The panel gets the same downloader that produced the result, and its
                        // task is awaited so start-up waits until the panel finishes.
                        hotUpdate.SetData(bundleDownloader);
                        await hotUpdate.GetTask();
                    } else {
                        Debug.Log("不需要下载文件");
                    }
                } catch (Exception e) {
                    Log.Error(e);
                }
            }
            await ETTask.CompletedTask;
        }
        /// <summary>
        /// A copy already in the hotfix resource folder wins over the MD5 recorded in the streaming
        /// config; with neither, the empty string is returned. For example, a bundle present only
        /// in FileInfoDict yields its recorded MD5 without reading any file.
        /// </summary>
        public static string GetBundleMD5(VersionConfig streamingVersionConfig, string bundleName) {
            string path = System.IO.Path.Combine(PathHelper.AppHotfixResPath, bundleName);
            if (System.IO.File.Exists(path)) {
                return MD5Helper.FileMD5(path);
            }
            if (streamingVersionConfig.FileInfoDict.ContainsKey(bundleName)) {
                return streamingVersionConfig.FileInfoDict[bundleName].MD5;
            }
            return "";
        }
    }
    public class FileVersionInfo {
        public string File;
        public string MD5;
        public long Size;
    }
    public class VersionConfig : System.ComponentModel.ISupportInitialize {
        public int Version;
        public long TotalSize;
        public void BeginInit() {
        }
        /// <summary>
        /// Adds each Size onto TotalSize without resetting it, so files of 100 and 250 on a fresh
        /// instance give 350, and a second call counts them again.
        /// </summary>
        public void EndInit() {
            foreach (FileVersionInfo fileVersionInfo in this.FileInfoDict.Values) {
                this.TotalSize += fileVersionInfo.Size;
            }
        }
        [MongoDB.Bson.Serialization.Attributes.BsonIgnore]
        public System.Collections.Generic.Dictionary<string, FileVersionInfo> FileInfoDict = new System.Collections.Generic.Dictionary<string, FileVersionInfo>();
    }
    public class WebDownRequestAsync : System.IDisposable {
        public float Progress {
            get {
                if (this.Request == null) {
                    return 0f;
                }
                return this.Request.downloadProgress;
            }
        }
        public ulong ByteDownloaded {
            get {
                if (this.Request == null) {
                    return 0UL;
                }
                return this.Request.downloadedBytes;
            }
        }
        /// <summary>
        /// Spaces are escaped as %20 before the request starts. A Loom worker then polls every 200
        /// ms, reading isDone through a queued main-thread callback instead of touching the request
        /// off the main thread; when done, the task is completed on the main thread so the awaiting
        /// code resumes there.
        /// </summary>
        public async ETTask DownloadAsync(string url) {
            this.tcs = ETTask.Create(true);
            url = url.Replace(" ", "%20");
            this.Request = UnityEngine.Networking.UnityWebRequest.Get(url);
            this.Request.SendWebRequest();
            Loom.RunAsync(delegate() {
                bool isDone = false;
                while (true) {
                    Loom.QueueOnMainThread(delegate() {
                        isDone = this.Request.isDone;
                    });
                    if (isDone) {
                        break;
                    }
                    System.Threading.Thread.Sleep(200);
                }
                Loom.QueueOnMainThread(delegate() {
                    this.tcs.SetResult();
                });
            });
            await this.tcs;
        }
        public void Dispose() {
            if (this.Request != null) {
                this.Request.Dispose();
            }
        }
        public UnityEngine.Networking.UnityWebRequest Request;
        public bool isCancel;
        public ETTask tcs;
    }
    public class Init : UnityEngine.MonoBehaviour {
        /// <summary>
        /// The context, logger and Options must exist before Start calls CodeLoader.Main;
        /// DontDestroyOnLoad keeps this forwarding alive across scene loads.
        /// </summary>
        private void Awake() {
            Init.Instance = this;
            AppDomain.CurrentDomain.UnhandledException += delegate(object sender, UnhandledExceptionEventArgs e) {
                Log.Error(e.ExceptionObject.ToString());
            };
            SynchronizationContext.SetSynchronizationContext(ThreadSynchronizationContext.Instance);
            UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
            Log.ILog = new UnityLogger();
            Options.Instance = new Options();
            this.codeLoader = CodeLoader.Instance;
        }
        private void Start() {
            this.codeLoader.Main();
        }
        private void Update() {
            this.codeLoader.OnUpdate();
        }
        private void LateUpdate() {
            this.codeLoader.OnLateUpdate();
        }
        private void OnApplicationQuit() {
            this.codeLoader.OnApplicationQuit();
        }
        private void OnApplicationPause(bool pause) {
            this.codeLoader.OnApplicationPause(pause);
        }
        public static Init Instance;
        public CodeMode CodeMode = CodeMode.Mono;
        private CodeLoader codeLoader;
    }
    public class UILayerScript : MonoBehaviour {
        public UILayer UILayer;
    }
}
