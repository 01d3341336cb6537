/*
 * Awake system contracts with zero to four typed arguments, each passed to Run after the target
 * object.
 */
namespace ET
{
	public interface IAwakeSystem: ISystemType
	{
		/// <summary>
		/// The target is passed as object, so each implementation casts it to the type it handles.
		/// </summary>
		void Run(object o);
	}

	public interface IAwakeSystem<A>: ISystemType
	{
		void Run(object o, A a);
	}

	public interface IAwakeSystem<A, B>: ISystemType
	{
		void Run(object o, A a, B b);
	}

	public interface IAwakeSystem<A, B, C>: ISystemType
	{
		void Run(object o, A a, B b, C c);
	}

	public interface IAwakeSystem<A, B, C, D>: ISystemType
	{
		void Run(object o, A a, B b, C c, D d);
	}
}
