/*
 * Exercises Handler against Server over the socket: requests with callbacks, a push that no
 * request is waiting for, and what login and entry leave in Cache. Each reply carries a code and a
 * body that is read with Get<T>.
 */
using System;
using System.Linq;
using ClientProtocol;
using Protocol;
using Xunit;
using static ET.Tests.Session;

namespace ET.Tests
{
    public class NetworkTests
    {
        // Requests, replies and pushes through Handler.

        [Fact]
        public void RepliesComeThroughTheCallbackInRequestOrder()
        {
            Start();
            long id = Cache.Instance.AccountInfo._id;
            SocketModel first = null, second = null;
            Handler.Instance.GameRequest(GameCmd.Cmd_EnterGame, new EnterGame { lUserId = id }, m => first = m);
            // The second request uses user id -1, which the server rejects with code 400 and a
            // message; each callback still receives the reply to its own request.
            Handler.Instance.GameRequest(GameCmd.Cmd_EnterGame, new EnterGame { lUserId = -1 }, m => second = m);
            RunUntil(() => first != null && second != null);
            Assert.Equal((int)ErrorCode.Success, first.code);
            Assert.Equal(id, first.Get<UserInfo>()._id);
            Assert.Equal(400, second.code);
            Assert.Equal("账号不存在,请重新登录", second.Get<string>());
        }

        [Fact]
        public void PushWithNoCallWaitingReachesGameHandler()
        {
            string account = Start();
            lock (Server.Gate)
            {
                // The server sends MinSilverInfo while no request is pending, and it still updates
                // eachMinSilver in the cache.
                Server.Accounts[account].Game.Send(new SocketModel(Convert.ToByte(MsgType.GameServer), (int)GameCmd.Cmd_MinSilverInfo, 200, "777"));
            }
            RunUntil(() => Cache.Instance.userInfoCache.userInfo.eachMinSilver == "777");
        }

        // What the login and the entry leave in the cache.

        [Fact]
        public void LoginFillsServerListAndTablesThenEntersWithTheUserInfo()
        {
            string account = Start();
            GameServer.Player player = Server.Accounts[account];
            AreaInfo area = Assert.Single(Cache.Instance.listAreaInfo);
            Assert.Equal("127.0.0.1:" + Server.GamePort, Assert.Single(area.serverList).szAddress);
            BaseDataStruct data = Cache.Instance.baseData;
            // Assert.Equal on sequences compares the ids in order, so the client keeps the
            // server's table order.
            Assert.Equal(Server.Data.Buildings.Select(t => t.lId), data.ListBaseBuilderUnlock.Select(t => t.lId));
            Assert.Equal(Server.Data.Synthesis.Select(t => t.lId), data.ListBaseSynthesis.Select(t => t.lId));
            Assert.Equal(Server.Data.UserLevels.Select(t => t.level), data.ListBaseUserUpGrade.Select(t => t.level));
            Assert.Equal(Server.Data.Constant.MaxHastenTime, data.Constant.MaxHastenTime);
            Assert.Equal(player.Id, Cache.Instance.AccountInfo._id);
            Assert.Equal(player.Id, Cache.Instance.userInfoCache.userInfo._id);
        }
    }
}
