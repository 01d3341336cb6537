/*
 * Builds the UIMainTask UI on request, or returns the instance already registered so only one
 * exists. On removal it releases the UIMainTask bundle through UnBundle.
 */
using System;

namespace ET
{
    /// <summary>
    /// UI消息事件
    /// </summary>
    [UIEvent("UIMainTask")]
    public class UIMainTaskEvent : AUIEvent
    {
        public override async ETTask<UI> OnCreate(UIComponent uiComponent)
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, "UIMainTask");

            if (ui == null)
            {
                ui = EX.CreateUI<UIMainTaskComponent>(this, "UIMainTask");
            }
            // Awaiting a completed task only satisfies the async signature; creation itself is
            // synchronous.
            await ETTask.CompletedTask;

            return ui;
        }

        public override void OnRemove(UIComponent uiComponent)
        {
            SingleInstance<ResCache>.Instance.UnBundle("UIMainTask");

        }
    }
}
