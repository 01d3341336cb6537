/*
 * Static entry points that open the add-currency panel for a given currency type and close it
 * again.
 */
using ClientProtocol;
using UnityEngine;

namespace ET
{
    public class UIAddCurrencyFactory
    {

        /// <summary>
        /// Creates the UI on first use and then shows it for the type. It is async void, so callers
        /// do not wait for the load.
        /// </summary>
        public static async void Show(ConsumptionType type)
        {
            UI ui = UIComponent.Instance.Get(BundleType.UIAddCurrency);
            if (ui == null)
                ui = await  UIComponent.Instance.Create(BundleType.UIAddCurrency, true);
            UIAddCurrencyComponent encyclopedia = ui.GetComponent<UIAddCurrencyComponent>();
                encyclopedia.Show(type);
        }

        /// <summary>
        /// Returns without effect when the panel has not been created. Claims and purchases call it
        /// after a success.
        /// </summary>
        public static void Hide()
        {
            UI ui = UIComponent.Instance.Get(BundleType.UIAddCurrency);
            if (ui == null)
                return;
            UIAddCurrencyComponent encyclopedia = ui.GetComponent<UIAddCurrencyComponent>();
            encyclopedia.Close();
        }
    }
}
