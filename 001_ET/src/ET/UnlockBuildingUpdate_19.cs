/*
 * Calls UnlockBuildingComponent_19.Update on every update tick the framework dispatches.
 */
namespace ET
{
	[ObjectSystem]
	public class UnlockBuildingUpdate_19: UpdateSystem<UnlockBuildingComponent_19>
	{
		public override void Update(UnlockBuildingComponent_19 self)
		{
			self.Update();
		}
	}
}
