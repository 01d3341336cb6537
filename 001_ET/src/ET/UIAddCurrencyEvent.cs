/*
 * Creates the add-currency UI when the UI system asks for it, and unloads its bundle when the UI
 * is removed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace ET
{
    [UIEvent(BundleType.UIAddCurrency)]
    public class UIAddCurrencyEvent : AUIEvent
    {
        /// <summary>
        /// Returns an existing UI for BundleType.UIAddCurrency, or else creates one with
        /// UIAddCurrencyComponent attached. The completed task is awaited only to fit the async
        /// signature.
        /// </summary>
        public override async ETTask<UI> OnCreate(UIComponent uiComponent)
        {
            UI ui = UIComponent.Instance.Get(BundleType.UIAddCurrency);
            if (ui == null)
                ui = EX.CreateUI<UIAddCurrencyComponent>(this, BundleType.UIAddCurrency);

            await ETTask.CompletedTask;
            return ui;
        }

        public override void OnRemove(UIComponent uiComponent)
        {
            // The bundle name goes through AssetBundleHelper.StringToAB before the bundle is
            // unloaded.
            SingleInstance<ResCache>.Instance.UnBundle(AssetBundleHelper.StringToAB(BundleType.UIAddCurrency));
        }
    }
}
