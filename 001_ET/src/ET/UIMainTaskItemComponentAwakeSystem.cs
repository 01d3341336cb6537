/*
 * Prepares a task row once when the entity is created. It caches the root, its existing
 * CanvasGroup and the child controls under Bg, attaches the tap sound and makes the row fully
 * opaque. SetDate and MoveOut depend on every reference found here, so the prefab must contain
 * these paths.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    public class UIMainTaskItemComponentAwakeSystem : AwakeSystem<UIMainTaskItemComponent>
    {
        private UIMainTaskItemComponent self;

        public override void Awake(UIMainTaskItemComponent self)
        {
            this.self = self;
            FindComponent();
            RegComponentEvent();
            InitState();
        }

        private void FindComponent()
        {
            self.transform = self.GetParent<UI>().GameObject.transform;
            // Uses GetComponent, not AddComponent, so the row prefab must already carry the
            // CanvasGroup that MoveOut fades.
            self.cg = self.transform.GetComponent<CanvasGroup>();
            self.Bg = self.transform.Find("Bg");
            self.silverCount = self.Bg.Find("reward/Text").GetComponent<Text>();
            self.name = self.Bg.Find("name").GetComponent<Text>();
            self.finish = self.Bg.Find("Progress/finish").GetComponent<Text>();
            self.TaskBtn = self.Bg.Find("TaskBtn").GetComponent<Button>();
            self.taskBtnText = self.TaskBtn.transform.Find("Text").GetComponent<Text>();
            self.taskBtnImg = self.TaskBtn.transform.GetComponent<Image>();
            self.Progress = self.Bg.Find("Progress/value").GetComponent<Image>();

        }
        private void RegComponentEvent()
        {
            // Every touchable child of the row plays the shared button sound.
            Game.GetChildAllToTouchFunc(self.transform, () =>
            {
                var bundle = EX.GetBundle<AudioClip>(Game.Scene, "button");

                SingleInstance<MusicManager>.Instance.PlayEffect(bundle, 1f, 1f);
            });
        }

        private void InitState()
        {
            // Starts opaque so a new row is visible before any fade.
            self.cg.alpha = 1;
        }

    }
}
