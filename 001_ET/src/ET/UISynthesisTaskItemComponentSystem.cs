/*
 * Sets up UISynthesisTaskItemComponent when it is created and forwards frame updates to it. Awake
 * stores the component and then, in order, binds the prefab's children to the component's fields,
 * wires the click sound and the finish callbacks, and sets the initial hidden state. The update
 * system simply calls the component's own Update every frame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    public class UISynthesisTaskItemComponentAwakeSystem : AwakeSystem<UISynthesisTaskItemComponent>
    {
        /// <summary>
        /// Set at the start of Awake; the three helper methods read it, so they must run after that
        /// assignment.
        /// </summary>
        private UISynthesisTaskItemComponent self;

        public override void Awake(UISynthesisTaskItemComponent self)
        {
            this.self = self;
            // Must come before RegComponentEvent and InitState, which use the buttons and texts
            // found here.
            this.FindComponent();
            this.RegComponentEvent();
            this.InitState();
        }

        private void FindComponent()
        {
            // Child paths below are relative to the UI object of the parent UI entity.
            self.transform = self.GetParent<UI>().GameObject.transform;
            self.taskParent = self.transform.Find("task");

            self.selfButton = self.transform.GetComponent<Button>();//自己的按钮
            self.icon_1 = self.transform.Find("task/bg/Icon_1").GetComponent<Image>();//需求道具1
            self.needItem_1Btn = self.icon_1.transform.GetComponent<Button>();//需求道具1的按钮
            self.count_1 = self.icon_1.transform.Find("Text").GetComponent<Text>();//需求数量1

            self.icon_2 = self.transform.Find("task/bg/Icon_2").GetComponent<Image>();//需求道具2
            self.needItem_2Btn = self.icon_2.transform.GetComponent<Button>();//需求道具2的按钮
            self.count_2 = self.icon_2.transform.Find("Text").GetComponent<Text>();//需求数量2

            self.taskBg = self.transform.Find("task/bg").GetComponent<Image>();//任务底图
            self.taskTypeImg = self.transform.Find("task/taskType").GetComponent<Image>();//任务图片
            self.finishBtn = self.transform.Find("task/finishBtn").GetComponent<Button>();//完成按钮
            self.finishBtnText = self.finishBtn.transform.Find("Text").GetComponent<Text>();//完成按钮文本
            self.time = self.transform.Find("task/time").GetComponent<Text>();//任务时间

            self.taskStars = self.transform.Find("task/starsBg/icon/Text").GetComponent<Text>();//满任务值

            self.curMaxId = self.transform.Find("task/Text").GetComponent<Text>();//当前的任务Id
        }

        private void RegComponentEvent()
        {
            // The callback plays the "button" audio clip at volume and pitch 1.
            Game.GetChildAllToTouchFunc(this.self.transform, () => { SingleInstance<MusicManager>.Instance.PlayEffect(Game.Scene.GetBundle<AudioClip>("button"), 1f, 1f); });

            self.finishBtn.onClick.AddListener(self.OnFinishBtnClick);
            // Clicking the card itself has the same effect as the finish button.
            self.selfButton.onClick.AddListener(self.OnFinishBtnClick);
        }

        /// <summary>
        /// Starts with the second need slot and the finish button hidden, matching a task that is
        /// not yet ready.
        /// </summary>
        private void InitState()
        {
            self.icon_2.gameObject.SetActive(false);
            self.finishBtn.gameObject.SetActive(false);
            self.finishBtnText.text = "查看";
        }
    }

    public class UISynthesisTaskItemComponentUpdateSystem : UpdateSystem<UISynthesisTaskItemComponent>
    {
        public override void Update(UISynthesisTaskItemComponent self)
        {
            self.Update();
        }
    }
}
