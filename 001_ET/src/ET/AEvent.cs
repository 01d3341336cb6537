using System;

namespace ET
{
	/// <summary>
	/// A handler of the event A, found by its base type.
	/// </summary>
	public abstract class AEvent<A>: IEvent where A: struct
	{
		public Type GetEventType()
		{
			return typeof(A);
		}

		protected abstract ETTask RunAsync(A a);

		public void Handle(A a)
		{
			this.RunAsync(a).Coroutine();
		}
	}
}
