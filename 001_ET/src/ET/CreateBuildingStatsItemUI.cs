/*
 * Instantiates the UIBuildingStatsItem prefab as a new UI entity under Game.Scene and hands back
 * the UIBuildingStatsItemComponent added to it.
 */
namespace ET
{
    public class CreateBuildingStatsItemUI
    {
        public static async ETTask<UIBuildingStatsItemComponent> Create()
        {
            await ETTask.CompletedTask;
            return EX.CreateUI<UIBuildingStatsItemComponent>(Game.Scene, BundleType.UIBuildingStatsItem).GetComponent<UIBuildingStatsItemComponent>();
        }
    }
}
