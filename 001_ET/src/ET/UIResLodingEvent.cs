namespace ET
{
    //ui加载事件
    [UIEvent("UIResLoding")]
    public class UIResLodingEvent: AUIEvent
    {

        public override async ETTask<UI> OnCreate(UIComponent uiComponent)
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, "UIResLoding");
            if (ui == null)
            {
                ui = this.CreateUI<UIResLodingComponent>("UIResLoding");
            }

            await ETTask.CompletedTask;
            return ui;
        }

        public override void OnRemove(UIComponent uiComponent)
        {
            ResCache.Instance.UnBundle("UIResLoding".StringToAB());
        }
    }
}
