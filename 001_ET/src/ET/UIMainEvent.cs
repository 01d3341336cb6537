/*
 * Registers the UIMain window with the UI system and wires its component into ET's lifecycle.
 * OnCreate returns an existing UIMain if present, otherwise builds one. OnRemove unloads the
 * window's asset bundle.
 */
using UnityEngine;

namespace ET
{
    [UIEvent("UIMain")]
    public class UIMainEvent : AUIEvent
    {
        public override async ETTask<UI> OnCreate(UIComponent uiComponent)
        {
            // Looking up first avoids creating a second UIMain when one already exists.
            UI ui = UIComponentSystem.Get(UIComponent.Instance, "UIMain");
            if(ui == null)
            {
                ui = EX.CreateUI<UIMainCompent>(this, "UIMain");
            }
            
            await ETTask.CompletedTask;
            return ui;
        }

        public override void OnRemove(UIComponent uiComponent)
        {
            SingleInstance<ResCache>.Instance.UnBundle(AssetBundleHelper.StringToAB("UIMain"));
        }
    }
    
    [ObjectSystem]
    public class UIMainCompentAwakeSystem : AwakeSystem<UIMainCompent>
    {
        public override void Awake(UIMainCompent self)
        {
            // The transform is assigned before self.Awake, so Awake can use it; it also publishes
            // the static Instance.
            self.transform = self.GetParent<UI>().GameObject.transform;
            UIMainCompent.Instance = self;
            self.Awake();
        }
    }

    [ObjectSystem]
    public class UIMainCompentUpdateSystem : UpdateSystem<UIMainCompent>
    {
        public override void Update(UIMainCompent self)
        {
            // Runs on each update tick.
            self.Update();
        }
    }
}
