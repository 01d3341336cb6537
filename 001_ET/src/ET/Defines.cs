namespace ET
{
	public static class Defines
	{
		/// <summary>
		/// The resource preload has begun (it runs once per session).
		/// </summary>
		public static bool isLoding;
	}
}
