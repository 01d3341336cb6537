/*==========================================================
* Summary：Game协议处理
* Time：  2021.07.12
* ========================================================*/

using System.Collections.Generic;
using UnityEngine;

namespace ET
{
    /// <summary>
    /// Dispatches game-state pushes from the server. Each case reads its payload with
    /// message.Get&lt;T&gt;, whose type has to match what that command carries. Some cases update
    /// Cache, some publish events and some only show or log. Commands without a case are ignored.
    /// </summary>
    public class GameHandler : HandlerAbs
    {
        public override void MessageReceive(SocketModel message)
        {
            switch ((Protocol.GameCmd)message.command)
            {
                case Protocol.GameCmd.Cmd_HeroStateResult:
                    {
                        ClientProtocol.HeroState heroState = message.Get<ClientProtocol.HeroState>();
                        Debug.Log("更新角色状态 角色HeroID:" + heroState.lId + "状态:" + heroState.state + "来源:" + heroState.eInterface);
                        // The event carries a list, so the single pushed state is wrapped in a
                        // one-element list.
                        List<ClientProtocol.HeroState> listHeroState = new List<ClientProtocol.HeroState>();
                        listHeroState.Add(heroState);
                        Game.EventSystem.Publish<ET.EventType.UpdateHeroStateEvent>(new ET.EventType.UpdateHeroStateEvent() { listHeroState = listHeroState });
                        break;
                    }
                case Protocol.GameCmd.Cmd_OfflineTimeLengthResult:
                    // The long payload is formatted by TimeFunc.MiaoToValue and only logged;
                    // nothing is cached or published.
                    Debug.Log("你已离线:" + TimeFunc.MiaoToValue(message.Get<long>()));
                    break;
                //添加新朋友
                case Protocol.GameCmd.Cmd_AddFriendRequestPush:
                    {
                        ClientProtocol.AddFriendMessage data = message.Get<ClientProtocol.AddFriendMessage>();
                        Game.EventSystem.Publish<ET.EventType.AddFriendMessageEvent>(new ET.EventType.AddFriendMessageEvent()
                        {
                            data = data
                        });
                    }
                    break;
                case Protocol.GameCmd.Cmd_AgreeFriendRequestPush:
                    {
                        ClientProtocol.FriendInfo data = message.Get<ClientProtocol.FriendInfo>();
                        // Agreement only shows a PromotBox prompt for 1.5; no event is published
                        // and no cache is changed.
                        PromotBox.Show("用户[" + data.szName + "]同意你添加好友", 1.5f);
                    }
                    break;
                case Protocol.GameCmd.Cmd_RefuseFriendRequestPush:
                    {
                        ClientProtocol.RefuseFriendMessage data = message.Get<ClientProtocol.RefuseFriendMessage>();
                        PromotBox.Show("用户[" + data.szName + "]拒绝你添加好友", 1.5f);
                    }
                    break;
                case Protocol.GameCmd.Cmd_DelFriendPush:
                    {
                        ClientProtocol.DelFriendResult data = message.Get<ClientProtocol.DelFriendResult>();
                        // Only the removed friend's lUserId is published; the rest of the result
                        // is not passed on.
                        Game.EventSystem.Publish<ET.EventType.DelFriendMessageEvent>(new ET.EventType.DelFriendMessageEvent()
                        {
                            lUserId = data.lUserId
                        });
                    }
                    break;
                case Protocol.GameCmd.Cmd_SignInInfo:
                    // Replaces the cached sign-in info wholesale without notifying anyone, so
                    // readers see it on their next access.
                    Cache.Instance.userInfoCache.signInInfo = message.Get<ClientProtocol.SignInInfo>();
                    break;
                case Protocol.GameCmd.Cmd_TaskInfo:
                    // The records are stored before the broadcast that follows, so listeners that
                    // read the cache get the new data.
                    Cache.Instance.userInfoCache.taskRecord = message.Get<ClientProtocol.AllTaskRecord>();
                    SingleInstance<EventCenter>.Instance.Broadcast(EType.UpdateStartTaskProgress);
                    break;
                case Protocol.GameCmd.Cmd_GuideTaskState:
                    Cache.Instance.userInfoCache.guideTaskState = message.Get<ClientProtocol.GuideTaskState>();
                    break;
                case Protocol.GameCmd.Cmd_MinSilverInfo:
                    // The per-minute value is cached as the server's string, unparsed.
                    Cache.Instance.userInfoCache.userInfo.eachMinSilver = message.Get<string>();
                    Debug.Log("更新分钟收益" + Cache.Instance.userInfoCache.userInfo.eachMinSilver);
                    break;
                case Protocol.GameCmd.Cmd_SendBulletinBoardTask:
                    Cache.Instance.userInfoCache.userInfo.userBulletinBoardTasks = message.Get<List<ClientProtocol.UserBulletinBoardTask>>();
                    Debug.Log("更新公告栏任务");
                    break;
                case Protocol.GameCmd.Cmd_MysteriousCaravanserai:
                    {
                        Debug.Log("神秘商队到达");
                        // Caches the caravan data before the UI calls below, so the tip and the
                        // cruise move-in can read the new data.
                        Cache.Instance.userInfoCache.userInfo.mysteriousCaravanserai = message.Get<ClientProtocol.MysteriousCaravanserai>();
                        UIMainCompent.Instance.CaravanseraiTipSet(true);
                        UIWorldComponent.Instance.CruiseMoveIn();
                    }
                    break;
            }

        }
    }
}
