/*
 * Awake system for a part row: it only stores the UI's transform, which SetDate uses as the parent
 * of the items it creates.
 */
using UnityEngine;

namespace ET
{
	public class UICollectionPartComponentAwakeSystem : AwakeSystem<UICollectionPartComponent>
	{

		private UICollectionPartComponent self;

		public override void Awake(UICollectionPartComponent self)
		{
			this.self = self;

			FindComponent ();
			RegComponentEvent ();
			InitState ();
		}

		private void FindComponent(){
			self.transform = self.GetParent<UI> ().GameObject.transform;
		
		}
		private void RegComponentEvent(){
			
		}
		private void InitState(){
			
		}
	}
}
