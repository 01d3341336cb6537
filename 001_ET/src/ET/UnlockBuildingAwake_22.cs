/*
 * Forwards the creation callback to UnlockBuildingComponent_22's own Awake when the entity awakes.
 */
namespace ET
{
	[ObjectSystem]
	public class UnlockBuildingAwake_22 : AwakeSystem<UnlockBuildingComponent_22, System.Action<BaseUnlockBuilding>>
	{
		public override void Awake(UnlockBuildingComponent_22 self, System.Action<BaseUnlockBuilding> callback)
		{
			self.Awake(callback);
		}
	}
}
