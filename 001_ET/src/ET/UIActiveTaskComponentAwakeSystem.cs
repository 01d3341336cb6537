/*
 * Sets up UIActiveTaskComponent when it awakes: it binds the component's fields to named children
 * of the UI's GameObject, wires the events and resets the progress bar. The three steps must run
 * in this order, because the event wiring uses the close button and the transform found first.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ET
{

    public class UIActiveTaskComponentAwakeSystem : AwakeSystem<UIActiveTaskComponent>
    {
        /// <summary>
        /// Holds the component of the current Awake call so the helper methods can reach it. It is
        /// overwritten on each Awake.
        /// </summary>
        private UIActiveTaskComponent self;
        public override void Awake(UIActiveTaskComponent self)
        {
            this.self = self;

            FindComponent();
            RegComponentEvent();
            InitState();
        }

        private void FindComponent()
        {
            self.transform = self.GetParent<UI>().GameObject.transform;
            // A CanvasGroup is added on each awake rather than looked up.
            self.cg = self.transform.gameObject.AddComponent<CanvasGroup>();
            self.closeBtn = self.transform.Find("view/closeBtn").GetComponent<Button>();
            self.taskItemParent = self.transform.Find("view/task/mask/content");
            //领取奖励数量
            self.AdVideoTimesParent = self.transform.Find("view/watchAdVideoTimes/Progress/taskParent");
            self.watchAdVideoTimes = self.transform.Find("view/watchAdVideoTimes/Progress/watchTimes").GetComponent<Text>();

            //进度条
            self.progressValue= self.transform.Find("view/watchAdVideoTimes/Progress/progressBg/valueImg").GetComponent<RectTransform>();
        }

        private void RegComponentEvent()
        {
            // animCom is created here, before Show or Close can use it.
            self.animCom = new UISCTransformAnimCompent();
            self.RegComponentEvent();

            // Hands the panel root to Game.GetChildAllToTouchFunc with a callback that plays the
            // "button" clip through MusicManager.
            Game.GetChildAllToTouchFunc(self.transform, () =>
            {
                AudioClip clip = Game.Scene.GetBundle<AudioClip>("button");
                SingleInstance<MusicManager>.Instance.PlayEffect(clip);
            });
        }

        private void InitState()
        {
            // Starts the bar at zero width with the same height of 42 that UpdateInfo uses.
            self.progressValue.sizeDelta = new Vector2(0,42);
        }
    }
}
