/*
 * Instantiates the UIActiveTaskItem prefab as a UI child of Game.Scene and returns its
 * UIActiveTaskItemComponent.
 */
namespace ET
{
    public class CreateActiveTaskItemUI
    {
        public static async ETTask<UIActiveTaskItemComponent> Create()
        {
            await ETTask.CompletedTask;
            return EX.CreateUI<UIActiveTaskItemComponent>(Game.Scene, BundleType.UIActiveTaskItem).GetComponent<UIActiveTaskItemComponent>();
        }
    }
}
