/*
 * Creates the UIOfflineEarnings UI when asked, or hands back the instance already registered. On
 * removal it releases the asset bundle, using the StringToAB form of the name.
 */
using System;

namespace ET
{
    /// <summary>
    /// UI消息事件
    /// </summary>
    [UIEvent("UIOfflineEarnings")]
    public class UIOfflineEarningEvent : AUIEvent
    {
        public override async ETTask<UI> OnCreate(UIComponent uiComponent)
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, "UIOfflineEarnings");

            if (ui == null)
            {
                ui = EX.CreateUI<UIOfflineEarningComponent>(this, "UIOfflineEarnings");
            }
            // Completes at once; the await only satisfies the async signature.
            await ETTask.CompletedTask;

            return ui;
        }

        public override void OnRemove(UIComponent uiComponent)
        {
            // Unloads the dialog's own bundle.
            SingleInstance<ResCache>.Instance.UnBundle("UIOfflineEarnings".StringToAB());
        }
    }
}
