namespace ET
{
	public static class AssetBundleHelper
	{
		/// <summary>
		/// The bundle file of an asset name: "UIMain" is in "UIMain.unity3d".
		/// </summary>
		public static string StringToAB(this string value)
		{
			return value + ".unity3d";
		}
	}
}
