/*
 * Opens and closes the level panel. Show reuses the UI registered under UIUserLevelInfo or awaits
 * UIComponentSystem.Create, then passes showEndAction to the component's Show. Hide returns when
 * no UI exists and otherwise plays the close animation. OnCreate returns an existing UI before
 * making one, and OnRemove unloads the bundle.
 */
namespace ET
{
    [UIEvent(BundleType.UIUserLevelInfo)]
    public class UIUserLevelInfoEvent : AUIEvent
    {
        public override async ETTask<UI> OnCreate(UIComponent uiComponent)
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, BundleType.UIUserLevelInfo);
            if (ui == null)
            {
                ui = EX.CreateUI<UIUserLevelInfoComponent>(this, BundleType.UIUserLevelInfo);
            }
            await ETTask.CompletedTask;
            return ui;
        }

        public override void OnRemove(UIComponent uiComponent)
        {
            SingleInstance<ResCache>.Instance.UnBundle(BundleType.UIUserLevelInfo);
        }
    }

    public class UIUserLevelInfoFactory
    {
        public static async void Show(System.Action showEndAction = null)
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, BundleType.UIUserLevelInfo);
            if (ui == null)
            {
                ui = await UIComponentSystem.Create(UIComponent.Instance, BundleType.UIUserLevelInfo, true);
            }
            // The action runs once the open animation finishes, not when this call returns.
            ui.GetComponent<UIUserLevelInfoComponent>().Show(showEndAction);
        }

        public static void Hide()
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, BundleType.UIUserLevelInfo);
            if (ui == null)
            {
                return;
            }
            ui.GetComponent<UIUserLevelInfoComponent>().Close();
        }
    }
}
