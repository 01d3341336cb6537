using System;
using UnityEngine;

namespace ET
{
    [UIEvent("UIShieldInput")]
    public class UIShieldInputEvent : AUIEvent
    {
        public override async ETTask<UI> OnCreate(UIComponent uiComponent)
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, "UIShieldInput");
            if (ui == null)
            {
                ui = this.CreateUI<UIShieldInputComponent>("UIShieldInput");
            }

            await ETTask.CompletedTask;
            return ui;
        }

        public override void OnRemove(UIComponent uiComponent)
        {
            ResCache.Instance.UnBundle(AssetBundleHelper.StringToAB("UIShieldInput"));
        }
    }
}
