/*
 * Lifecycle and physics system contracts; each Run receives the target as object, and the
 * collision variants also receive the Unity Collision or Collision2D involved.
 */
using UnityEngine;

namespace ET
{
	public interface IApplicationPauseSystem: ISystemType
	{
		/// <summary>
		/// The bool argument is passed straight through to the implementation.
		/// </summary>
		void Run(object o, bool a);
	}

	public interface IDeserializeSystem: ISystemType
	{
		void Run(object o);
	}

	public interface IDestroySystem: ISystemType
	{
		void Run(object o);
	}

	public interface IEnableSystem: ISystemType
	{
		void Run(object o);
	}

	public interface ILateUpdateSystem: ISystemType
	{
		void Run(object o);
	}

	public interface ILoadSystem: ISystemType
	{
		void Run(object o);
	}

	public interface IUpdateSystem: ISystemType
	{
		void Run(object o);
	}

	/// <summary>
	/// The Enter, Stay and Exit variants share one signature, so only the interface type tells them
	/// apart.
	/// </summary>
	public interface ICollisionEnterSystem: ISystemType
	{
		void Run(object o, Collision ccollision);
	}

	public interface ICollisionStaySystem: ISystemType
	{
		void Run(object o, Collision collision);
	}

	public interface ICollisionExitSystem: ISystemType
	{
		void Run(object o, Collision collision);
	}

	/// <summary>
	/// The 2D variants take Collision2D in place of Collision.
	/// </summary>
	public interface ICollisionEnter2DSystem: ISystemType
	{
		void Run(object o, Collision2D ccollision);
	}

	public interface ICollisionStay2DSystem: ISystemType
	{
		void Run(object o, Collision2D ccollision);
	}

	public interface ICollisionExit2DSystem: ISystemType
	{
		void Run(object o, Collision2D ccollision);
	}
}
