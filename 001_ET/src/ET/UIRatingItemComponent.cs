/*
 * Builds a rating-entry widget. Create instantiates the "UIRatingItem" UI under the scene. The
 * awake system caches child references, registers a button sound through
 * Game.GetChildAllToTouchFunc and hides both verdict icons. SetDate then fills the entry from a
 * rating id. An id with no matching user rating shows a prompt and destroys the widget instead.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    public class CreateRatingItemUI
    {
        public    static async ETTask<UIRatingItemComponent>  Create()
        {
            await ETTask.CompletedTask;
            UIRatingItemComponent component = EX.CreateUI<UIRatingItemComponent>(Game.Scene, "UIRatingItem").GetComponent<UIRatingItemComponent>();
            return component;
        }
    }

    public class UIRatingItemComponent : Entity
    {
        public Transform transform;
        public CanvasGroup cg;
        public Image buildingIcon;
        public Text ratingValue;
        public Transform goodIcon;
        public Transform badIcon;
    
        public void SetDate(long ratingId)
        {
            // The rating comes from the main UI's userRatings list. Its buildingId selects the
            // unlock record whose miniIcon names the sprite in the building icon atlas.
            var temp = UIMainCompent.Instance.userRatings.Find(t => t.ratingId == ratingId);
            if(temp != null)
            {
                buildingIcon.sprite = SingleInstance<AtlasCache>.Instance
                    .Get(AtlasType.operationBuilding_Icon_tex).GetSprite(
                        SingleInstance<Cache>.Instance.baseData.ListBaseBuilderUnlock.Find(t => t.lId == temp.buildingId)
                            .miniIcon);
                ratingValue.text = temp.ratingValue;
                // Only one icon is switched on here. Both start hidden by InitState, so the other
                // one stays off.
                if (temp.ratingType == RatingType.好评)
                {
                    goodIcon.gameObject.SetActive(true);
                }
                else
                {
                    badIcon.gameObject.SetActive(true);
                }
            }
            else
            {
                PromotBox.Show("不存在的评价");
                // The component is disposed after this, so callers should not keep using it.
                DestroySelf();
            }
        
        }
        

        public void DestroySelf()
        {
            // Disposes the entity first, then destroys its GameObject when a transform was cached.
            this.Dispose();
            if (transform != null)
            {
                UnityEngine.Object.Destroy(transform.gameObject);
            }
        }

    }
    
    
    
    public class UIRatingItemComponentAwakeSystem : AwakeSystem<UIRatingItemComponent>
    {
        /// <summary>
        /// Holds the component being awakened so the helper methods can reach it. Awake sets it
        /// first, and the helpers must run after that.
        /// </summary>
        private UIRatingItemComponent self;

        public override void Awake(UIRatingItemComponent self)
        {
            this.self = self;
            this.FindComponent();
            // Runs after FindComponent because it needs self.transform.
            this.RegComponentEvent();
            this.InitState();
        }
    
        private void FindComponent()
        {
            self.transform = self.GetParent<UI>().GameObject.transform;
            self.cg = self.transform.GetComponent<CanvasGroup>();
            self.buildingIcon = self.transform.Find("buildingIcon").GetComponent<Image>();
            self.ratingValue = self.transform.Find("ratingValue").GetComponent<Text>();
            self.goodIcon = self.transform.Find("goodOrBad/good");
            self.badIcon = self.transform.Find("goodOrBad/bad");
        }
        private void RegComponentEvent()
        {
            Game.GetChildAllToTouchFunc(self.transform, () =>
            {
                var audioClip = Game.Scene.GetBundle<AudioClip>("button");
                SingleInstance<MusicManager>.Instance.PlayEffect(audioClip);
            });
        }
        
        private void InitState()
        {
            self.goodIcon.gameObject.SetActive(false);
            self.badIcon.gameObject.SetActive(false);
        }
    }
}
