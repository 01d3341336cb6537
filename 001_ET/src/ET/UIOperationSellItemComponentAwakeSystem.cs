/*
 * Prepares one sell-goods entry when its component awakes. It caches the root button and the name,
 * icon, background, price, selection frame and experience widgets from fixed child paths, then
 * hides the selection frame and experience panel. SetDate later fills these fields and shows the
 * experience panel only for goods not yet unlocked.
 */
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    public class UIOperationSellItemComponentAwakeSystem : AwakeSystem<UIOperationSellItemComponent>
    {
        private UIOperationSellItemComponent self;
        public override void Awake(UIOperationSellItemComponent self)
        {
            // Holds the component being awakened so the helpers can reach it; overwritten on each
            // Awake.
            this.self = self;

            FindComponent();
            RegComponentEvent();
            InitState();
        }



        private void FindComponent()
        {
            self.transform = self.GetParent<UI>().GameObject.transform;
            // The button sits on the entry's root object; SetDate attaches the click handler to
            // it.
            self.selfBtn = self.transform.GetComponent<Button>();

            self.nameTxt = self.transform.Find("name").GetComponent<Text>();
            self.icon = self.transform.Find("icon").GetComponent<Image>();
            self.iconBg = self.transform.Find("bg").GetComponent<Image>();
            self.prize = self.transform.Find("prize/value").GetComponent<Text>();
            self.selectImg = self.transform.Find("selectImg").GetComponent<Image>();
            // The exp node is cached before its value text, which is found beneath it.
            self.expTransform = self.transform.Find("exp");
            self.expValue = self.expTransform.Find("value").GetComponent<Text>();

        }

        /// <summary>
        /// Nothing is registered here; the click handler is attached in SetDate.
        /// </summary>
        private void RegComponentEvent()
        {
        }

        private void InitState()
        {
            // A new entry starts unselected with experience hidden.
            self.selectImg.gameObject.SetActive(false);
            self.expTransform.gameObject.SetActive(false);
        }
    }
}
