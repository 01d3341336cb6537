/*
 * Static entry points for the collection screen: Show creates the UI on first use and then shows
 * it, while Hide does nothing until the UI exists.
 */
namespace ET
{
	public class UICollectionFactory
	{
		public static async void Show()
		{
			UI ui = UIComponentSystem.Get(UIComponent.Instance, "UICollection") ??
			        await UIComponentSystem.Create(UIComponent.Instance, "UICollection", true);

			ui.GetComponent<UICollectionComponent>().Show();
		}

		public static void Hide()
		{
			UI ui = UIComponentSystem.Get(UIComponent.Instance, "UICollection");

			if (ui == null)
			{
				return;
			}

			ui.GetComponent<UICollectionComponent>().Close();

		}

	}
}
