/*
 * Registered under the UIBuildingStats key so that UIComponent can build that panel. OnCreate
 * returns an existing UI if one is found and otherwise falls back to EX.CreateUI with the stats
 * component. OnRemove unbundles the panel's resources.
 */
namespace ET
{
    [UIEvent("UIBuildingStats")]
    public class UIBuildingStatsEvent : AUIEvent
    {
        public override async ETTask<UI> OnCreate(UIComponent uiComponent)
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, "UIBuildingStats");
            if (ui == null)
            {
                ui = EX.CreateUI<UIBuildingStatsComponent>(this, "UIBuildingStats");
            }
            
            await ETTask.CompletedTask;
            return ui;
        }

        public override void OnRemove(UIComponent uiComponent)
        {
            SingleInstance<ResCache>.Instance.UnBundle("UIBuildingStats");
        }
    }
}
