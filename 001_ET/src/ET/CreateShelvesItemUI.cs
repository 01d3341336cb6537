namespace ET
{
    public class CreateShelvesItemUI
    {
        /// <summary>
        /// Completes synchronously; the await only satisfies the async signature.
        /// </summary>
        public static async ETTask<UIShelvesItemComponent> Create()
        {
            await ETTask.CompletedTask;
            // The returned component lives on the new UI, which is created under Game.Scene.
            return EX.CreateUI<UIShelvesItemComponent>(Game.Scene, "UISynthesisShelvesItem").GetComponent<UIShelvesItemComponent>();
        }
    }
}
