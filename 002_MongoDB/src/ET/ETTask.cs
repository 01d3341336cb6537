using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace ET
{
	/// <summary>
	/// An awaitable that is its own awaiter. Its continuation runs at once, on the thread that completes it.
	/// </summary>
	[AsyncMethodBuilder(typeof(ETAsyncTaskMethodBuilder))]
	public class ETTask: ICriticalNotifyCompletion
	{
		public static ETTask CompletedTask { get; } = new ETTask { IsCompleted = true };

		private Action continuation;
		private ExceptionDispatchInfo exception;

		public bool IsCompleted { get; private set; }

		/// <summary>
		/// No pool here: every task is new.
		/// </summary>
		public static ETTask Create(bool fromPool = false)
		{
			return new ETTask();
		}

		public ETTask GetAwaiter()
		{
			return this;
		}

		public void GetResult()
		{
			this.exception?.Throw();
		}

		public void SetResult()
		{
			this.Complete(null);
		}

		public void SetException(Exception e)
		{
			this.Complete(ExceptionDispatchInfo.Capture(e));
		}

		private void Complete(ExceptionDispatchInfo e)
		{
			this.exception = e;
			this.IsCompleted = true;
			Action c = this.continuation;
			this.continuation = null;
			c?.Invoke();
		}

		public void OnCompleted(Action action)
		{
			this.continuation = action;
		}

		public void UnsafeOnCompleted(Action action)
		{
			this.continuation = action;
		}

		/// <summary>
		/// Fire and forget: an exception is logged.
		/// </summary>
		public void Coroutine()
		{
			this.InnerCoroutine().Coroutine();
		}

		private async ETVoid InnerCoroutine()
		{
			await this;
		}
	}

	[AsyncMethodBuilder(typeof(ETAsyncTaskMethodBuilder<>))]
	public class ETTask<T>: ICriticalNotifyCompletion
	{
		private Action continuation;
		private ExceptionDispatchInfo exception;
		private T value;

		public bool IsCompleted { get; private set; }

		public static ETTask<T> Create(bool fromPool = false)
		{
			return new ETTask<T>();
		}

		public ETTask<T> GetAwaiter()
		{
			return this;
		}

		public T GetResult()
		{
			this.exception?.Throw();
			return this.value;
		}

		public void SetResult(T result)
		{
			this.value = result;
			this.Complete(null);
		}

		public void SetException(Exception e)
		{
			this.Complete(ExceptionDispatchInfo.Capture(e));
		}

		private void Complete(ExceptionDispatchInfo e)
		{
			this.exception = e;
			this.IsCompleted = true;
			Action c = this.continuation;
			this.continuation = null;
			c?.Invoke();
		}

		public void OnCompleted(Action action)
		{
			this.continuation = action;
		}

		public void UnsafeOnCompleted(Action action)
		{
			this.continuation = action;
		}

		public void Coroutine()
		{
			this.InnerCoroutine().Coroutine();
		}

		private async ETVoid InnerCoroutine()
		{
			await this;
		}
	}

	/// <summary>
	/// The return type of a fire-and-forget async method: an exception in it is logged.
	/// </summary>
	[AsyncMethodBuilder(typeof(AsyncETVoidMethodBuilder))]
	public struct ETVoid
	{
		public void Coroutine()
		{
		}
	}
}
