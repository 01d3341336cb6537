using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    public class UIRatingComponentAwakeSystem : AwakeSystem<UIRatingComponent>
    {
        private UIRatingComponent self;
        public override void Awake(UIRatingComponent self)
        {
            this.self = self;
            FindComponent();
            RegComponentEvent();
            InitState();
        }


        #region[private ]

        private void FindComponent()
        {
            self.transform = self.GetParent<UI>().GameObject.transform;
            self.cg = self.transform.gameObject.AddComponent<CanvasGroup>();
            self.closeBtn = self.transform.Find("view/closeBtn").GetComponent<Button>();
            self.ratingItemParent = self.transform.Find("view/ratingList/mask/content");
            self.satisfactionValueTxt = self.transform.Find("view/bg/Satisfaction/valueTxt").GetComponent<Text>();
            self.satisfactionValueImg =
                    self.transform.Find("view/bg/Satisfaction/valueImg").GetComponent<RectTransform>();
            self.sellGain = self.transform.Find("view/bg/Buffer").GetComponent<Text>();
            self.curGoodReviewsCount = self.transform.Find("view/bg/curCount").GetComponent<Text>();
        }



        void RegComponentEvent()
        {
            self.animCom = new UISCTransformAnimCompent();
            self.RegComponentEvent();
            Game.GetChildAllToTouchFunc(self.transform, () =>
            {
                AudioClip audioClip = Game.Scene.GetBundle<AudioClip>("button");
                MusicManager.Instance.PlayEffect(audioClip);
            });
            self.transform.GetComponent<Button>().onClick.AddListener(UIRatingFactory.Hide);
        }

        void InitState()
        {

            self.ratingItemParent.RemoveChildren();
        }
        #endregion
    }
}
