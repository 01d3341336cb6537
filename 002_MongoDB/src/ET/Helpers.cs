using System.IO;
using System.Security.Cryptography;

namespace ET
{
	public static class PathHelper
	{
		/// <summary>
		/// Where the hot update puts the downloaded files and their Version.txt.
		/// </summary>
		public static string AppHotfixResPath => Path.Combine(UnityEngine.Application.persistentDataPath, "Hotfix");
	}

	public static class MD5Helper
	{
		public static string FileMD5(string path)
		{
			return System.Convert.ToHexStringLower(MD5.HashData(File.ReadAllBytes(path)));
		}
	}

	public static class RandomHelper
	{
		private static readonly System.Random random = new System.Random();

		/// <summary>
		/// Between min and max, both included.
		/// </summary>
		public static int Rand(int min, int max)
		{
			return random.Next(min, max + 1);
		}

		public static float Rand(float min, float max)
		{
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public static class JsonHelper
	{
		public static string ToJson(object obj)
		{
			return LitJson.JsonMapper.ToJson(obj);
		}

		public static T FromJson<T>(string json)
		{
			return LitJson.JsonMapper.ToObject<T>(json);
		}
	}
}
