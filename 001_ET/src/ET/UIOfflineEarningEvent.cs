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
            await ETTask.CompletedTask;

            return ui;
        }

        public override void OnRemove(UIComponent uiComponent)
        {
            // Unloads a bundle with a name other than the dialog's own.
            SingleInstance<ResCache>.Instance.UnBundle("UIAddCurrency".StringToAB());
        }
    }
}
