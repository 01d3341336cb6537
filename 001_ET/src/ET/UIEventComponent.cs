/*
 * Indexes the UI at awake. Each UILayerScript under /Global/UI, inactive ones included, becomes a
 * layer transform keyed by its UILayer. Each type carrying UIEventAttribute becomes a handler
 * instance keyed by the attribute's UIType.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ET
{
	/// <summary>
	/// The layer objects under /Global/UI and the screen handlers by name.
	/// </summary>
	public class UIEventComponent : Entity
	{
		public static UIEventComponent Instance;

		public Dictionary<UILayer, Transform> UILayers = new Dictionary<UILayer, Transform>();

		public Dictionary<string, AUIEvent> UIEvents = new Dictionary<string, AUIEvent>();
	}

	[ObjectSystem]
	public class UIEventComponentAwakeSystem : AwakeSystem<UIEventComponent>
	{
		public override void Awake(UIEventComponent self)
		{
			UIEventComponent.Instance = self;
			foreach (UILayerScript layer in GameObject.Find("/Global/UI").GetComponentsInChildren<UILayerScript>(true))
			{
				self.UILayers[layer.UILayer] = layer.transform;
			}
			foreach (Type type in Game.EventSystem.GetTypes(typeof(UIEventAttribute)))
			{
				UIEventAttribute attribute = (UIEventAttribute)type.GetCustomAttributes(typeof(UIEventAttribute), false)[0];
				// A later type with the same UIType replaces the earlier entry, and CreateInstance
				// needs a public parameterless constructor.
				self.UIEvents[attribute.UIType] = (AUIEvent)Activator.CreateInstance(type);
			}
		}
	}
}
