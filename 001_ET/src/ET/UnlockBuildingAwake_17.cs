/*
 * Forwards the creation callback to UnlockBuildingComponent_17's own Awake when the entity awakes.
 */
namespace ET
{
	[ObjectSystem]
	public class UnlockBuildingAwake_17 : AwakeSystem<UnlockBuildingComponent_17, System.Action<BaseUnlockBuilding>>
	{
		public override void Awake(UnlockBuildingComponent_17 self, System.Action<BaseUnlockBuilding> callback)
		{
			self.Awake(callback);
		}
	}
}
