/*
 * Opens and closes the task popup by looking it up under the "UIBuilderUnlock" key and creating it
 * on first use.
 */
using ClientProtocol;
using System.Collections.Generic;
using UnityEngine;

namespace ET
{
    public class UIBuildingUnlockFactory
    {
        /// <summary>
        /// By default the type is 建筑 and the task id is -1. For building tasks, UpdateInfo replaces
        /// the id with the user's real task id.
        /// </summary>
        public async static void Show(long buildingId, SynthesisTaskType taskType = SynthesisTaskType.建筑, long taskId = -1)
        {
            var ui = UIComponentSystem.Get(UIComponent.Instance, "UIBuilderUnlock");
            if (ui == null)
            {
                // The popup is created only if it is missing, so repeated calls reuse the same
                // instance and just refresh its contents.
                ui = await UIComponentSystem.Create(UIComponent.Instance, "UIBuilderUnlock",true);
            }

            ui.GetComponent<UIBuildingUnlockComponent>().Show(buildingId, taskType, taskId);

        }
        public static void Hide()
        {
            var ui = UIComponentSystem.Get(UIComponent.Instance, "UIBuilderUnlock");
            if (ui == null)
            {
                return;
            }

            // Close starts the exit tween, and the UI is removed and its bundle unloaded right
            // after, in the same call.
            ui.GetComponent<UIBuildingUnlockComponent>().Close();

            UIComponentSystem.Remove(UIComponent.Instance, "UIBuilderUnlock");
            SingleInstance<ResCache>.Instance.UnBundle("UIBuilderUnlock");
        }
    }
}
