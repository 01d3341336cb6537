/*
 * Prepares the widgets of a synthesis grid item and relays frame updates to it. The awake system
 * runs three steps in order. It stores the component, resolves every child widget and animation
 * under the owning UI's GameObject, and wires the bg button to OnSelfBtnClick. Last, it hides
 * every highlight, timer, task, lock and animation overlay, so a new item starts as a plain icon.
 * The update system passes the framework's update tick to the component's own Update.
 */
using DragonBones;
using ET;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    public class UISynthesisItemComponentAwakeSystem : AwakeSystem<UISynthesisItemComponent>
    {
        private UISynthesisItemComponent self;

        public override void Awake(UISynthesisItemComponent self)
        {
            this.self = self;
            this.FindComponent();
            this.RegComponentEvent();
            this.InitState();
        }

        /// <summary>
        /// Every path below must exist in the prefab. Find returns null for a missing child, and
        /// the chained GetComponent would then throw.
        /// </summary>
        private void FindComponent()
        {
            self.transform = self.GetParent<UI>().GameObject.transform;
            self.canvasGroup = self.transform.GetComponent<CanvasGroup>();
            self.selfBtn = self.transform.Find("bg").GetComponent<Button>();
            // A missing EventDrag is added to the GameObject, so the object carries one after
            // awake.
            self.eventDrag = self.transform.GetComponent<EventDrag>();
            if (self.eventDrag == null)
            {
                self.transform.gameObject.AddComponent<EventDrag>();
            }

            // The icon and all overlay images sit under bg, so they share the clickable area of
            // the bg button.
            self.icon = self.transform.Find("bg/SynthesisItemIcon").GetComponent<Image>();
            self.selectBg = self.transform.Find("bg/selectBg").GetComponent<Image>();
            self.selectImg = self.transform.Find("bg/select").GetComponent<Image>();

            self.haloImg = self.transform.Find("bg/halo").GetComponent<Image>();
            self.lightImg = self.transform.Find("bg/light").GetComponent<Image>();
            self.lightningImg = self.transform.Find("bg/lightning").GetComponent<Image>();

            self.timeImg = self.transform.Find("bg/time").GetComponent<Image>();
            // The cd image is looked up under the time image, so it is shown or hidden together
            // with timeImg.
            self.cdImg = self.timeImg.transform.Find("cd").GetComponent<Image>();

            self.taskNeedImg = self.transform.Find("bg/taskNeedImg").GetComponent<Image>();
            self.taskNeedBg = self.transform.Find("bg/taskNeedBg").GetComponent<Image>();

            self.lockImg = self.transform.Find("bg/lock").GetComponent<Image>();
            self.unknownImg = self.transform.Find("bg/unknown").GetComponent<Image>();

            // The armature overlays are DragonBones components. willSynthesis, producesAnim,
            // usePropsEndAnim and addCountAnim sit one level deeper, under their own holder
            // objects.
            self.armature = self.transform.Find("bg/Armature").GetComponent<UnityArmatureComponent>();
            self.willSynthesis = self.transform.Find("bg/OnAnim/Armature").GetComponent<UnityArmatureComponent>();
            self.producesAnim = self.transform.Find("bg/producesAnim/Armature").GetComponent<UnityArmatureComponent>();
            // infiniteStamina and AcceleratorAnim are kept as plain Transforms, so other code only
            // toggles them.
            self.infiniteStamina = self.transform.Find("bg/infiniteStamina");
            self.AcceleratorAnim = self.transform.Find("bg/AcceleratorAnim");
            self.usePropsEndAnim = self.transform.Find("bg/usePropsEndAnim/Armature").GetComponent<UnityArmatureComponent>();
            self.addCountAnim = self.transform.Find("bg/addCountAnim/Armature").GetComponent<UnityArmatureComponent>();
        }

        private void RegComponentEvent()
        {
            self.selfBtn.onClick.AddListener(self.OnSelfBtnClick);
        }

        /// <summary>
        /// Must run after FindComponent, since it deactivates the objects that step found.
        /// </summary>
        private void InitState()
        {
            self.selectBg.gameObject.SetActive(false);
            self.selectImg.gameObject.SetActive(false);
            self.haloImg.gameObject.SetActive(false);
            self.lightImg.gameObject.SetActive(false);
            self.lightningImg.gameObject.SetActive(false);

            self.timeImg.gameObject.SetActive(false);

            self.taskNeedImg.gameObject.SetActive(false);
            self.taskNeedBg.gameObject.SetActive(false);
            self.lockImg.gameObject.SetActive(false);
            self.unknownImg.gameObject.SetActive(false);
            self.armature.gameObject.SetActive(false);
            // The two synthesis animations are switched off through the component's own setters
            // instead of SetActive.
            self.WillSynthesisAnimSet(false);
            self.ProducesAnimSet(false);
            self.infiniteStamina.gameObject.SetActive(false);
            self.AcceleratorAnim.gameObject.SetActive(false);
            self.usePropsEndAnim.gameObject.SetActive(false);
            self.addCountAnim.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Passes each update tick from the framework to UISynthesisItemComponent.Update.
    /// </summary>
    public class UISynthesisItemComponentUpdate : UpdateSystem<UISynthesisItemComponent>
    {
        public override void Update(UISynthesisItemComponent self)
        {
            self.Update();
        }
    }
}
