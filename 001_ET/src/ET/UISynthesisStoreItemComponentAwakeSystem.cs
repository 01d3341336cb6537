/*
 * Runs once when a store section is created. It stores the component and resolves the section's
 * widgets under the owning UI's GameObject. It then registers a button-sound callback for the
 * section's transform and hides the refresh button by default.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    public class UISynthesisStoreItemComponentAwakeSystem : AwakeSystem<UISynthesisStoreItemComponent>
    {
        private UISynthesisStoreItemComponent self;
        public override void Awake(UISynthesisStoreItemComponent self)
        {
            this.self = self;
            this.FindComponent();
            this.RegComponentEvent();
            this.InitState();
        }
        private void FindComponent()
        {
            self.transform = self.GetParent<UI>().GameObject.transform;
            self.selfBtn = self.transform.GetComponent<Button>();
            // Commodity items are parented under Bg/SellItem, and the title and refresh button sit
            // under Bg/titleBg; the prefab must contain these paths, or GetComponent on a null
            // Find result throws.
            self.commodityParent = self.transform.Find("Bg/SellItem");
            self.titleText = self.transform.Find("Bg/titleBg/titleTxt").GetComponent<Text>();
            self.refreshBtn = self.transform.Find("Bg/titleBg/refreshBtn").GetComponent<Button>();
        }
        private void RegComponentEvent()
        {
            Game.GetChildAllToTouchFunc(self.transform, () =>
            {
                AudioClip clip = EX.GetBundle<AudioClip>(Game.Scene, "button");
                SingleInstance<MusicManager>.Instance.PlayEffect(clip, 1f, 1f);
            });
        }
        private void InitState()
        {
            // The button starts hidden; SetDate shows it only for the 限量供应 type.
            self.refreshBtn.gameObject.SetActive(false);
        }
    }
}
