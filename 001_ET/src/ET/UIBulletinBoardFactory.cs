/*
 * Opens and hides the bulletin board through the UI registry. Show creates the screen on first use
 * via its registered UIEvent handler, then plays the show animation. Hide only animates it closed
 * and leaves it registered; removal through the registry unloads its bundle.
 */
namespace ET
{
    [UIEvent(BundleType.UIBulletinBoard)]
    public class UIBulletinBoardEvent : AUIEvent
    {
        public override async ETTask<UI> OnCreate(UIComponent uiComponent)
        {
            // An already registered screen is reused instead of building a second prefab.
            UI ui = UIComponentSystem.Get(UIComponent.Instance, BundleType.UIBulletinBoard);
            if (ui == null)
            {
                ui = EX.CreateUI<UIBulletinBoardComponent>(this, BundleType.UIBulletinBoard);
            }
            await ETTask.CompletedTask;
            return ui;
        }

        public override void OnRemove(UIComponent uiComponent)
        {
            SingleInstance<ResCache>.Instance.UnBundle(BundleType.UIBulletinBoard);
        }
    }

    public class UIBulletinBoardFactory
    {
        public static async void Show()
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, BundleType.UIBulletinBoard);
            if (ui == null)
            {
                ui = await UIComponentSystem.Create(UIComponent.Instance, BundleType.UIBulletinBoard, true);
            }
            ui.GetComponent<UIBulletinBoardComponent>().Show();
        }

        public static void Hide()
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, BundleType.UIBulletinBoard);
            if (ui == null)
            {
                // Hiding a board that was never opened does nothing.
                return;
            }
            ui.GetComponent<UIBulletinBoardComponent>().Close();
        }
    }
}
