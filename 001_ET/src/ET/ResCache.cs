using System;
using System.Collections.Generic;
using System.IO;
using UnityEditor;
using UnityEngine;

namespace ET
{
	/// <summary>
	/// Loads assets by name. Editor mode (Define.IsAsync off) reads them through the editor asset API; player mode
	/// loads and keeps asset bundles, from the hot-update folder or else the streaming assets.
	/// </summary>
	public class ResCache : SingleInstance<ResCache>
	{
		private Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();

		/// <summary>
		/// "UIMain", "UIMain.unity3d" and "uimain.unity3d" all name the bundle "uimain.unity3d".
		/// </summary>
		private static string Key(string name)
		{
			name = name.ToLower();
			return name.EndsWith(".unity3d") ? name : name.StringToAB();
		}

		/// <summary>
		/// Preloads a bundle in player mode; editor mode loads each asset when it is asked for.
		/// </summary>
		public async ETTask LoadAsync(string abName)
		{
			if (Define.IsAsync)
			{
				this.Load(abName);
			}
			await ETTask.CompletedTask;
		}

		public AssetBundle Load(string abName)
		{
			string key = Key(abName);
			if (!this.bundles.TryGetValue(key, out AssetBundle bundle))
			{
				string path = PathHelper.AppHotfixResPath + "/" + key;
				if (!File.Exists(path))
				{
					path = Application.streamingAssetsPath + "/" + key;
				}
				bundle = AssetBundle.LoadFromFile(path);
				this.bundles.Add(key, bundle);
			}
			return bundle;
		}

		public Dictionary<string, UnityEngine.Object> GetAll(string abName)
		{
			Dictionary<string, UnityEngine.Object> assets = new Dictionary<string, UnityEngine.Object>();
			foreach (UnityEngine.Object asset in this.Load(abName).LoadAllAssets())
			{
				assets[asset.name] = asset;
			}
			return assets;
		}

		public void UnBundle(string name)
		{
			if (this.bundles.Remove(Key(name), out AssetBundle bundle))
			{
				bundle.Unload(false);
			}
		}

		/// <summary>
		/// The asset of that name, from the bundle of that name. In editor mode an asset found under no path is
		/// asked for at its default path, where the editor API answers a blank one.
		/// </summary>
		public UnityEngine.Object Get(string name, Type type)
		{
			if (Define.IsAsync)
			{
				return this.Load(name).LoadAsset(name, type);
			}
			string[] paths = AssetDatabase.GetAssetPathsFromAssetBundleAndAssetName(Key(name), name);
			if (paths.Length > 0)
			{
				return AssetDatabase.LoadAssetAtPath(paths[0], type);
			}
			string ext = type == typeof(GameObject) ? "prefab" : type == typeof(TextAsset) ? "txt" : type == typeof(AudioClip) ? "mp3" : "asset";
			return AssetDatabase.LoadAssetAtPath($"Assets/Bundles/{name}.{ext}", type);
		}
	}
}
