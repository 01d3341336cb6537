/*
 * Forwards the creation callback to UnlockBuildingComponent_14's own Awake when the entity awakes.
 */
namespace ET
{
	[ObjectSystem]
	public class UnlockBuildingAwake_14 : AwakeSystem<UnlockBuildingComponent_14, System.Action<BaseUnlockBuilding>>
	{
		public override void Awake(UnlockBuildingComponent_14 self, System.Action<BaseUnlockBuilding> callback)
		{
			self.Awake(callback);
		}
	}
}
