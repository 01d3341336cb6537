/*
 * Hooks UIWorldComponent into the entity system's awake, destroy and update callbacks. Awake sets
 * the transform and the static Instance before the component's own Awake runs, so that code can
 * use both.
 */
using UnityEngine;

namespace ET
{
	[ObjectSystem]
	public class UIWorldAwake: AwakeSystem<UIWorldComponent>
	{
		public override void Awake(UIWorldComponent self)
		{
			self.transform = self.GetParent<UI>().GameObject.transform;
			UIWorldComponent.Instance = self;
			self.Awake();
		}
	}

	[ObjectSystem]
	public class UIWorldDestroy: DestroySystem<UIWorldComponent>
	{
		public override void Destroy(UIWorldComponent self)
		{
			self.Destroy();
		}
	}

	[ObjectSystem]
	public class UIWorldUpdate: UpdateSystem<UIWorldComponent>
	{
		public override void Update(UIWorldComponent self)
		{
			self.Update();
		}
	}
}
