/*
 * Base classes that turn a typed lifecycle hook into the untyped form the event system calls.
 * Type() names the entity type a system serves, and SystemType() names the hook interface it
 * fills. Run casts the object and forwards it to the abstract method a subclass overrides, with
 * zero, one or two awake arguments.
 */
using System;

namespace ET
{
	/// <summary>
	/// Marks a system class (the event system registers systems with or without it).
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class ObjectSystemAttribute: Attribute
	{
	}

	public abstract class AwakeSystem<T>: IAwakeSystem
	{
		public Type Type()
		{
			return typeof(T);
		}

		public Type SystemType()
		{
			return typeof(IAwakeSystem);
		}

		public void Run(object o)
		{
			// The cast throws InvalidCastException when the object is not a T, so a system must
			// only be run on entities of its own Type().
			this.Awake((T)o);
		}

		public abstract void Awake(T self);
	}

	public abstract class AwakeSystem<T, A>: IAwakeSystem<A>
	{
		public Type Type()
		{
			return typeof(T);
		}

		public Type SystemType()
		{
			return typeof(IAwakeSystem<A>);
		}

		public void Run(object o, A a)
		{
			this.Awake((T)o, a);
		}

		public abstract void Awake(T self, A a);
	}

	public abstract class AwakeSystem<T, A, B>: IAwakeSystem<A, B>
	{
		public Type Type()
		{
			return typeof(T);
		}

		public Type SystemType()
		{
			return typeof(IAwakeSystem<A, B>);
		}

		public void Run(object o, A a, B b)
		{
			this.Awake((T)o, a, b);
		}

		public abstract void Awake(T self, A a, B b);
	}

	public abstract class UpdateSystem<T>: IUpdateSystem
	{
		public Type Type()
		{
			return typeof(T);
		}

		public Type SystemType()
		{
			return typeof(IUpdateSystem);
		}

		public void Run(object o)
		{
			this.Update((T)o);
		}

		public abstract void Update(T self);
	}

	public abstract class DestroySystem<T>: IDestroySystem
	{
		public Type Type()
		{
			return typeof(T);
		}

		public Type SystemType()
		{
			return typeof(IDestroySystem);
		}

		public void Run(object o)
		{
			this.Destroy((T)o);
		}

		public abstract void Destroy(T self);
	}
}
