/*
 * Forwards the creation callback to UnlockBuildingComponent_21's own Awake when the entity awakes.
 */
namespace ET
{
	[ObjectSystem]
	public class UnlockBuildingAwake_21 : AwakeSystem<UnlockBuildingComponent_21, System.Action<BaseUnlockBuilding>>
	{
		public override void Awake(UnlockBuildingComponent_21 self, System.Action<BaseUnlockBuilding> callback)
		{
			self.Awake(callback);
		}
	}
}
