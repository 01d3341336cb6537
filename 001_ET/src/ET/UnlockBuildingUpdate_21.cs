/*
 * Calls UnlockBuildingComponent_21.Update on every update tick the framework dispatches.
 */
namespace ET
{
	[ObjectSystem]
	public class UnlockBuildingUpdate_21: UpdateSystem<UnlockBuildingComponent_21>
	{
		public override void Update(UnlockBuildingComponent_21 self)
		{
			self.Update();
		}
	}
}
