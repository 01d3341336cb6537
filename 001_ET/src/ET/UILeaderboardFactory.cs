/*
 * Opens and closes the leaderboard panel. Show reuses the registered UI or awaits its creation
 * through UIComponentSystem, then calls the component's Show. Hide does nothing when the panel was
 * never made; otherwise it plays the close animation and leaves the UI registered.
 */
namespace ET
{
    [UIEvent(BundleType.UILeaderboard)]
    public class UILeaderboardEvent : AUIEvent
    {
        public override async ETTask<UI> OnCreate(UIComponent uiComponent)
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, BundleType.UILeaderboard);
            if (ui == null)
            {
                ui = EX.CreateUI<UILeaderboardComponent>(this, BundleType.UILeaderboard);
            }
            await ETTask.CompletedTask;
            return ui;
        }

        public override void OnRemove(UIComponent uiComponent)
        {
            SingleInstance<ResCache>.Instance.UnBundle(BundleType.UILeaderboard);
        }
    }

    public class UILeaderboardFactory
    {
        public static async void Show()
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, BundleType.UILeaderboard);
            if (ui == null)
            {
                ui = await UIComponentSystem.Create(UIComponent.Instance, BundleType.UILeaderboard, true);
            }
            ui.GetComponent<UILeaderboardComponent>().Show();
        }

        public static void Hide()
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, BundleType.UILeaderboard);
            if (ui == null)
            {
                return;
            }
            // Close keeps the UI entity, so the next Show finds it through Get and skips creation.
            ui.GetComponent<UILeaderboardComponent>().Close();
        }
    }
}
