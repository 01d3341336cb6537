using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    public class UISynthesisDetailPlaneItemComponentAwakeSystem : AwakeSystem<UISynthesisDetailPlaneItemComponent>
    {
        private UISynthesisDetailPlaneItemComponent self;
        public override void Awake(UISynthesisDetailPlaneItemComponent self)
        {
            this.self = self;
            FindComponent();
            RegComponentEvent();
            InitState();
        }

        void FindComponent()
        {
            // The prefab must contain icon, bg, level and lock children, or these lookups throw.
            self.transform = self.GetParent<UI>().GameObject.transform;
            self.selfBtn = self.transform.GetComponent<Button>();
            self.icon = self.transform.Find("icon").GetComponent<Image>();
            self.bg = self.transform.Find("bg").GetComponent<Image>();
            self.level = self.transform.Find("level").GetComponent<Text>();
            self.lockImg = self.transform.Find("lock").GetComponent<Image>();
        }

        void RegComponentEvent()
        {
            // The button sound is played here, not in OnSelfBtnClick.
            Game.GetChildAllToTouchFunc(self.transform, () =>
            {
                AudioClip clip = EX.GetBundle<AudioClip>(Game.Scene, "button");
                SingleInstance<MusicManager>.Instance.PlayEffect(clip);
            });
            self.selfBtn.onClick.AddListener(self.OnSelfBtnClick);
        }

        void InitState()
        {
            
        }
    }
}
