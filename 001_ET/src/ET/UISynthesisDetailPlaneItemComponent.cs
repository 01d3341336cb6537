using System;
using ClientProtocol;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    public class UISynthesisDetailPlaneItemComponent : Entity
    {
        public Transform transform;
        public Button selfBtn;
        public long lId;
        
        public Image icon;
        public Image bg;
        public Image lockImg;

        public Text level;

        public Action selfItemAction;
        /// <summary>
        /// isShow forces the icon to look known, isCurSelect toggles the highlight bg, and isLock
        /// shows the lock image.
        /// </summary>
        public void SetDate(long itemId, bool isShow = false, bool isCurSelect = false, bool isLock = false)
        {
            lId = itemId;
            BaseSynthesis curItem =
                SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => t.lId == lId);
            icon.sprite =
                SingleInstance<AtlasCache>.Instance.Get(AtlasType.Synthesis_Icon_tex)
                    .GetSprite(curItem.szIcon);
            level.text = curItem.nLevel.ToString();

            if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.unlockSynthesisList
                                       .Contains(lId) | isShow)
            {
                SetIconKnown(isLock, true);
            }
            else
            {
                SetIconKnown(isLock, false);
            }

            bg.gameObject.SetActive(isCurSelect);
        }

        /// <summary>
        /// A known but locked icon turns grey instead of white. An unknown icon stays black, and
        /// the lock image follows isLock either way.
        /// </summary>
        void SetIconKnown(bool isLock = false, bool isKnown = true)
        {
            if (isKnown)
            {
                icon.color = Color.white;
                if (isLock)
                {
                    icon.color = Color.grey;
                } 
            }
            else
            {
                icon.color = Color.black;
            }
            lockImg.gameObject.SetActive(isLock);
        }

        public void OnSelfBtnClick()
        {
            selfItemAction?.Invoke();
        }
    }
}
