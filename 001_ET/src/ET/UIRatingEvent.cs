namespace ET
{
    [UIEvent("UIRating")]
    public class UIRatingEvent : AUIEvent
    {

        public override async ETTask<UI> OnCreate(UIComponent uiComponent)
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, "UIRating");
            if (ui == null)
            {
                ui = this.CreateUI<UIRatingComponent>("UIRating");
            }

            await ETTask.CompletedTask;
            return ui;
        }

        public override void OnRemove(UIComponent uiComponent)
        {
            ResCache.Instance.UnBundle("UIRating");
        }
    }
}
