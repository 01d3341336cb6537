/*
 * Static entry points that open and close the active-task panel.
 */
using UnityEngine;

namespace ET
{
    public class UIActiveTaskFactory
    {

        /// <summary>
        /// Creates the UI through UIComponent on first use and then shows it. It is async void, so
        /// callers do not wait for the panel to load.
        /// </summary>
        public static async void Show()
        {
            UI ui = UIComponent.Instance.Get(BundleType.UIActiveTask);
            if (ui == null)
                ui = await  UIComponent.Instance.Create(BundleType.UIActiveTask, true);
            UIActiveTaskComponent encyclopedia = ui.GetComponent<UIActiveTaskComponent>();
                encyclopedia.Show();
        }

        /// <summary>
        /// Does nothing if the panel was never created.
        /// </summary>
        public static void Hide()
        {
            UI ui = UIComponent.Instance.Get(BundleType.UIActiveTask);
            if (ui == null)
                return;
            UIActiveTaskComponent encyclopedia = ui.GetComponent<UIActiveTaskComponent>();
            encyclopedia.Close();
        }
    }
}
