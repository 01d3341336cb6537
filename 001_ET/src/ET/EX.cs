using UnityEngine;
using UnityEngine.UI;

namespace ET
{
	/// <summary>
	/// Asset and prefab helpers; the owner argument (a scene, entity or handler) only gives the call its form.
	/// </summary>
	public static class EX
	{
		public static T GetBundle<T>(this object self, string name) where T : UnityEngine.Object
		{
			return ResCache.Instance.Get(name, typeof(T)) as T;
		}

		public static async ETTask<T> GetBundleAsync<T>(this object self, string name) where T : UnityEngine.Object
		{
			await ResCache.Instance.LoadAsync(name.StringToAB());
			return self.GetBundle<T>(name);
		}

		/// <summary>
		/// An instance of the prefab, named like it, under /Global/UI/UILayer (the screens' layer); callers that
		/// want it elsewhere move it.
		/// </summary>
		public static GameObject CreatePrefab(this object self, string name)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(self.GetBundle<GameObject>(name));
			gameObject.name = name;
			Transform ui = GlobalComponent.Instance.UI;
			gameObject.transform.SetParent(ui.Find("UILayer") ?? ui, false);
			return gameObject;
		}

		/// <summary>
		/// The prefab as a UI under the scene, with a T component whose awake system wires it.
		/// </summary>
		public static UI CreateUI<T>(this object self, string name) where T : Entity
		{
			UI ui = Game.Scene.AddChild<UI, GameObject>(self.CreatePrefab(name));
			ui.AddComponent<T>();
			return ui;
		}

		public static void RemoveChildren(this Transform self)
		{
			for (int i = self.childCount - 1; i >= 0; i--)
			{
				UnityEngine.Object.Destroy(self.GetChild(i).gameObject);
			}
		}

		/// <summary>
		/// There are no fonts here: each character is taken as wide as the font size.
		/// </summary>
		public static float CatTextWidth(this object self, Text text)
		{
			return text.text.Length * text.fontSize;
		}
	}
}
