namespace ET
{
	public static class Define
	{
		/// <summary>
		/// Player mode: assets come from asset bundles (and the hot update runs). Off: editor mode, assets by path.
		/// </summary>
		public static bool IsAsync;

		public static UnityEngine.Object LoadAssetAtPath(string path)
		{
			return UnityEditor.AssetDatabase.LoadAssetAtPath(path, typeof(UnityEngine.Object));
		}

		public static UnityEngine.Object[] LoadAllAssetsAtPath(string path)
		{
			return UnityEditor.AssetDatabase.LoadAllAssetsAtPath(path);
		}
	}

	public enum CodeMode
	{
		Mono,
		ILRuntime,
		Reload,
	}

	public enum UILayer
	{
		BOTTOM,
		Top,
		UIMax,
	}
}
