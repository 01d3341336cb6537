namespace ET
{
    [UIEvent("UISynthesisItem")]
    public class CreateSynthesisItemUI : AUIEvent
    {

        public static async ETTask<UISynthesisItemComponent> Create()
        {
            await ETTask.CompletedTask;
            return Game.Scene.CreateUI<UISynthesisItemComponent>("UISynthesisItem").GetComponent<UISynthesisItemComponent>();
           
        }

        public override async ETTask<UI> OnCreate(UIComponent uiComponent)
        {
           
            UI ui = UIComponentSystem.Get(uiComponent, "UISynthesisItem");
            if (ui == null)
            {
                ui = this.CreateUI<UISynthesisItemComponent>("UISynthesisItem");
            }
            await ETTask.CompletedTask;
            return ui;
        }

        public override void OnRemove(UIComponent uiComponent)
        {
            UIComponentSystem.Remove(uiComponent, "UISynthesisItem");
            ResCache.Instance.UnBundle("UISynthesisItem");
        }
    }
}
