/*
 * Forwards the creation callback to UnlockBuildingComponent_18's own Awake when the entity awakes.
 */
namespace ET
{
	[ObjectSystem]
	public class UnlockBuildingAwake_18 : AwakeSystem<UnlockBuildingComponent_18, System.Action<BaseUnlockBuilding>>
	{
		public override void Awake(UnlockBuildingComponent_18 self, System.Action<BaseUnlockBuilding> callback)
		{
			self.Awake(callback);
		}
	}
}
