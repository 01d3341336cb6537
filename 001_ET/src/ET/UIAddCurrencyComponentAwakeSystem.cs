/*
 * Sets up the add-stamina panel when a UIAddCurrencyComponent awakes. Awake stores the component
 * in a field, then finds the child widgets, registers events and sets the starting look, in that
 * order. The order matters because each later step reads widgets that FindComponent assigned.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    public class UIAddCurrencyComponentAwakeSystem : AwakeSystem<UIAddCurrencyComponent>
    {
        /// <summary>
        /// Awake assigns this before calling any helper, and every helper below reads it, so the
        /// helpers work only inside Awake.
        /// </summary>
        private UIAddCurrencyComponent self;

        public override void Awake(UIAddCurrencyComponent self)
        {
            this.self = self;
            FindComponent();
            this.RegComponentEvent();
            InitState();
        }

        private void FindComponent()
        {
            self.transform = self.GetParent<UI>().GameObject.transform;
            // Adds a new CanvasGroup rather than looking one up, so the prefab does not need to
            // carry one.
            self.cg = self.transform.gameObject.AddComponent<CanvasGroup>();
            self.selfBtn = self.transform.GetComponent<Button>();
            self.addStamina = self.transform.Find("addStamina");
            // Every lookup below is relative to addStamina. If a child path is renamed in the
            // prefab, Find returns null and the chained GetComponent throws a
            // NullReferenceException.
            self.closeBtn = self.addStamina.Find("close").GetComponent<Button>();
            self.watchVideoBtn = self.addStamina.Find("watchVideo/videoBtn").GetComponent<Button>();
            self.videoBtnText = self.watchVideoBtn.transform.Find("btnText").GetComponent<Text>();
            self.videoUnclick = self.watchVideoBtn.transform.Find("unclick");
            self.videoAddCount = self.addStamina.Find("watchVideo/addCount").GetComponent<Text>();
            self.videoTimes = self.addStamina.Find("watchVideo/videoBtn/times").GetComponent<Text>();

            self.diamondBuyBtn = self.addStamina.Find("diamondBuy/buyBtn").GetComponent<Button>();
            self.buyBtnText = self.diamondBuyBtn.transform.Find("value").GetComponent<Text>();
            self.buyAddCount = self.addStamina.Find("diamondBuy/addCount").GetComponent<Text>();
        }

        private void RegComponentEvent()
        {
            self.animCom = new UISCTransformAnimCompent();
            self.RegComponentEvent();
            // Hands the panel root to Game together with a callback that loads the "button" audio
            // clip and plays it through the music manager.
            Game.GetChildAllToTouchFunc(self.transform, () =>
            {
                var clip = EX.GetBundle<AudioClip>(Game.Scene, "button");
                SingleInstance<MusicManager>.Instance.PlayEffect(clip, 1f, 1f);
            });
        }

        private void InitState()
        {
            // Replaces the diamond buy button's sprite with one from the task atlas, overriding
            // whatever the prefab had.
            self.diamondBuyBtn.image.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.TaskAbout_tex).GetSprite("HD_tb_001");
            self.videoUnclick.gameObject.SetActive(false);
        }
    }
}
