/*
 * Creates the UISynthesis UI on request, returning an already registered instance instead of
 * making a second one. Its asset bundle is released when the UI is removed.
 */
namespace ET
{
    [UIEvent("UISynthesis")]
    public class UISynthesisEvent : AUIEvent
    {
        public override async ETTask<UI> OnCreate(UIComponent uiComponent)
        {
            UI ui = UIComponent.Instance.Get("UISynthesis");
            if (ui == null)
            {
                ui = EX.CreateUI<UISynthesisComponent>(this, "UISynthesis");
            }

            await ETTask.CompletedTask;
            return ui;
        }

        public override void OnRemove(UIComponent uiComponent)
        {
            ResCache.Instance.UnBundle(AssetBundleHelper.StringToAB("UISynthesis"));
        }
    }
}
