namespace ET
{
    public class CreateSynthesisDetailPlaneItemUI
    {
        /// <summary>
        /// Completes synchronously; the await only satisfies the async signature.
        /// </summary>
        public static async ETTask<UISynthesisDetailPlaneItemComponent> Create()
        {
            await ETTask.CompletedTask;
            // The returned component lives on the new UI, which is created under Game.Scene.
            return EX.CreateUI<UISynthesisDetailPlaneItemComponent>(Game.Scene, "UISynthesisDetailPlaneItem").GetComponent<UISynthesisDetailPlaneItemComponent>();
        }
    }
}
