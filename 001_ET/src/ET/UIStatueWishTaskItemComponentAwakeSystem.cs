/*
 * Prepares a wish-task row when its component awakes. It finds the icons, buttons, texts and
 * progress image by fixed child paths, then hides both buttons and the time text. SetDate shows
 * only the controls that the task's state needs, so each row starts from this hidden state.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.UI;
using ClientProtocol;

namespace ET
{
    public class UIStatueWishTaskItemComponentAwakeSystem : AwakeSystem<UIStatueWishTaskItemComponent>
    {
        private UIStatueWishTaskItemComponent self;

        public override void Awake(UIStatueWishTaskItemComponent self)
        {
            this.self = self;
            FindComponent();
            RegComponentEvent();
            InitState();
        }

        void FindComponent()
        {
            self.transform = self.GetParent<UI>().GameObject.transform;
            self.roleIcon = self.transform.Find("roleBg/Icon").GetComponent<Image>();
            self.taskStarIcon = self.transform.Find("taskStar").GetComponent<Image>();
            self.rewardIcon = self.transform.Find("reward/icon").GetComponent<Image>();
            self.gotoBtn = self.transform.Find("taskBtn/gotoBtn").GetComponent<Button>();
            self.receiveBtn = self.transform.Find("taskBtn/ReceiveBtn").GetComponent<Button>();
            self.title = self.transform.Find("title").GetComponent<Text>();
            self.limitTime = self.transform.Find("time").GetComponent<Text>();
            // The claim button's own Image is kept so SetDate can switch its sprite between the
            // claim-task and claim-reward looks.
            self.receiveImg = self.receiveBtn.transform.GetComponent<Image>();
            self.receiveText = self.receiveBtn.transform.Find("Text").GetComponent<Text>();
            // The progress bar is an Image whose fillAmount SetDate sets from finishCount divided
            // by taskCount.
            self.finishProgress = self.transform.Find("finishCount/Progress").GetComponent<Image>();
            self.finishCount = self.transform.Find("finishCount/value").GetComponent<Text>();
            self.rewardCount = self.transform.Find("reward/count").GetComponent<Text>();
        }

        void RegComponentEvent()
        {
        }

        void InitState()
        {
            // Every control that SetDate may show starts hidden.
            self.gotoBtn.gameObject.SetActive(false);
            self.receiveBtn.gameObject.SetActive(false);
            self.limitTime.gameObject.SetActive(false);
        }
    }
}
