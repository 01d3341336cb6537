using System;
using System.Collections.Generic;
using System.Reflection;

namespace ET
{
	/// <summary>
	/// Finds the systems and event handlers among the hotfix types and runs them.
	/// </summary>
	public class EventSystem
	{
		private static readonly Type[] awakeTypes = { typeof(IAwakeSystem), typeof(IAwakeSystem<>), typeof(IAwakeSystem<,>), typeof(IAwakeSystem<,,>), typeof(IAwakeSystem<,,,>) };

		private readonly List<Type> types = new List<Type>();
		private readonly Dictionary<Type, List<ISystemType>> systems = new Dictionary<Type, List<ISystemType>>();
		private readonly Dictionary<Type, List<IEvent>> events = new Dictionary<Type, List<IEvent>>();
		private readonly List<Entity> ticked = new List<Entity>();

		/// <summary>
		/// Registers (anew) every system, with or without [ObjectSystem], and every event handler of these types.
		/// </summary>
		public void Add(Type[] types)
		{
			this.types.Clear();
			this.systems.Clear();
			this.events.Clear();
			this.types.AddRange(types);
			foreach (Type type in types)
			{
				if (type.IsAbstract || type.IsGenericTypeDefinition)
				{
					continue;
				}
				if (typeof(ISystemType).IsAssignableFrom(type))
				{
					ISystemType system = (ISystemType)Activator.CreateInstance(type);
					this.Systems(system.Type()).Add(system);
				}
				if (typeof(IEvent).IsAssignableFrom(type))
				{
					IEvent handler = (IEvent)Activator.CreateInstance(type);
					if (!this.events.TryGetValue(handler.GetEventType(), out List<IEvent> handlers))
					{
						this.events[handler.GetEventType()] = handlers = new List<IEvent>();
					}
					handlers.Add(handler);
				}
			}
		}

		public List<Type> GetTypes(Type attributeType)
		{
			return this.types.FindAll(type => type.IsDefined(attributeType, false));
		}

		private List<ISystemType> Systems(Type type)
		{
			if (!this.systems.TryGetValue(type, out List<ISystemType> list))
			{
				this.systems[type] = list = new List<ISystemType>();
			}
			return list;
		}

		private static void Run(ISystemType system, params object[] args)
		{
			system.SystemType().GetMethod("Run").Invoke(system, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		/// <summary>
		/// Runs the awake system whose argument types take these (declared) argument types, then has the entity ticked
		/// if it has update systems.
		/// </summary>
		public void Awake(Entity entity, Type[] argTypes, object[] args)
		{
			foreach (ISystemType system in this.Systems(entity.GetType()))
			{
				if (Takes(system.SystemType(), argTypes))
				{
					object[] all = new object[args.Length + 1];
					all[0] = entity;
					args.CopyTo(all, 1);
					Run(system, all);
					break;
				}
			}
			if (this.Systems(entity.GetType()).Exists(s => s is IUpdateSystem || s is ILateUpdateSystem))
			{
				this.ticked.Add(entity);
			}
		}

		private static bool Takes(Type systemType, Type[] argTypes)
		{
			if ((systemType.IsGenericType ? systemType.GetGenericTypeDefinition() : systemType) != awakeTypes[argTypes.Length])
			{
				return false;
			}
			Type[] declared = systemType.GetGenericArguments();
			for (int i = 0; i < argTypes.Length; i++)
			{
				if (!declared[i].IsAssignableFrom(argTypes[i]))
				{
					return false;
				}
			}
			return true;
		}

		public void Destroy(Entity entity)
		{
			this.ticked.Remove(entity);
			foreach (ISystemType system in this.Systems(entity.GetType()))
			{
				if (system is IDestroySystem destroy)
				{
					destroy.Run(entity);
				}
			}
		}

		/// <summary>
		/// Runs the update systems of the live entities once (each frame); an exception is logged.
		/// </summary>
		public void Update()
		{
			this.Tick<IUpdateSystem>((system, entity) => system.Run(entity));
		}

		public void LateUpdate()
		{
			this.Tick<ILateUpdateSystem>((system, entity) => system.Run(entity));
		}

		private void Tick<S>(Action<S, Entity> run) where S: class
		{
			foreach (Entity entity in this.ticked.ToArray())
			{
				foreach (ISystemType system in this.Systems(entity.GetType()))
				{
					if (!(system is S tick) || entity.IsDisposed)
					{
						continue;
					}
					try
					{
						run(tick, entity);
					}
					catch (Exception e)
					{
						Log.Error(e);
					}
				}
			}
		}

		/// <summary>
		/// Runs the AEvent&lt;T&gt; handlers, each as a coroutine.
		/// </summary>
		public void Publish<T>(T a) where T: struct
		{
			if (this.events.TryGetValue(typeof(T), out List<IEvent> handlers))
			{
				foreach (AEvent<T> handler in handlers)
				{
					handler.Handle(a);
				}
			}
		}
	}
}
