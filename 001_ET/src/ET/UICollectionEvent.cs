/*
 * Handles the UICollection UI event. Creation reuses an already registered instance or builds a
 * new one, and removal unloads the UICollection asset bundle.
 */
using System;
using UnityEngine;
namespace ET
{
	[UIEvent("UICollection")]
	public class UICollectionEvent :  AUIEvent
	{
        public override async ETTask<UI> OnCreate(UIComponent uiComponent)
        {
	        var ui =
		        UIComponentSystem.Get(UIComponent.Instance, "UICollection") ??
		        this.CreateUI<UICollectionComponent>("UICollection");
            await ETTask.CompletedTask;
            return ui;
        }

        public override void OnRemove(UIComponent uiComponent)
		{
			SingleInstance<ResCache>.Instance.UnBundle(AssetBundleHelper.StringToAB("UICollection"));
		}

       
    }
}
