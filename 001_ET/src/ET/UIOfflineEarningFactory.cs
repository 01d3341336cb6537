/*
 * Static entry points for the offline-earnings dialog. Show creates the UIOfflineEarnings UI on
 * first use, reuses it afterwards, and shows it; Hide closes it only if it exists and does not
 * destroy it.
 */
using System;

namespace ET
{
    public class UIOfflineEarningFactory
    {
        /// <summary>
        /// This is async void, so on first use the call returns before creation finishes, and
        /// callers cannot await it.
        /// </summary>
        public static async void Show()
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, "UIOfflineEarnings");

            if (ui == null)
            {
                ui = await UIComponentSystem.Create(UIComponent.Instance, "UIOfflineEarnings", true);
            }
            ui.GetComponent<UIOfflineEarningComponent>().Show();
        }
        public static void Hide()
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, "UIOfflineEarnings");
            if (ui == null)
            {
                return;
            }
            ui.GetComponent<UIOfflineEarningComponent>().Close();
        }
    }
}
