/*
 * Wires a newly created main-task component once, in order: find the root transform and child
 * controls, create the animation helper and register clicks, then InitState. The animation helper
 * must exist before any Show or Close runs. Both the close button and the root's own Button route
 * to UIMainTaskFactory.Hide.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    public class UIMainTaskComponentAwakeSystem : AwakeSystem<UIMainTaskComponent>
    {
        private UIMainTaskComponent self;

        public override void Awake(UIMainTaskComponent self)
        {
            this.self = self;
            FindComponent();
            RegComponentEvent();
            InitState();
        }

        private void FindComponent()
        {
            self.transform = self.GetParent<UI>().GameObject.transform;
            // Adds a new CanvasGroup to the root, which Show and Close use for alpha and
            // interactable.
            self.cg = self.transform.gameObject.AddComponent<CanvasGroup>();
            self.closeBtn = self.transform.Find("view/closeBtn").GetComponent<Button>();
            self.taskItemParent = self.transform.Find("view/task/mask/content");
        }

        private void RegComponentEvent()
        {
            self.animCom = new UISCTransformAnimCompent();
            self.RegComponentEvent();

            // Every touchable child plays the shared button sound on tap.
            Game.GetChildAllToTouchFunc(self.transform, () =>
            {
                var bundle = EX.GetBundle<AudioClip>(Game.Scene, "button");

                SingleInstance<MusicManager>.Instance.PlayEffect(bundle, 1f, 1f);
            });

            self.transform.GetComponent<Button>().onClick.AddListener(UIMainTaskFactory.Hide);
        }

        private void InitState()
        {
           
        }

    }
}
