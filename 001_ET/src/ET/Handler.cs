using System;
using UnityEngine;
using Protocol;
namespace ET
{
    /// <summary>
    /// 协议处理类
    /// </summary>
    public class Handler : SingleInstance<Handler>
    {
        private HandlerAbs gameHandler;
        private HandlerAbs loginHandler;
        private HandlerAbs storeHandler;
        private HandlerAbs charHandler;
        private int resetTimes;
        private bool isReconnenct;
        public Handler()
        {
            gameHandler = new GameHandler();
            loginHandler = new LoginHandler();
            storeHandler= new StoreHandler();
            charHandler = new ChatHandler();
       
            NetWork.Instance.CreateLoginNetIO(LoginReceive, LoginDownLineEvent);
        }

        /// <summary>
        /// 创建游戏网络
        /// </summary>
        public void CreateGameNetWork(string szAddress)
        {
            var tempaddress = szAddress;
            Debug.Log("============>" + tempaddress);
            //游戏网络
            string[] address = tempaddress.Split(':');
            string ip = address[0];
            int port = int.Parse(address[1]);
            NetWork.Instance.GameClose();
            NetWork.Instance.CreateGameNetIO(ip, port, GameReceive, GameDownLineEvent);
        }

        /// <summary>
        /// 登录服务接受
        /// </summary>
        /// <param name="model"></param>
        private void LoginReceive(SocketModel model)
        {
            if (model.type == Convert.ToByte(MsgType.Login))
            {
                loginHandler.MessageReceive(model);
            }
            if (model.type == Convert.ToByte(MsgType.GameServer))
            {
                gameHandler.MessageReceive(model);
            }
            if (model.type == Convert.ToByte(MsgType.StoreServer))
            {
                storeHandler.MessageReceive(model);
            }
 
        }
        /// <summary>
        /// 登录服断开连接事件
        /// </summary>
        private void LoginDownLineEvent()
        {
            Debug.Log("登录服务器主动断开连接");
            ResetGame();
        }
        /// <summary>
        /// 游戏服接受
        /// </summary>
        /// <param name="model"></param>
        private void GameReceive(SocketModel model)
        {
            if (model.type == Convert.ToByte(MsgType.Login))
            {
                loginHandler.MessageReceive(model);
            }
            if (model.type == Convert.ToByte(MsgType.GameServer))
            {
                gameHandler.MessageReceive(model);
            }
            if (model.type == Convert.ToByte(MsgType.StoreServer))
            {
                storeHandler.MessageReceive(model);
            }
            if (model.type == Convert.ToByte(MsgType.CharServer))
            {
                charHandler.MessageReceive(model);
            }
        }
        /// <summary>
        /// 游戏服断开连接事件
        /// </summary>
        private void GameDownLineEvent()
        {
            Debug.Log("游戏服务器主动断开连接");
            ResetGame() ;
        }
        /// <summary>
        /// 如果断开连接 重置游戏
        /// </summary>
        private async void ResetGame()
        {
            if(isReconnenct == true || SingleInstance<Cache>.Instance.IsLoginAccount == false)
                return;
            isReconnenct = true;
            Debug.Log("断线重连");
            Wait.Show();
            var waitTime = 1000 + resetTimes * 2000;
            await TimerComponent.Instance.WaitAsync(waitTime);

            //重新登录
            AccountLoginRequest data = new AccountLoginRequest();
            data.Account = SingleInstance<Cache>.Instance.AccountInfo.szAccount;
            data.Password = SingleInstance<Cache>.Instance.AccountInfo.szPassword;
     
#if UNITY_EDITOR || GM_BUILD
            data.DeviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;
#elif UNITY_IPHONE
            data.DeviceUniqueIdentifier = UnityEngine.iOS.Device.vendorIdentifier;
#else
            data.DeviceUniqueIdentifier = SystemInfo.deviceUniqueIdentifier;
#endif
            SingleInstance<Handler>.Instance.LoginRequest(LoginCmd.Cmd_AccountLogin, data, (SocketModel message) => 
            {
                if (message.code == (int)ErrorCode.Success)
                {
                    Debug.Log("登录成功");
                    LoginResult result = message.Get<LoginResult>();
                 
                    //登录成功进入游戏
                    Handler.Instance.CreateGameNetWork(SingleInstance<Cache>.Instance.listAreaInfo[0].serverList[0].szAddress);
                    //发送游戏登录消息
                    ClientProtocol.EnterGame enterGame = new ClientProtocol.EnterGame();
                    enterGame.lUserId = SingleInstance<Cache>.Instance.AccountInfo._id;

#if UNITY_EDITOR || GM_BUILD
                    enterGame.DeviceUniqueIdentifier = UnityEngine.SystemInfo.deviceUniqueIdentifier;
#elif UNITY_IPHONE
                    enterGame.DeviceUniqueIdentifier = UnityEngine.iOS.Device.vendorIdentifier;
#else
                    enterGame.DeviceUniqueIdentifier = UnityEngine.SystemInfo.deviceUniqueIdentifier;
#endif
                    SingleInstance<Handler>.Instance.GameRequest(GameCmd.Cmd_Reconnect, enterGame, (SocketModel b) =>
                    {
                        if (b.code == (int)ErrorCode.Success)
                        {
                            isReconnenct = false;
                            resetTimes = 0;
                            Debug.Log("重连成功" + b.Get<long>());
                            PromotBox.Show("重连成功", 1.5f);
                            UIStatusbarCompent.Instance.GuideMaskHide();
                            if(SingleInstance<Cache>.Instance.userInfoCache.userInfo.guideStep > 1002)
                            {
                                UIWorldComponent.Instance.SendVisitorUpdateRequest();
                            }
                            Wait.Hide();
                        }
                        else
                        {
                            isReconnenct = false;
                            Wait.Hide();
                            PromotBox.Show(b.Get<string>(), 1.5f);
                        }
                    });
                }
                else
                {
                    isReconnenct = false;
                    Wait.Hide();
                    resetTimes++;
                    this.ResetGame();
                    PromotBox.Show(message.Get<string>(), 1.5f);
                }
            });
        }


