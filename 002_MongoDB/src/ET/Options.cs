namespace ET
{
	/// <summary>
	/// Settings; the addresses default to loopback.
	/// </summary>
	public class Options
	{
		public static Options Instance;

		/// <summary>
		/// The login server, "host:port".
		/// </summary>
		public string LoginAddress = "127.0.0.1:7000";

		public string Account = "player1";

		public string Password = "123456";

		/// <summary>
		/// The hot-update file server.
		/// </summary>
		public string HotfixUrl = "http://127.0.0.1:8000/";
	}
}
