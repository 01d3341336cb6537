/*
 * Calls UnlockBuildingComponent_15.Update on every update tick the framework dispatches.
 */
namespace ET
{
	[ObjectSystem]
	public class UnlockBuildingUpdate_15: UpdateSystem<UnlockBuildingComponent_15>
	{
		public override void Update(UnlockBuildingComponent_15 self)
		{
			self.Update();
		}
	}
}
