using System;

namespace ET
{
	public static class Game
	{
		private static Scene scene;
		private static EventSystem eventSystem;

		/// <summary>
		/// The root entity, made on first use (and again after it was disposed).
		/// </summary>
		public static Scene Scene => scene == null || scene.IsDisposed ? scene = new Scene() : scene;

		public static EventSystem EventSystem => eventSystem ??= new EventSystem();

		public static class Worker
		{
			public static long nextId()
			{
				return global::Game.Worker.nextId();
			}
		}

		/// <summary>
		/// Every button under the transform also calls onTouch when it is touched (the callers play the button sound).
		/// </summary>
		public static void GetChildAllToTouchFunc(this UnityEngine.Transform transform, Action onTouch)
		{
			foreach (UnityEngine.UI.Button button in transform.gameObject.GetComponentsInChildren<UnityEngine.UI.Button>(true))
			{
				button.onClick.AddListener(onTouch.Invoke);
			}
		}
	}
}

namespace Game
{
	public static class Worker
	{
		private static long id;

		/// <summary>
		/// A new id on each call, for entities and records.
		/// </summary>
		public static long nextId()
		{
			return System.Threading.Interlocked.Increment(ref id);
		}
	}
}
