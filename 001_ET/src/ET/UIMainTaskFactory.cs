/*
 * Static entry points for the main-task panel. Show reuses or creates the UIMainTask UI and then
 * calls the component's Show; Hide closes it only if it already exists, leaving the instance alive
 * for the next Show.
 */
using System;

namespace ET
{
    public class UIMainTaskFactory
    {
        /// <summary>
        /// This is async void, so callers cannot await it; pass showEndAction to act when the
        /// slide-in ends.
        /// </summary>
        public static async void Show(Action showEndAction = null)
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, "UIMainTask");

            if (ui == null)
            {
                ui = await UIComponentSystem.Create(UIComponent.Instance, "UIMainTask", true);
            }
            ui.GetComponent<UIMainTaskComponent>().Show(showEndAction);
        }
        public static void Hide()
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, "UIMainTask");
            if (ui == null)
            {
                return;
            }
            ui.GetComponent<UIMainTaskComponent>().Close();
        }
    }
}
