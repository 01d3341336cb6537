/*
 * Awake system for a part row header: it stores the UI's transform and finds the Text at Name/name
 * that SetDate writes to.
 */
using UnityEngine;

namespace ET
{
	public class UICollectionPartNameComponentAwakeSystem : AwakeSystem<UICollectionPartNameComponent>
	{
		private UICollectionPartNameComponent self;

		public override void Awake(UICollectionPartNameComponent self)
		{
			this.self = self;

			FindComponent();
			RegComponentEvent();
			InitState();
		}

		private void FindComponent()
		{
			self.transform = self.GetParent<UI>().GameObject.transform;
			self.name = self.transform.Find("Name/name").GetComponent<UnityEngine.UI.Text>();
		}
		private void RegComponentEvent()
		{
		}
		private void InitState()
		{
		}
	}
}
