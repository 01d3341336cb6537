/*
 * Runs once when a commodity item is created. It stores the component and resolves the item's
 * widgets under the owning UI's GameObject. It then wires the icon button to OnSelfBtnClick and
 * registers a button-sound callback for the item's transform. The buy listener is not added here;
 * SetDate adds it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    public class UISynthesisCommodityItemComponentAwakeSystem : AwakeSystem<UISynthesisCommodityItemComponent>
    {
        private UISynthesisCommodityItemComponent self;
        public override void Awake(UISynthesisCommodityItemComponent self)
        {
            this.self = self;
            FindComponent();
            RegComponentEvent();
            InitState();
        }
        void FindComponent()
        {
            self.transform = self.GetParent<UI>().GameObject.transform;
            self.icon = self.transform.Find("icon").GetComponent<Image>();
            // The detail button is the icon object itself, so tapping the icon opens the detail
            // panel, while the buy button is the separate spend object.
            self.selfBtn = self.icon.transform.GetComponent<Button>();
            self.nameText = self.transform.Find("name").GetComponent<Text>();
            self.priceText = self.transform.Find("spend/price/Text").GetComponent<Text>();
            self.free = self.transform.Find("spend/free");
            // spend contains both the price text and the free marker, so the whole price area acts
            // as the buy button.
            self.buyBtn = self.transform.Find("spend").GetComponent<Button>();
            self.numText = self.transform.Find("number").GetComponent<Text>();
            self.LimitedPurchase = self.transform.Find("LimitedPurchase/Text").GetComponent<Text>();
        }
        void RegComponentEvent()
        {
            self.selfBtn.onClick.AddListener(self.OnSelfBtnClick);
            // Passes the item's root transform and a callback that plays the bundled button clip
            // to Game.GetChildAllToTouchFunc.
            Game.GetChildAllToTouchFunc(self.transform, () =>
            {
                AudioClip clip = EX.GetBundle<AudioClip>(Game.Scene, "button");
                SingleInstance<MusicManager>.Instance.PlayEffect(clip, 1f, 1f);
            });
        }
        void InitState()
        {

        }
    }
}
