/*
 * Builds an ad-video-times row from the UIAdVideoTimesItem prefab under UILayer and returns its
 * component; the await completes at once.
 */
namespace ET
{
    public class CreateAdVideoTimesItemUI
    {
        public static async ETTask<UIAdVideoTimesItemComponent> Create()
        {
            await ETTask.CompletedTask;
            return EX.CreateUI<UIAdVideoTimesItemComponent>(Game.Scene, BundleType.UIAdVideoTimesItem).GetComponent<UIAdVideoTimesItemComponent>();
        }
    }
}
