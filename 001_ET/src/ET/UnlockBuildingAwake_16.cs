/*
 * Forwards the creation callback to UnlockBuildingComponent_16's own Awake when the entity awakes.
 */
namespace ET
{
	[ObjectSystem]
	public class UnlockBuildingAwake_16 : AwakeSystem<UnlockBuildingComponent_16, System.Action<BaseUnlockBuilding>>
	{
		public override void Awake(UnlockBuildingComponent_16 self, System.Action<BaseUnlockBuilding> callback)
		{
			self.Awake(callback);
		}
	}
}
