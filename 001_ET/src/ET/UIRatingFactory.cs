namespace ET
{

    public class UIRatingFactory
    {
        public static async void Show(System.Action showEndAction=null)
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, "UIRating");
            if (ui == null)
            {
                ui = await UIComponentSystem.Create(UIComponent.Instance, "UIRating", true);
            }

            ui.GetComponent<UIRatingComponent>().Show(showEndAction);
        }

        public static void Hide()
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, "UIRating");
            if (ui == null)
            {
                return;
            }

            ui.GetComponent<UIRatingComponent>().Close();
        }
    }
}
