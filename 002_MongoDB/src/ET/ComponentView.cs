using UnityEngine;

namespace ET
{
	/// <summary>
	/// Shows an entity on a scene object.
	/// </summary>
	public class ComponentView: MonoBehaviour
	{
		public object Component { get; set; }
	}
}
