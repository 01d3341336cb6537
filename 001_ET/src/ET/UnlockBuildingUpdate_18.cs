/*
 * Calls UnlockBuildingComponent_18.Update on every update tick the framework dispatches.
 */
namespace ET
{
	[ObjectSystem]
	public class UnlockBuildingUpdate_18: UpdateSystem<UnlockBuildingComponent_18>
	{
		public override void Update(UnlockBuildingComponent_18 self)
		{
			self.Update();
		}
	}
}
