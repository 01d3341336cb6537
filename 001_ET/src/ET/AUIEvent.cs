using System;

namespace ET
{
	/// <summary>
	/// Marks the handler that opens and closes the screen of that name.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class UIEventAttribute : Attribute
	{
		public string UIType { get; }

		public UIEventAttribute(string uiType)
		{
			this.UIType = uiType;
		}
	}

	public abstract class AUIEvent
	{
		public abstract ETTask<UI> OnCreate(UIComponent uiComponent);

		public abstract void OnRemove(UIComponent uiComponent);
	}
}
