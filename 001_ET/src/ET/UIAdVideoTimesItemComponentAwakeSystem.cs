/*
 * Sets up an ad-video milestone row when it awakes: it binds the row's text, button, finish marker
 * and reward icons from fixed child paths, plays a button sound on touch and hides the finish
 * marker. Every child of the icon node is deactivated at awake, so nothing in the reward area
 * shows until other code turns it on.
 */
using ClientProtocol;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    public class UIAdVideoTimesItemComponentAwakeSystem : AwakeSystem<UIAdVideoTimesItemComponent>
    {
        /// <summary>
        /// Holds the row of the current Awake call for the helper methods, and is overwritten on
        /// each Awake.
        /// </summary>
        private UIAdVideoTimesItemComponent self;

        public override void Awake(UIAdVideoTimesItemComponent self)
        {
            this.self = self;

            FindComponent();
            RegComponentEvent();
            InitState();
        }

        private void FindComponent()
        {
            self.transform = self.GetParent<UI>().GameObject.transform;
            self.value = self.transform.Find("value").GetComponent<Text>();
            // The clickable button is the icon node itself, which also holds the reward images.
            self.TaskBtn = self.transform.Find("icon").GetComponent<Button>();
            self.TaskFinish = self.transform.Find("finish");

            Transform reward = self.transform.Find("icon");
            self.propImg = reward.Find("propImg").GetComponent<Image>();
            self.goldenImg = reward.Find("goldenImg").GetComponent<Image>();
            self.exImg = reward.Find("exImg").GetComponent<Image>();
            self.silverImg = reward.Find("silverImg").GetComponent<Image>();
            self.diamondImg = reward.Find("diamondImg").GetComponent<Image>();
            self.staminaImg = reward.Find("staminaImg").GetComponent<Image>();
            self.starImg = reward.Find("starImg").GetComponent<Image>();
            self.receive = reward.Find("receive");
            // Hides every child under icon, including receive and the reward images found above.
            for(int i = 0;i<reward.childCount;i++)
            {
                reward.GetChild(i).gameObject.SetActive(false);
            }

            self.count = self.transform.Find("count").GetComponent<Text>();
            self.receive = reward.Find("receive");
        }

        private void RegComponentEvent()
        {
            // Hands the row root to Game.GetChildAllToTouchFunc with a callback that plays the
            // "button" clip through MusicManager.
            Game.GetChildAllToTouchFunc(self.transform, () =>
            {
                AudioClip clip = Game.Scene.GetBundle<AudioClip>("button");
                SingleInstance<MusicManager>.Instance.PlayEffect(clip);
            });
        }

        private void InitState()
        {
            self.TaskFinish.gameObject.SetActive(false);
        }
    }
}
