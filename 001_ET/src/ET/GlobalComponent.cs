using UnityEngine;

namespace ET
{
	/// <summary>
	/// The scene roots: /Global and its UI root /Global/UI.
	/// </summary>
	public class GlobalComponent : Entity
	{
		public static GlobalComponent Instance;

		public Transform Global;

		public Transform UI;
	}

	[ObjectSystem]
	public class GlobalComponentAwakeSystem : AwakeSystem<GlobalComponent>
	{
		public override void Awake(GlobalComponent self)
		{
			GlobalComponent.Instance = self;
			self.Global = GameObject.Find("/Global").transform;
			self.UI = GameObject.Find("/Global/UI").transform;
		}
	}
}
