using System;
using System.Collections.Concurrent;
using System.Threading;

namespace ET
{
	/// <summary>
	/// Continuations posted from any thread run on the main thread, at the next Update (each frame).
	/// </summary>
	public class ThreadSynchronizationContext: SynchronizationContext
	{
		public static ThreadSynchronizationContext Instance { get; } = new ThreadSynchronizationContext();

		private readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();

		public void Update()
		{
			Run(this.queue);
		}

		public override void Post(SendOrPostCallback callback, object state)
		{
			this.PostNext(() => callback(state));
		}

		public void PostNext(Action action)
		{
			this.queue.Enqueue(action);
		}

		/// <summary>
		/// Runs what is queued now; what these actions queue waits for the next call.
		/// </summary>
		internal static void Run(ConcurrentQueue<Action> queue)
		{
			for (int n = queue.Count; n > 0 && queue.TryDequeue(out Action action); n--)
			{
				try
				{
					action();
				}
				catch (Exception e)
				{
					Log.Error(e);
				}
			}
		}
	}

	public static class Loom
	{
		private static readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();

		public static void RunAsync(Action action)
		{
			ThreadPool.QueueUserWorkItem(_ =>
			{
				try
				{
					action();
				}
				catch (Exception e)
				{
					Log.Error(e);
				}
			});
		}

		public static void QueueOnMainThread(Action action)
		{
			queue.Enqueue(action);
		}

		/// <summary>
		/// Called on the main thread each frame.
		/// </summary>
		public static void Update()
		{
			ThreadSynchronizationContext.Run(queue);
		}
	}
}
