/*
 * Turns chat-related server pushes into client events for announcements, player chat and mail.
 * MessageReceive casts the command to Protocol.GameCmd, reads each case's payload with
 * message.Get<T> and publishes it through Game.EventSystem. Commands outside the three cases are
 * ignored. An announcement is also wrapped in a system chat message, so chat listeners receive it
 * as well.
 */
namespace ET
{
    class ChatHandler : HandlerAbs
    {
        public override void MessageReceive(SocketModel message)
        {
            Protocol.GameCmd gm = (Protocol.GameCmd)message.command;
            switch (gm)
            {
                case Protocol.GameCmd.Cmd_SystemAnnouncementPush:
                    {
                        // The payload is a plain string, and the same text feeds both the
                        // system-message UI and the chat line built below.
                        string szString = message.Get<string>();
                        UI ui = UIComponentSystem.Get(UIComponent.Instance, "UISystemMessage");
                        // Without the system-message UI open, the announcement is only published as a chat line.
                        if (ui != null)
                            ui.GetComponent<UISystemMessageComponent>().Add(szString);//通知公告

                        //聊天数据
                        ClientProtocol.ChientChatMessage chat = new ClientProtocol.ChientChatMessage();
                        // These fixed fields mark the line as a system announcement: source "公告",
                        // no receiver, no head icon and level 0.
                        chat.szSource = "公告";
                        chat.szReceiver = string.Empty;
                        chat.szMessage = szString;
                        chat.szHeadIcon = string.Empty;
                        chat.nLevel = 0;
                        chat.type = ClientProtocol.ChatType.系统;

                        // This publish runs whether or not the system-message UI was found above.
                        Game.EventSystem.Publish<ET.EventType.UserChatMessageEvent>(new ET.EventType.UserChatMessageEvent()
                        {
                            data = chat
                        });                //聊天协议
                    }
                    break;
                case Protocol.GameCmd.Cmd_UserChat:
                    {
                        // Player chat is forwarded unchanged: the decoded payload becomes the
                        // event data.
                        ClientProtocol.ChientChatMessage data = message.Get<ClientProtocol.ChientChatMessage>();
                        Game.EventSystem.Publish<ET.EventType.UserChatMessageEvent>(new ET.EventType.UserChatMessageEvent()
                        {
                            data = data
                        });
                    }
                    break;
                case Protocol.GameCmd.Cmd_EmailPush:
                    {
                        // Mail pushes go out as their own event type, separate from chat.
                        ClientProtocol.EmailPush data = message.Get<ClientProtocol.EmailPush>();
                        Game.EventSystem.Publish<ET.EventType.EmailMessageEvent>(new ET.EventType.EmailMessageEvent()
                        {
                            data = data
                        });
                    }
                    break;
            }

        }
    }
}
