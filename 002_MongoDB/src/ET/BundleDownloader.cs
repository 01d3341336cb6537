using System;
using System.Collections.Generic;
using System.IO;

namespace ET
{
	/// <summary>
	/// The hot update: compares the file server's Version.txt with the one shipped in the streaming assets (a copy
	/// already in the hotfix folder is hashed instead, see BundleHelper.GetBundleMD5) and fetches the files that differ.
	/// </summary>
	public class BundleDownloader
	{
		private readonly List<FileVersionInfo> files = new List<FileVersionInfo>();
		private long totalSize;

		/// <summary>
		/// 0..100 over the listed files; 100 once they are all written.
		/// </summary>
		public int Progress;

		public WebDownRequestAsync downRequest;

		/// <summary>
		/// Lists the files to fetch and answers their size in bytes.
		/// </summary>
		public async ETTask<long> StartAsync()
		{
			VersionConfig remote = JsonHelper.FromJson<VersionConfig>(await Fetch("Version.txt", null));
			string localPath = Path.Combine(UnityEngine.Application.streamingAssetsPath, "Version.txt");
			VersionConfig local = File.Exists(localPath) ? JsonHelper.FromJson<VersionConfig>(File.ReadAllText(localPath)) : new VersionConfig();
			foreach (FileVersionInfo info in remote.FileInfoDict.Values)
			{
				if (info.MD5 != BundleHelper.GetBundleMD5(local, info.File))
				{
					this.files.Add(info);
					this.totalSize += info.Size;
				}
			}
			return this.totalSize;
		}

		public async ETTask DownloadAsync()
		{
			long done = 0;
			foreach (FileVersionInfo info in this.files)
			{
				string path = Path.Combine(PathHelper.AppHotfixResPath, info.File);
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				await Fetch(info.File, path);
				done += info.Size;
				this.Progress = (int)Math.Min(99, done * 100 / this.totalSize);
			}
			this.downRequest = null;
			this.Progress = 100;
		}

		/// <summary>
		/// Fetches a file of the file server, writes it to path if one is given and answers its text.
		/// </summary>
		private async ETTask<string> Fetch(string file, string path)
		{
			using (this.downRequest = new WebDownRequestAsync())
			{
				string url = Options.Instance.HotfixUrl + file;
				await this.downRequest.DownloadAsync(url);
				if (this.downRequest.Request.error != null)
				{
					throw new Exception($"{url}: {this.downRequest.Request.error}");
				}
				if (path != null)
				{
					File.WriteAllBytes(path, this.downRequest.Request.downloadHandler.data);
				}
				return this.downRequest.Request.downloadHandler.text;
			}
		}
	}
}
