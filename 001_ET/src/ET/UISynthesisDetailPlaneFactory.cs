namespace ET
{
    public class UISynthesisDetailPlaneFactory
    {
        /// <summary>
        /// Creates the UI on first use and reuses it afterwards. Being async void, callers cannot
        /// await it or catch its exceptions.
        /// </summary>
        public static async void Show(long lid)
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, "UISynthesisDetailPlane") ?? 
                    await UIComponentSystem.Create(UIComponent.Instance, "UISynthesisDetailPlane", true);
            ui.GetComponent<UISynthesisDetailPlaneComponent>().Show(lid);
        }
    
        /// <summary>
        /// Does nothing when the plane has never been created.
        /// </summary>
        public static void Hide()
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, "UISynthesisDetailPlane");
            if (ui == null)
            {
                return;
            }
            ui.GetComponent<UISynthesisDetailPlaneComponent>().Close();
        }
    }
}
