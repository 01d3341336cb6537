/*
 * Calls UnlockBuildingComponent_22.Update on every update tick the framework dispatches.
 */
namespace ET
{
	[ObjectSystem]
	public class UnlockBuildingUpdate_22: UpdateSystem<UnlockBuildingComponent_22>
	{
		public override void Update(UnlockBuildingComponent_22 self)
		{
			self.Update();
		}
	}
}
