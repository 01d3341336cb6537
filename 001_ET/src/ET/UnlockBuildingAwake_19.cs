/*
 * Forwards the creation callback to UnlockBuildingComponent_19's own Awake when the entity awakes.
 */
namespace ET
{
	[ObjectSystem]
	public class UnlockBuildingAwake_19 : AwakeSystem<UnlockBuildingComponent_19, System.Action<BaseUnlockBuilding>>
	{
		public override void Awake(UnlockBuildingComponent_19 self, System.Action<BaseUnlockBuilding> callback)
		{
			self.Awake(callback);
		}
	}
}
