using System;
using System.Reflection;
using UnityEngine;

namespace ET
{
	/// <summary>
	/// Loads the hotfix code, starts it and passes the frame calls on to the delegates it sets.
	/// </summary>
	public class CodeLoader
	{
		public static CodeLoader Instance = new CodeLoader();

		public Action Update;
		public Action LateUpdate;
		public Action ApplicationQuit;
		public Action<bool> ApplicationPause;
		public Action<object, Collision> OnCollisionEnter;
		public Action<object, Collision> OnCollisionExit;
		public Action<object, Collision> OnCollisionStay;
		public Action<object, Collision2D> OnCollisionEnter2D;
		public Action<object, Collision2D> OnCollisionExit2D;
		public Action<object, Collision2D> OnCollisionStay2D;
		public Action<object> OnEnable;

		private Type[] types;

		/// <summary>
		/// Mono mode: the hotfix assembly is loaded by name and its ET.Entry.Start() is called.
		/// </summary>
		public void Main()
		{
			if (Init.Instance.CodeMode == CodeMode.Mono)
			{
				Assembly assembly = Assembly.Load("Unity.Hotfix");
				this.types = assembly.GetTypes();
				assembly.GetType("ET.Entry").GetMethod("Start").Invoke(null, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
		}

		public Type[] GetTypes()
		{
			return this.types;
		}

		public void OnUpdate()
		{
			ThreadSynchronizationContext.Instance.Update();
			Loom.Update();
			this.Update?.Invoke();
		}

		public void OnLateUpdate()
		{
			this.LateUpdate?.Invoke();
		}

		public void OnApplicationQuit()
		{
			this.ApplicationQuit?.Invoke();
		}

		public void OnApplicationPause(bool pause)
		{
			this.ApplicationPause?.Invoke(pause);
		}
	}
}
