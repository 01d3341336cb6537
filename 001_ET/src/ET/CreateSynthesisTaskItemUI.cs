namespace ET
{
    public class CreateSynthesisTaskItemUI
    {
        /// <summary>
        /// Completes synchronously; the await only satisfies the async signature.
        /// </summary>
        public static async ETTask<UISynthesisTaskItemComponent> Create()
        {
            await ETTask.CompletedTask;
            // The returned component lives on the new UI, which is created under Game.Scene.
            return EX.CreateUI<UISynthesisTaskItemComponent>(Game.Scene, "UISynthesisTaskItem").GetComponent<UISynthesisTaskItemComponent>();
        }
    }
}
