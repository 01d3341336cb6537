/*
 * Runs when EnterGameFinish is published. It caches the user info, loads resources at most once
 * while Defines.isLoding stays true, creates the game world, then opens the system message, status
 * bar and main UIs, and starts the background music.
 */
using ET.EventType;
using UnityEngine;

namespace ET
{
    /// <summary>
    /// 进入游戏
    /// </summary>
    public class EnterGameEvent : AEvent<EnterGameFinish>
    {
        protected override async ETTask RunAsync(EnterGameFinish args)
        {
            var eventArgs = args;
            SingleInstance<Cache>.Instance.userInfoCache.userInfo = eventArgs.userInfo;

            if (!Defines.isLoding)
            {
                // The flag is set before the first await, so a second event arriving during
                // loading skips the loading screen.
                Defines.isLoding = true;
                Entity entity = await UIComponentSystem.Create(UIComponent.Instance, "UIResLoding", true);
                UIResLodingComponent resLodingComponent = entity.GetComponent<UIResLodingComponent>();
                await resLodingComponent.LoadResAsync();
            }
            await GameWorld.Create();

            //初始化UI
            await UIComponentSystem.Create(UIComponent.Instance, "UISystemMessage", true);
            // Moves the message UI under the LayerTop node; passing false keeps its local layout
            // rather than its world position.
            UIComponentSystem.Get(UIComponent.Instance, "UISystemMessage").GameObject.transform.SetParent(GlobalComponent.Instance.UI.Find("LayerTop"), false);
            await UIComponentSystem.Create(UIComponent.Instance, "UIStatusBar", true);
            await UIComponentSystem.Create(UIComponent.Instance, "UIMain", true);

            SingleInstance<MusicManager>.Instance.PlayMusic(EX.GetBundle<AudioClip>(this, "RHGameBgm"));
        }
    }
}
