/*
 * Binds a daily task row's fields to its prefab's children when the component is added under a UI
 * entity, and routes the row button's clicks to the row's action.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    [ObjectSystem]
    public class UIActiveTaskItemComponentAwakeSystem : AwakeSystem<UIActiveTaskItemComponent>
    {
        public override void Awake(UIActiveTaskItemComponent self)
        {
            self.transform = self.GetParent<UI>().GameObject.transform;
            Transform bg = self.transform.Find("Bg");
            self.name = bg.Find("name").GetComponent<Text>();
            self.finish = bg.Find("Progress/finish").GetComponent<Text>();
            self.Progress = bg.Find("Progress/value").GetComponent<Image>();
            self.TaskBtn = bg.Find("TaskBtn").GetComponent<Button>();
            self.taskBtnText = self.TaskBtn.transform.Find("Text").GetComponent<Text>();
            // The lambda reads curTaskId and the action at click time, so SetDate can switch the
            // row's task without rebinding; with no action set, a click does nothing.
            self.TaskBtn.onClick.AddListener(() => self.OnTaskBtnClickAction?.Invoke(self.curTaskId));
            Game.GetChildAllToTouchFunc(self.transform, () =>
            {
                SingleInstance<MusicManager>.Instance.PlayEffect(Game.Scene.GetBundle<AudioClip>("button"));
            });
        }
    }
}
