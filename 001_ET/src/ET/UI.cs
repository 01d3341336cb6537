using UnityEngine;

namespace ET
{
	/// <summary>
	/// A screen or item: the entity that owns one instantiated prefab. Disposing it destroys the prefab.
	/// </summary>
	public class UI : Entity
	{
		public GameObject GameObject;

		public override void Dispose()
		{
			if (this.IsDisposed)
			{
				return;
			}
			base.Dispose();
			UnityEngine.Object.Destroy(this.GameObject);
		}
	}

	[ObjectSystem]
	public class UIAwakeSystem : AwakeSystem<UI, GameObject>
	{
		public override void Awake(UI self, GameObject gameObject)
		{
			self.GameObject = gameObject;
		}
	}
}
