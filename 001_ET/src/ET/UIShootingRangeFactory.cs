/*
 * Opens and closes the shooting range panel. Show reuses the UI registered under UIShootingRange
 * or awaits UIComponentSystem.Create for it, then opens the component. Hide returns when no UI
 * exists and otherwise runs the close animation. OnCreate likewise returns the registered UI
 * before building a new one, and OnRemove unloads the bundle.
 */
namespace ET
{
    [UIEvent(BundleType.UIShootingRange)]
    public class UIShootingRangeEvent : AUIEvent
    {
        public override async ETTask<UI> OnCreate(UIComponent uiComponent)
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, BundleType.UIShootingRange);
            if (ui == null)
            {
                ui = EX.CreateUI<UIShootingRangeComponent>(this, BundleType.UIShootingRange);
            }
            await ETTask.CompletedTask;
            return ui;
        }

        public override void OnRemove(UIComponent uiComponent)
        {
            SingleInstance<ResCache>.Instance.UnBundle(BundleType.UIShootingRange);
        }
    }

    public class UIShootingRangeFactory
    {
        public static async void Show()
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, BundleType.UIShootingRange);
            if (ui == null)
            {
                ui = await UIComponentSystem.Create(UIComponent.Instance, BundleType.UIShootingRange, true);
            }
            ui.GetComponent<UIShootingRangeComponent>().Show();
        }

        public static void Hide()
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, BundleType.UIShootingRange);
            if (ui == null)
            {
                return;
            }
            // Close only deactivates the panel, so the next Show reuses this UI.
            ui.GetComponent<UIShootingRangeComponent>().Close();
        }
    }
}
