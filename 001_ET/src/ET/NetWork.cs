using System;

namespace ET
{
    /// <summary>
    /// Holds the login link and the game link.
    /// </summary>
    public class NetWork : SingleInstance<NetWork>
    {
        private NetIO login;
        private NetIO game;

        /// <summary>
        /// The login server address is the setting Options.LoginAddress ("host:port"). Connects on the
        /// first request.
        /// </summary>
        public void CreateLoginNetIO(Action<SocketModel> onReceive, Action onDisconnect)
        {
            string[] address = Options.Instance.LoginAddress.Split(':');
            login = new NetIO(address[0], int.Parse(address[1]), onReceive, onDisconnect);
        }

        public void CreateGameNetIO(string ip, int port, Action<SocketModel> onReceive, Action onDisconnect)
        {
            game = new NetIO(ip, port, onReceive, onDisconnect);
        }

        /// <summary>
        /// Closes the game link without calling its disconnect callback.
        /// </summary>
        public void GameClose()
        {
            game?.Close();
            game = null;
        }

        public NetIO GetLogin()
        {
            return login;
        }

        public NetIO GetGame()
        {
            return game;
        }
    }

    public abstract class HandlerAbs
    {
        public abstract void MessageReceive(SocketModel message);
    }

    public enum MsgType
    {
        Login,
        GameServer,
        StoreServer,
        CharServer,
    }

    /// <summary>
    /// Success is the code of a good reply; an error reply has code 400 and its message as payload.
    /// NetConnectError is only built locally, when a link cannot be made.
    /// </summary>
    public enum ErrorCode
    {
        Success = 200,
        NetConnectError,
    }
}
