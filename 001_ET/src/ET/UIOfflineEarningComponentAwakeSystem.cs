/*
 * Sets up the offline-earnings component once on creation. It finds the root and its controls
 * under bg, adds a CanvasGroup, creates the animation helper, and registers the claim buttons and
 * tap sound. The helper is created before registration so Show and Close can use it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    public class UIOfflineEarningComponentAwakeSystem : AwakeSystem<UIOfflineEarningComponent>
    {
        private UIOfflineEarningComponent self;

        public override void Awake(UIOfflineEarningComponent self)
        {
            this.self = self;
            FindComponent();
            RegComponentEvent();
            InitState();
        }

        private void FindComponent()
        {
            self.transform = self.GetParent<UI>().GameObject.transform;
            // A new CanvasGroup is added here, and Show and Close drive its alpha and
            // interactable.
            self.cg = self.transform.gameObject.AddComponent<CanvasGroup>();
            self.ReceiveBtn = self.transform.Find("bg/ReceiveBtn").GetComponent<Button>();
            self.DoubleReceiveBtn = self.transform.Find("bg/DoubleReceiveBtn").GetComponent<Button>();
            self.value = self.transform.Find("bg/valueBg/value").GetComponent<Text>();
            self.offlineTime = self.transform.Find("bg/offlineTimeIcon/bg/value").GetComponent<Text>();
        }

        private void RegComponentEvent()
        {
            self.animCom = new UISCTransformAnimCompent();
            self.RegComponentEvent();

            // Each touchable child plays the shared button sound.
            Game.GetChildAllToTouchFunc(self.transform, () =>
            {
                var bundle = EX.GetBundle<AudioClip>(Game.Scene, "button");

                SingleInstance<MusicManager>.Instance.PlayEffect(bundle, 1f, 1f);
            });
        }

        private void InitState()
        {
        }

    }
}
