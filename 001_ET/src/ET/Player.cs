using UnityEngine;

namespace ET
{
	/// <summary>
	/// An entity over one map role object (visitor, villager, thief, mammon); the role components hang off it.
	/// </summary>
	public class Player : Entity
	{
		public GameObject GameObject;
	}

	[ObjectSystem]
	public class PlayerAwakeSystem : AwakeSystem<Player, GameObject>
	{
		public override void Awake(Player self, GameObject gameObject)
		{
			self.GameObject = gameObject;
		}
	}
}
