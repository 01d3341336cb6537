/*
 * Static entry points for the stats panel. Show fetches the UI or awaits its creation and then
 * shows it. Hide closes the panel only if it already exists and does nothing otherwise.
 */
namespace ET
{
    public class UIBuildingStatsFactory
    {
        public static async void Show()
        {
            UI ui = UIComponent.Instance.Get("UIBuildingStats");
            
            if (ui == null)
            {
                ui = await UIComponent.Instance.Create("UIBuildingStats");
            }
            
            ui.GetComponent<UIBuildingStatsComponent>().Show();
        }

        public static void Hide( )
        {
            UI ui = UIComponent.Instance.Get("UIBuildingStats");
            if (ui == null)
            {
                return;
            }
            ui.GetComponent<UIBuildingStatsComponent>().Close();
        }
    }
}
