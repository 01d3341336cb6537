/*
 * Forwards the creation callback to UnlockBuildingComponent_20's own Awake when the entity awakes.
 */
namespace ET
{
	[ObjectSystem]
	public class UnlockBuildingAwake_20 : AwakeSystem<UnlockBuildingComponent_20, System.Action<BaseUnlockBuilding>>
	{
		public override void Awake(UnlockBuildingComponent_20 self, System.Action<BaseUnlockBuilding> callback)
		{
			self.Awake(callback);
		}
	}
}
