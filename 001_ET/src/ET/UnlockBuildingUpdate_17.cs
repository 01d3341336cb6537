/*
 * Calls UnlockBuildingComponent_17.Update on every update tick the framework dispatches.
 */
namespace ET
{
	[ObjectSystem]
	public class UnlockBuildingUpdate_17: UpdateSystem<UnlockBuildingComponent_17>
	{
		public override void Update(UnlockBuildingComponent_17 self)
		{
			self.Update();
		}
	}
}
