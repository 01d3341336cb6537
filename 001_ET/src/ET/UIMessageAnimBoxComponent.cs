/*
 * A popup that shows one of three panels, chosen by MessageType, plus a name, a value and optional
 * centre text. Awake caches the child nodes once. Show turns on only the matching panel, fills the
 * texts, stores the OK callback and plays a centre scale-in. A click on okBtn or the root's Button
 * runs that callback; Close then scales the box out and destroys both the GameObject and the
 * entity, so each instance is shown once.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    public class UIMessageAnimBoxComponent : Entity
    {
        public Transform transform;

        public Transform unlockSellItemPanel;
        public Transform unlockBuildingPanel;
        public Transform rewardPanel;

        private Image sellItemIcon;
        private Image buildingIcon;
        private Image rewardIcon;

        private Text rewardCount;

        private Text name;
        private Text value;
        private Text centerValue;

        private Button okBtn;
        private Action okAction;

        /// <summary>
        /// Created with the component, so Show and Close can use it right after Awake.
        /// </summary>
        private UISCTransformAnimCompent anim = new UISCTransformAnimCompent();
        public void Awake()
        {
            unlockSellItemPanel = transform.Find("view/unlockSellItemPanel");
            sellItemIcon = unlockSellItemPanel.Find("IconBg/icon").GetComponent<Image>();
         
            unlockBuildingPanel = transform.Find("view/unlockBuildingPanel");
            buildingIcon = unlockBuildingPanel.Find("IconBg/mask/icon").GetComponent<Image>();
  
            rewardPanel = transform.Find("view/rewardPanel");
            rewardIcon = rewardPanel.Find("IconBg/icon").GetComponent<Image>();
            rewardCount = rewardPanel.Find("IconBg/count").GetComponent<Text>();

            name = transform.Find("view/detail/name").GetComponent<Text>();
            value = transform.Find("view/detail/value").GetComponent<Text>();
            centerValue = transform.Find("view/centerValue").GetComponent<Text>();

            okBtn = transform.Find("view/okBtn").GetComponent<Button>();
            // The root's Button and okBtn share OnOkClick, so a click on either confirms and
            // closes.
            transform.GetComponent<Button>().onClick.AddListener(OnOkClick);
            okBtn.onClick.AddListener(OnOkClick);
        }

        public void Show(MessageType type, Sprite iconSprite, string lockName, string value, Action ok, int count = 1, string centerValue = null)
        {
            // All three panels are hidden first, so a MessageType not in the switch leaves none
            // visible.
            unlockSellItemPanel.gameObject.SetActive(false);
            unlockBuildingPanel.gameObject.SetActive(false);
            rewardPanel.gameObject.SetActive(false);

            transform.gameObject.SetActive(true);
            transform.SetAsLastSibling();
            switch (type)
            {
               
                case MessageType.商品研发:
                    unlockSellItemPanel.gameObject.SetActive(true);
                    sellItemIcon.sprite = iconSprite;
                    break;
                case MessageType.建筑解锁:
                    unlockBuildingPanel.gameObject.SetActive(true);
                    buildingIcon.sprite = iconSprite;
                    break;
                case MessageType.获得奖励:
                    rewardPanel.gameObject.SetActive(true);
                    rewardIcon.sprite = iconSprite;
                    // Only the reward panel shows count; the other types ignore it.
                    rewardCount.text = count.ToString();
                    break;
            }
            // A null centerValue clears the text.
            if (centerValue != null)
            {
                this.centerValue.text = centerValue;
            }
            else
            {
                this.centerValue.text = string.Empty;
            }
          
            this.name.text = lockName;
            this.value.text = value;
            this.okAction = ok;
            anim.ShowAnimation(transform, null, UISCTransformAnimCompent.AnimType.CenterScaleInOut, 0.2f);
        }

        private void OnOkClick()
        {
            // The callback runs before the close animation starts.
            okAction?.Invoke();
            Close();
        }

        public void Close()
        {
            // After the 0.2 s scale-out the GameObject is destroyed and the entity disposed, so
            // this component must not be used after Close.
            anim.CloseAnimation(transform, () =>
            {
                transform.gameObject.SetActive(false);
                UnityEngine.Object.Destroy(transform.gameObject);
                Dispose();
            }, UISCTransformAnimCompent.AnimType.CenterScaleInOut, 0.2f);
        }

    }
}
