using System;
using System.Collections.Generic;

namespace ET
{
	/// <summary>
	/// A node of the game tree: children, and components (one per type). Its awake system runs when it is added, its
	/// update systems each frame while it lives, its destroy systems when it is disposed.
	/// </summary>
	public class Entity: IDisposable
	{
		private readonly List<Entity> children = new List<Entity>();
		private readonly Dictionary<Type, Entity> components = new Dictionary<Type, Entity>();

		public long Id { get; set; }

		public Entity Parent { get; private set; }

		public bool IsDisposed { get; private set; }

		public T GetParent<T>() where T: Entity
		{
			return this.Parent as T;
		}

		public K GetComponent<K>() where K: Entity
		{
			this.components.TryGetValue(typeof(K), out Entity component);
			return component as K;
		}

		public K AddComponent<K>(bool isFromPool = false) where K: Entity
		{
			return this.Add<K>(true, Type.EmptyTypes);
		}

		public K AddComponent<K, P1>(P1 p1, bool isFromPool = false) where K: Entity
		{
			return this.Add<K>(true, new[] { typeof(P1) }, p1);
		}

		public K AddComponent<K, P1, P2>(P1 p1, P2 p2, bool isFromPool = false) where K: Entity
		{
			return this.Add<K>(true, new[] { typeof(P1), typeof(P2) }, p1, p2);
		}

		public T AddChild<T, A>(A a, bool isFromPool = false) where T: Entity
		{
			return this.Add<T>(false, new[] { typeof(A) }, a);
		}

		private T Add<T>(bool isComponent, Type[] argTypes, params object[] args) where T: Entity
		{
			T entity = Activator.CreateInstance<T>();
			if (isComponent)
			{
				this.components.Add(typeof(T), entity);
			}
			else
			{
				this.children.Add(entity);
			}
			entity.Parent = this;
			entity.Id = Game.Worker.nextId();
			Game.EventSystem.Awake(entity, argTypes, args);
			return entity;
		}

		/// <summary>
		/// Children and components first, then the destroy systems; then it leaves its parent.
		/// </summary>
		public virtual void Dispose()
		{
			if (this.IsDisposed)
			{
				return;
			}
			this.IsDisposed = true;
			foreach (Entity child in this.children.ToArray())
			{
				child.Dispose();
			}
			foreach (Entity component in new List<Entity>(this.components.Values))
			{
				component.Dispose();
			}
			Game.EventSystem.Destroy(this);
			if (this.Parent != null)
			{
				if (this.Parent.components.GetValueOrDefault(this.GetType()) == this)
				{
					this.Parent.components.Remove(this.GetType());
				}
				this.Parent.children.Remove(this);
				this.Parent = null;
			}
		}
	}

	public sealed class Scene: Entity
	{
	}
}
