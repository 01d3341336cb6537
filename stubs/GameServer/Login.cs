// Stand-in game server: the login port. A login makes the account on first use, then pushes the
// config tables and, last, the server list (the client's start waits for it).
using System;
using System.Collections.Generic;
using System.Net;
using ClientProtocol;
using Protocol;

namespace GameServer
{
    public partial class Server
    {
        void RegisterLogin()
        {
            On(LoginCmd.Cmd_AccountLogin, AccountLogin);
        }

        object AccountLogin(Conn c, SocketModel m)
        {
            AccountLoginRequest request = m.Get<AccountLoginRequest>();
            Player p;
            if (!Accounts.TryGetValue(request.Account, out p))
            {
                p = Register(request.Account, request.Password);
            }
            else if (p.Password != request.Password)
            {
                throw new Refuse("密码错误");
            }
            foreach (string key in Data.Json.Keys)
            {
                LoginCmd cmd;
                if (Enum.TryParse(key, out cmd))
                {
                    c.Push(cmd, Data.Json[key]);
                }
            }
            ServerInfo server = new ServerInfo { nServerId = 1, szServerName = "本地服", szAddress = IPAddress.Loopback + ":" + GamePort, eState = ServerInfo.State.open };
            c.Push(LoginCmd.Cmd_GameServerListResult, new List<AreaInfo> { new AreaInfo { nAreaId = 1, szAreaName = "本地", serverList = new List<ServerInfo> { server } } });
            return new LoginResult { info = new AccountInfo { _id = p.Id, szAccount = p.Account, szPassword = p.Password } };
        }

        /// <summary>
        /// Makes an account; its player state is made when it first enters the game (NewPlayer).
        /// </summary>
        public Player Register(string account, string password)
        {
            Player p = new Player { Id = ++lastId, Account = account, Password = password };
            Accounts.Add(account, p);
            Players.Add(p.Id, p);
            return p;
        }
    }
}