        /// <summary>
        /// 登录服务器请求
        /// </summary>
        public async void LoginRequest(LoginCmd cmd,object data,Action<SocketModel> action)
        {
            Wait.Show();
            if(await CheckServerState(NetWork.Instance.GetLogin()) == false)
            {
                Wait.Hide();
                SocketModel model = new SocketModel(0, 0, (int)ErrorCode.NetConnectError, "服务器断开链接");
                action.Invoke(model);
                return;
            }
            
            SocketModel message;
            try
            {
                message = await NetWork.Instance.GetLogin().Call((byte)MsgType.Login, (int)cmd, data);
                Wait.Hide();
            }
            catch (Exception e)
            {
                Debug.LogWarning(string.Format("丢包:{0},重新请求", cmd) + e.Message);
                await System.Threading.Tasks.Task.Delay(500);
                LoginRequest(cmd, data, action);
                return;
            }
            action.Invoke(message);
        }

        /// <summary>
        /// 游戏服务器请求
        /// </summary>
        public async void GameRequest(GameCmd cmd, object data, Action<SocketModel> action)
        {
            Wait.Show();
            if(await CheckServerState(NetWork.Instance.GetGame()) == false)
            {
                Wait.Hide();
                SocketModel model = new SocketModel(0, 0, (int)ErrorCode.NetConnectError, "服务器断开链接");
                action.Invoke(model);
                return;
            }
                
            SocketModel message;
            try
            {
                Wait.Hide();
                message = await NetWork.Instance.GetGame().Call((byte)MsgType.GameServer, (int)cmd, data);
            }
            catch (Exception e)
            {
                Debug.LogWarning(string.Format("丢包:{0},重新请求", cmd));
                Debug.LogError(e.ToString());
                await System.Threading.Tasks.Task.Delay(500);
                GameRequest(cmd, data, action);
                return;
            }
            action.Invoke(message);
        }



        /// <summary>
        /// 商店服务器请求
        /// </summary>
        public async void StoreRequest(GameCmd cmd, object data, Action<SocketModel> action)
        {
            Wait.Show();

            if(await CheckServerState(NetWork.Instance.GetGame()) == false)
            {
                Wait.Hide();
                SocketModel model = new SocketModel(0, 0, (int)ErrorCode.NetConnectError, "服务器断开链接");
                action.Invoke(model);
                return;
            }


            SocketModel message;
            try
            {
                message = await NetWork.Instance.GetGame().Call((byte)MsgType.StoreServer, (int)cmd, data);
                Wait.Hide();
            }
            catch (Exception)
            {
                Debug.LogWarning(string.Format("丢包:{0},重新请求", cmd));
                await System.Threading.Tasks.Task.Delay(500);
                StoreRequest(cmd, data, action);
                return;
            }
            action.Invoke(message);

        }

        /// <summary>
        /// 检测网络通常 
        /// </summary>
        /// <param name="netio"></param>
        /// <returns></returns>
        private async ETTask<bool> CheckServerState(NetIO netio)
        {
            if (netio.IsConnect() == false)
            {
                if (await netio.ConnectSsync() == false)
                {
                    Wait.Hide();
                    return false;
                }
                else
                {
                    return true;
                }
            }
            return true;
        }
    }
}
