using System.Collections.Generic;
using UnityEngine;

namespace ET
{
	/// <summary>
	/// The map roles by id.
	/// </summary>
	public class PlayerComponent : Entity
	{
		public static PlayerComponent Instance;

		public Dictionary<long, Player> players = new Dictionary<long, Player>();

		public void Add(Player player)
		{
			this.players[player.Id] = player;
		}

		public Player Get(long id)
		{
			this.players.TryGetValue(id, out Player player);
			return player;
		}

		/// <summary>
		/// Takes the role out and destroys its object.
		/// </summary>
		public void Remove(long id)
		{
			UnityEngine.Object.Destroy(this.OnlyRemoveId(id));
		}

		/// <summary>
		/// Takes the role out and disposes its entity, but keeps its object and returns it (null when absent), for reuse.
		/// </summary>
		public GameObject OnlyRemoveId(long id)
		{
			if (!this.players.Remove(id, out Player player))
			{
				return null;
			}
			player.Dispose();
			return player.GameObject;
		}

		public void RemoveAll()
		{
			foreach (long id in new List<long>(this.players.Keys))
			{
				this.Remove(id);
			}
		}
	}

	[ObjectSystem]
	public class PlayerComponentAwakeSystem : AwakeSystem<PlayerComponent>
	{
		public override void Awake(PlayerComponent self)
		{
			PlayerComponent.Instance = self;
		}
	}
}
