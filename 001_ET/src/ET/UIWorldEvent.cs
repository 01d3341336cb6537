/*
 * Handles creation and removal of the UIWorld window. OnCreate returns the registered UIWorld if
 * one exists and otherwise creates it, and OnRemove unloads the UIWorld asset bundle.
 */
using System;
using UnityEngine;

namespace ET
{
    [UIEvent("UIWorld")]
    public class UIWorldEvent: AUIEvent
    {
        public override async ETTask<UI> OnCreate(UIComponent uiComponent)
        {

            UI ui = UIComponent.Instance.Get("UIWorld");
            if (ui == null)
            {
                ui = EX.CreateUI<UIWorldComponent>(this, "UIWorld");
            }
            await ETTask.CompletedTask;
            return ui;
        }

        public override void OnRemove(UIComponent uiComponent)
        {
            ResCache.Instance.UnBundle("UIWorld".StringToAB());
        }
    }
}
