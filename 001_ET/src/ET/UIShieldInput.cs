using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace ET
{
    public static class UIShieldInput
    {
        public static async void Show()
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, "UIShieldInput");
            if (ui == null)
            {
                ui = await UIComponentSystem.Create(UIComponent.Instance, "UIShieldInput", true);
            }

            ui.GetComponent<UIShieldInputComponent>().Show();
        }
        private static async ETTask AsyncShow()//异步，解决显示完就立马隐藏的bug
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, "UIShieldInput");
            if (ui == null)
            {
                ui = await UIComponentSystem.Create(UIComponent.Instance, "UIShieldInput", true);
            }

            UIShieldInputComponent uicom = ui.GetComponent<UIShieldInputComponent>();
            await TimerComponent.Instance.WaitFrameAsync();
            uicom.Show();
        }
        public static void HIde()
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, "UIShieldInput");
            if (ui == null)
            {
                return;
            }
            ui.GetComponent<UIShieldInputComponent>().Hide();
        }
    }
}
