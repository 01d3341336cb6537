/*
 * Makes a main-task row: the UIMainTaskItem prefab becomes a Game.Scene UI child, and its
 * component is returned.
 */
namespace ET
{
    public class CreateMainTaskItemUI
    {
        public static async ETTask<UIMainTaskItemComponent> Create()
        {
            await ETTask.CompletedTask;
            return EX.CreateUI<UIMainTaskItemComponent>(Game.Scene, BundleType.UIMainTaskItem).GetComponent<UIMainTaskItemComponent>();
        }
    }
}
