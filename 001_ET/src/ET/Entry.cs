using ClientProtocol;
using Protocol;
using UnityEngine;

namespace ET
{
	/// <summary>
	/// The hotfix entry that CodeLoader.Main calls: the framework, the SDK, then the first login.
	/// </summary>
	public static class Entry
	{
		public static void Start()
		{
			StartAsync().Coroutine();
		}

		private static async ETTask StartAsync()
		{
			await BundleHelper.DownloadBundle();
			Game.EventSystem.Add(CodeLoader.Instance.GetTypes());
			Game.Scene.AddComponent<TimerComponent>();
			Game.Scene.AddComponent<UIEventComponent>();
			Game.Scene.AddComponent<UIComponent>();
			Game.Scene.AddComponent<GlobalComponent>();
			Game.Scene.AddComponent<PlayerComponent>();
			CodeLoader.Instance.Update = Game.EventSystem.Update;
			CodeLoader.Instance.LateUpdate = Game.EventSystem.LateUpdate;
			MelravanGameHelper.InitSet(deviceId => Log.Debug("SDK " + deviceId));
			ApmAgent.Init();
			Login();
		}

		/// <summary>
		/// Logs in with the account of the settings; the server then pushes the config tables and,
		/// last, the server list, whose first server the game enters.
		/// </summary>
		private static void Login()
		{
			AccountLoginRequest data = new AccountLoginRequest();
			data.Account = Options.Instance.Account;
			data.Password = Options.Instance.Password;
			data.DeviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;
			Handler.Instance.LoginRequest(LoginCmd.Cmd_AccountLogin, data, async (SocketModel message) =>
			{
				if (message.code != (int)ErrorCode.Success)
				{
					PromotBox.Show(message.Get<string>(), 1.5f);
					return;
				}
				Cache.Instance.AccountInfo = message.Get<LoginResult>().info;
				Cache.Instance.IsLoginAccount = true;
				while (Cache.Instance.listAreaInfo == null)
				{
					await TimerComponent.Instance.WaitFrameAsync();
				}
				Handler.Instance.CreateGameNetWork(Cache.Instance.listAreaInfo[0].serverList[0].szAddress);
				EnterGame enterGame = new EnterGame();
				enterGame.lUserId = Cache.Instance.AccountInfo._id;
				enterGame.DeviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;
				Handler.Instance.GameRequest(GameCmd.Cmd_EnterGame, enterGame, (SocketModel reply) =>
				{
					if (reply.code != (int)ErrorCode.Success)
					{
						PromotBox.Show(reply.Get<string>(), 1.5f);
						return;
					}
					Game.EventSystem.Publish(new EventType.EnterGameFinish { userInfo = reply.Get<UserInfo>() });
				});
			});
		}
	}
}
