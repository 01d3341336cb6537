using UnityEngine;

namespace ET
{
	/// <summary>
	/// An entity over a world-scene object (a building, a sound object), so components can hang off it.
	/// </summary>
	public class World : Entity
	{
		public GameObject GameObject;
	}

	[ObjectSystem]
	public class WorldAwakeSystem : AwakeSystem<World, GameObject>
	{
		public override void Awake(World self, GameObject gameObject)
		{
			self.GameObject = gameObject;
		}
	}
}
