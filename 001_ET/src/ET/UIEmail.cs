/*
 * Entry points and handlers for the mail screen. Show creates the screen once through the UI
 * registry and then shows it, and Hide hides it only if it is open. The UIEvent handler builds the
 * prefab and unloads its bundle on removal. A separate event handler adds pushed mail to the
 * mailbox cache whether or not the screen is open.
 */
namespace ET
{
    public static class UIEmail
    {
        public static async void Show()
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, BundleType.UIEmail);
            if (ui == null)
            {
                ui = await UIComponentSystem.Create(UIComponent.Instance, BundleType.UIEmail, true);
            }
            ui.GetComponent<UIEmailComponent>().Show();
        }

        public static void Hide()
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, BundleType.UIEmail);
            if (ui == null)
            {
                return;
            }
            ui.GetComponent<UIEmailComponent>().Hide();
        }
    }

    [UIEvent(BundleType.UIEmail)]
    public class UIEmailEvent : AUIEvent
    {
        public override async ETTask<UI> OnCreate(UIComponent uiComponent)
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, BundleType.UIEmail);
            if (ui == null)
            {
                ui = EX.CreateUI<UIEmailComponent>(this, BundleType.UIEmail);
            }
            await ETTask.CompletedTask;
            return ui;
        }

        public override void OnRemove(UIComponent uiComponent)
        {
            // Only the bundle is released here, because the registry then disposes the UI entity,
            // which destroys its prefab.
            SingleInstance<ResCache>.Instance.UnBundle(BundleType.UIEmail);
        }
    }

    public class UIEmailComponentAwakeSystem : AwakeSystem<UIEmailComponent>
    {
        public override void Awake(UIEmailComponent self)
        {
            // The prefab's transform is stored before the component's own Awake runs, so that
            // Awake can reach it.
            self.transform = self.GetParent<UI>().GameObject.transform;
            self.Awake();
        }
    }

    /// <summary>
    /// Puts pushed mail into the mailbox cache.
    /// </summary>
    public class EmailMessageEvent : AEvent<ET.EventType.EmailMessageEvent>
    {
        protected override async ETTask RunAsync(ET.EventType.EmailMessageEvent a)
        {
            SingleInstance<EmailCache>.Instance.Add(a.data);
            await ETTask.CompletedTask;
        }
    }
}
