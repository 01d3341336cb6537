/*
 * Payload structs, one per kind of notification, each carrying just the data its handlers read.
 * The empty structs carry no fields, so the type alone is the whole message.
 */
using System.Collections.Generic;
using ClientProtocol;
using Protocol;

namespace ET.EventType
{
    public struct AddFriendMessageEvent
    {
        public AddFriendMessage data;
    }

    public struct AfterCreateLoginScene
    {
        public Scene LoginScene;
    }

    public struct AfterCreateZoneScene
    {
        public Scene ZoneScene;
    }

    public struct ClickBuilderAnimDoneEvent
    {
        /// <summary>
        /// Holds both the previous and the current HeroInfo, so a handler can compare them.
        /// </summary>
        public HeroInfo olderHeroInfo;
        public HeroInfo curHeroInfo;
    }

    public struct CreateEnemyEvent
    {
        public EnemyInfo info;
    }

    public struct DelFriendMessageEvent
    {
        public long lUserId;
    }

    public struct EmailMessageEvent
    {
        public EmailPush data;
    }

    public struct EnterGameFinish
    {
        public UserInfo userInfo;
    }

    public struct EnterMapFinish
    {
        public Scene ZoneScene;
    }

    public struct ListGenrateHero
    {
        public List<GenerateHero> listGenrateHero;
    }

    public struct LoadingBegin
    {
        public Scene Scene;
    }

    public struct LoadingFinish
    {
        public Scene Scene;
    }

    public struct LoginFinish
    {
        public LoginResult value;
    }

    /// <summary>
    /// Empty payload: the event type itself is the message.
    /// </summary>
    public struct ManufacturingEndEvent
    {
    }

    public struct ManufacturingEvent
    {
        public ManufacturingResult manufacturingResult;
    }

    public struct PingChange
    {
        public Scene ZoneScene;
        /// <summary>
        /// Paired with ZoneScene so a handler knows which scene the ping value belongs to.
        /// </summary>
        public long Ping;
    }

    public struct SellGoodsFinish
    {
        public long cursellId;
    }

    public struct TickGuideEvent
    {
    }

    public struct UpdateHeroStateEvent
    {
        public List<HeroState> listHeroState;
    }

    public struct UserChatMessageEvent
    {
        public ChientChatMessage data;
    }
}
