/*
 * Shows the synthesis screen, creating it first if needed. Hides it by passing two optional
 * callbacks to its Close method; Hide does nothing when the UI does not exist.
 */
using UnityEngine;

namespace ET
{
    public class UISynthesisFactory
    {
        /// <summary>
        /// Declared async void, so callers cannot await its completion or catch its exceptions.
        /// </summary>
        public static async void Show()
        {
            UI ui = UIComponent.Instance.Get("UISynthesis");

            if (ui == null)
            {
                ui = await UIComponent.Instance.Create("UISynthesis", true);
            }
            ui.GetComponent<UISynthesisComponent>().Show();
        }

        public static void Hide(System.Action HandoffShowEndAction = null, System.Action HandoffHidEndAction = null)
        {
            UI ui = UIComponent.Instance.Get("UISynthesis");
            if (ui == null) return;
            ui.GetComponent<UISynthesisComponent>().Close(HandoffShowEndAction, HandoffHidEndAction);
        }
    }
}
