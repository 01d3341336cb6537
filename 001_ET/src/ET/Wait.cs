using UnityEngine;

namespace ET
{
	/// <summary>
	/// The busy overlay (bundle UIWait): one instance on the top layer, shown and hidden.
	/// </summary>
	public static class Wait
	{
		private static GameObject gameObject;

		public static void Show()
		{
			if (gameObject == null)
			{
				gameObject = EX.CreatePrefab(Game.Scene, BundleType.UIWait);
				gameObject.transform.SetParent(UIEventComponent.Instance.UILayers[UILayer.Top], false);
			}
			gameObject.SetActive(true);
		}

		public static void Hide()
		{
			if (gameObject != null)
			{
				gameObject.SetActive(false);
			}
		}
	}
}
