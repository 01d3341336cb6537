/*
 * Forwards the creation callback to UnlockBuildingComponent_15's own Awake when the entity awakes.
 */
namespace ET
{
	[ObjectSystem]
	public class UnlockBuildingAwake_15 : AwakeSystem<UnlockBuildingComponent_15, System.Action<BaseUnlockBuilding>>
	{
		public override void Awake(UnlockBuildingComponent_15 self, System.Action<BaseUnlockBuilding> callback)
		{
			self.Awake(callback);
		}
	}
}
