/*
 * Creates the active-task UI when the UI system asks for it, and unloads its bundle when the UI is
 * removed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace ET
{
    [UIEvent(BundleType.UIActiveTask)]
    public class UIActiveTaskEvent : AUIEvent
    {
        /// <summary>
        /// Reuses an existing UI under BundleType.UIActiveTask, or else creates one with
        /// UIActiveTaskComponent attached. The completed task is awaited only to fit the async
        /// signature.
        /// </summary>
        public override async ETTask<UI> OnCreate(UIComponent uiComponent)
        {
            UI ui = UIComponent.Instance.Get(BundleType.UIActiveTask);
            if (ui == null)
                ui = EX.CreateUI<UIActiveTaskComponent>(this, BundleType.UIActiveTask);

            await ETTask.CompletedTask;
            return ui;
        }

        public override void OnRemove(UIComponent uiComponent)
        {
            SingleInstance<ResCache>.Instance.UnBundle(BundleType.UIActiveTask);
        }
    }
}
