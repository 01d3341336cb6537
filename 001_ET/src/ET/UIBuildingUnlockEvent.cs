/*
 * Supplies the popup's UI object for the "UIBuilderUnlock" key, reusing an existing instance, and
 * unloads its bundle on removal.
 */
using System;
using UnityEngine;

namespace ET
{
    [UIEvent("UIBuilderUnlock")]
    public class UIBuildingUnlockEvent:AUIEvent
    {
        public override async ETTask<UI> OnCreate(UIComponent uiComponent)
	    {
            // Returning an existing instance keeps a second create call from building a duplicate
            // popup.
            var ui = UIComponentSystem.Get(UIComponent.Instance, "UIBuilderUnlock");
		    if (ui == null)
		    {
                ui = EX.CreateUI<UIBuildingUnlockComponent>(this, "UIBuilderUnlock");
            }

            await ETTask.CompletedTask;

            return ui;
	    }

        public override void OnRemove(UIComponent uiComponent)
        {
            // The bundle name goes through StringToAB before unloading, while the factory's Hide
            // passes the raw name.
            SingleInstance<ResCache>.Instance.UnBundle(AssetBundleHelper.StringToAB("UIBuilderUnlock"));
        }
    }
}
