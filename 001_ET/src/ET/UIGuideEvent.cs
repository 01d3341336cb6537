/*
 * Supplies the guide overlay's UI on request, reusing one already registered under UIGuide before
 * creating a new UIGuideComponent. It unloads the UIGuide bundle when the UI is removed.
 */
namespace ET
{
    [UIEvent(BundleType.UIGuide)]
    public class UIGuideEvent : AUIEvent
    {
        public override async ETTask<UI> OnCreate(UIComponent uiComponent)
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, BundleType.UIGuide);
            if (ui == null)
            {
                ui = this.CreateUI<UIGuideComponent>(BundleType.UIGuide);
            }

            await ETTask.CompletedTask;
            return ui;
        }

        public override void OnRemove(UIComponent uiComponent)
        {
            ResCache.Instance.UnBundle(AssetBundleHelper.StringToAB(BundleType.UIGuide));
        }
    }
}
