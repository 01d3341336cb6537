/*
 * Registers how the UISynthesisStore UI is created and released, and gives callers a simple way to
 * show or hide it. The event reuses an existing UISynthesisStore UI or creates one with a
 * UISynthesisStoreComponent. On removal it unloads the panel's asset bundle. The factory's Show
 * creates the UI on first use and then calls the component's Show. Hide does nothing if the UI
 * does not exist. The awake system resolves the panel's widgets, sets up the animation helper and
 * button sounds, and wires the exit button to Hide.
 */
using System;
using ET;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    /// <summary>
    /// The attribute's name must match the name the factory passes to UIComponentSystem.Create and
    /// Get.
    /// </summary>
    [UIEvent("UISynthesisStore")]
    public class UISynthesisStoreEvent : AUIEvent
    {
        /// <summary>
        /// Checks for an existing UI first, so repeated creation returns the same instance.
        /// </summary>
        public override async ETTask<UI> OnCreate(UIComponent uiComponent)
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, "UISynthesisStore");
            if (ui == null)
            {
                ui = EX.CreateUI<UISynthesisStoreComponent>(this, "UISynthesisStore");
            }
            await ETTask.CompletedTask;
            return ui;
        }
        /// <summary>
        /// Unloads the panel's asset bundle, named through AssetBundleHelper.StringToAB from the UI
        /// name.
        /// </summary>
        public override void OnRemove(UIComponent uiComponent)
        {
            SingleInstance<ResCache>.Instance.UnBundle(AssetBundleHelper.StringToAB("UISynthesisStore"));
        }
    }

    public class UISynthesisStoreFactory
    {
        /// <summary>
        /// Because the method is async void, a caller cannot await the panel being ready; the
        /// component's Show runs once creation completes.
        /// </summary>
        public static async void Show()
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, "UISynthesisStore");
            if (ui == null)
            {
                ui = await UIComponentSystem.Create(UIComponent.Instance, "UISynthesisStore", true);
            }
            ui.GetComponent<UISynthesisStoreComponent>().Show();
        }

        /// <summary>
        /// Asks the existing panel to close instead of removing it, so a later Show reuses the same
        /// UI.
        /// </summary>
        public static void Hide()
        {
            UI ui = UIComponentSystem.Get(UIComponent.Instance, "UISynthesisStore");
            if (ui == null)
            {
                return;
            }
            ui.GetComponent<UISynthesisStoreComponent>().Close();
        }
    }

    [ObjectSystem]
    public class UISynthesisStoreComponentSystemAwake : AwakeSystem<UISynthesisStoreComponent>
    {
        private UISynthesisStoreComponent self;
        public override void Awake(UISynthesisStoreComponent self)
        {
            this.self = self;
            FindComponent();
            RegComponentEvent();
            InitState();
        }
        void FindComponent()
        {
            self.transform = self.GetParent<UI>().GameObject.transform;
            // Adds a new CanvasGroup on each awake; the component uses it for alpha and input
            // blocking.
            self.cg = self.transform.gameObject.AddComponent<CanvasGroup>();
            self.StoreItemParent = self.transform.Find("view/mainPanel/contentPlane/Viewport/Content");
            self.exitBtn = self.transform.Find("view/mainPanel/exitBtn").GetComponent<Button>();
        }

        void RegComponentEvent()
        {
            // The animation helper is created here, so Show and Close need awake to have run
            // first.
            self.animCom = new UISCTransformAnimCompent();
            Game.GetChildAllToTouchFunc(self.transform, () =>
            {
                AudioClip clip = EX.GetBundle<AudioClip>(Game.Scene, "button");
                SingleInstance<MusicManager>.Instance.PlayEffect(clip, 1f, 1f);
            });

            // Exit goes through the factory's Hide, which looks the UI up again and calls Close.
            self.exitBtn.onClick.AddListener(() =>
            {
                UISynthesisStoreFactory.Hide();
            });
        }

        void InitState()
        {

        }
    }
}
