namespace ET
{
    [UIEvent("UISynthesisDetailPlane")]
    public class UISynthesisDetailPlaneEvent : AUIEvent
    {
        /// <summary>
        /// Reuses the existing UI with this name instead of creating a second one.
        /// </summary>
        public override async ETTask<UI> OnCreate(UIComponent uiComponent)
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, "UISynthesisDetailPlane");
            if (ui == null)
            {
                ui = EX.CreateUI<UISynthesisDetailPlaneComponent>(this, "UISynthesisDetailPlane");
            }
            await ETTask.CompletedTask;
            return ui;
        }

        public override void OnRemove(UIComponent uiComponent)
        {
            // Unloads the plane's asset bundle when its UI is removed.
            SingleInstance<ResCache>.Instance.UnBundle(AssetBundleHelper.StringToAB("UISynthesisDetailPlane"));
        }
    }
}
