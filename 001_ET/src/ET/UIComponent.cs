using System.Collections.Generic;

namespace ET
{
	/// <summary>
	/// The open screens by name.
	/// </summary>
	public class UIComponent : Entity
	{
		public static UIComponent Instance;

		public Dictionary<string, UI> UIs = new Dictionary<string, UI>();
	}

	[ObjectSystem]
	public class UIComponentAwakeSystem : AwakeSystem<UIComponent>
	{
		public override void Awake(UIComponent self)
		{
			UIComponent.Instance = self;
		}
	}

	public static class UIComponentSystem
	{
		/// <summary>
		/// The open screen of that name, or null.
		/// </summary>
		public static UI Get(this UIComponent self, string name)
		{
			self.UIs.TryGetValue(name, out UI ui);
			return ui;
		}

		/// <summary>
		/// Opens the screen through its [UIEvent(name)] handler, once: an open screen is returned as it is.
		/// The callers always pass true; what the flag meant is not visible in the code.
		/// </summary>
		public static async ETTask<UI> Create(this UIComponent self, string name, bool single = true)
		{
			UI ui = self.Get(name);
			if (ui == null)
			{
				ui = await UIEventComponent.Instance.UIEvents[name].OnCreate(self);
				self.UIs[name] = ui;
			}
			return ui;
		}

		/// <summary>
		/// Closes the screen: the entry goes first, because a handler's OnRemove may call Remove again.
		/// </summary>
		public static void Remove(this UIComponent self, string name)
		{
			if (!self.UIs.Remove(name, out UI ui))
			{
				return;
			}
			UIEventComponent.Instance.UIEvents[name].OnRemove(self);
			ui.Dispose();
		}
	}
}
