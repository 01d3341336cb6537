/*
 * Drives the top status bar: currencies, stamina, level and experience, plus a debug settings
 * panel, a game settings panel, a guide mask and several overlay panels. The awake system
 * publishes the component as UIStatusbarCompent.Instance. It then resolves the child controls by
 * hierarchy path, registers listeners and sets the initial state, in that order, because the
 * listeners and InitState use references found in the first step. An update system forwards each
 * frame to the component's Update. The UI event reuses or creates the "UIStatusBar" UI and
 * releases its bundle on removal.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DragonBones;
using ClientProtocol;

namespace ET
{
    [ObjectSystemAttribute]
    public class UIStatusbarCompentAwakeSystem : AwakeSystem<UIStatusbarCompent> {
        /// <summary>
        /// Assigned again in FindComponent to the same parent transform; the helper methods read
        /// this field instead of self.transform.
        /// </summary>
        private Transform transform;
        private UIStatusbarCompent self;
        public override void Awake(UIStatusbarCompent self) {
            self.transform = self.GetParent<UI>().GameObject.transform;
            this.self = self;
            // Published before the lookups so other code can reach this status bar through the
            // static Instance. A later awake overwrites it.
            UIStatusbarCompent.Instance = self;
            this.FindComponent();
            this.RegComponentEvent();
            this.InitState();
        }

        private void FindComponent() {
            // Each path below must match the prefab hierarchy. Find returns null for a missing
            // child, and the chained GetComponent call then throws, which stops Awake before
            // listeners are registered.
            this.transform = self.GetParent<UI>().GameObject.transform;

            self.SeashellPlusBtn = this.transform.Find("StatusBar/BgImg/SeashellCurrencyBgImg/SeashellPlusBtn")
                .GetComponent<Button>();
            self.SeashellImage = this.transform.Find("StatusBar/BgImg/SeashellCurrencyBgImg/SeashellImage")
                .GetComponent<Image>();
            self.SeashellTxt =
                this.transform.Find("StatusBar/BgImg/SeashellCurrencyBgImg/SeashellTxt").GetComponent<Text>();


            //体力相关
            self.StaminaTransform = this.transform.Find("StatusBar/BgImg/StaminaBgImg");
            self.StaminaImg =
                this.transform.Find("StatusBar/BgImg/StaminaBgImg/StaminaImg").GetComponent<Image>();
            self.StaminaTxt =
                this.transform.Find("StatusBar/BgImg/StaminaBgImg/StaminaTxt").GetComponent<Text>();
            self.restoreTimeTxt =
                this.transform.Find("StatusBar/BgImg/StaminaBgImg/restoreTime").GetComponent<Text>();
            self.StaminaPlusBtn =
                this.transform.Find("StatusBar/BgImg/StaminaBgImg/StaminaPlusBtn").GetComponent<Button>();
            self.infiniteStaminaImg =
                this.transform.Find("StatusBar/BgImg/StaminaBgImg/infiniteStaminaImg").GetComponent<Image>();
            self.infiniteStaminaMoveLight =
                this.transform.Find("StatusBar/BgImg/StaminaBgImg/infiniteStaminaImg/moveLight");

            self.UserLevelInfoBtn = this.transform.Find("StatusBar/BgImg/LevelAndExperience").GetComponent<Button>();
            self.ExpFillImg = this.transform.Find("StatusBar/BgImg/LevelAndExperience/ExpFillImg").GetComponent<Image>();
            self.expTxt = this.transform.Find("StatusBar/BgImg/LevelAndExperience/ExpTxt").GetComponent<Text>();
            self.levelTxt = this.transform.Find("StatusBar/BgImg/LevelAndExperience/LevelBg/value").GetComponent<Text>();
            self.receiveGoParent = this.transform.Find("ReceiveGoParent");
            self.levelAnim = this.transform.Find("StatusBar/BgImg/LevelAndExperience/LevelBg/Armature").GetComponent<UnityArmatureComponent>();
            self.setBtn = this.transform.Find("StatusBar/BgImg/setBtn").GetComponent<Button>();
            self.setPlanel = this.transform.Find("StatusBar/BgImg/setPlanel");
            // The debug controls are looked up relative to setPlanel, so setPlanel must be found
            // before them.
            self.receiveSet = self.setPlanel.Find("receive").GetComponent<Toggle>();
            self.buildingUnlock = self.setPlanel.Find("buildingUnlock").GetComponent<Button>();
            self.resetBuildingLevel = self.setPlanel.Find("resetBuildingLevel").GetComponent<Button>();
            self.clearSilver = self.setPlanel.Find("clearSilver").GetComponent<Button>();
            self.addSilver_9 = self.setPlanel.Find("addSilver_9").GetComponent<Button>();
            self.addSilver_12 = self.setPlanel.Find("addSilver_12").GetComponent<Button>();
            self.addStar = self.setPlanel.Find("addStar").GetComponent<Button>();
            self.addStamina = self.setPlanel.Find("addStamina").GetComponent<Button>();
            self.inputField = self.setPlanel.Find("InputField").GetComponent<InputField>();
            self.getInput = self.setPlanel.Find("getInput").GetComponent<Button>();

            self.SilverTransform = this.transform.Find("StatusBar/BgImg/SilverCurrencyBgImg");
            self.SilverPlusBtn =
                this.transform.Find("StatusBar/BgImg/SilverCurrencyBgImg/SilverPlusBtn").GetComponent<Button>();
            self.SilverImage =
                this.transform.Find("StatusBar/BgImg/SilverCurrencyBgImg/SilverImage").GetComponent<Image>();
            self.SilverTxt =
                this.transform.Find("StatusBar/BgImg/SilverCurrencyBgImg/SilverTxt").GetComponent<Text>();

            self.starsTransform = this.transform.Find("StatusBar/BgImg/StarsBgImg");
            self.StarsPlusBtn = this.transform.Find("StatusBar/BgImg/StarsBgImg/StarsPlusBtn").GetComponent<Button>();
            self.StarsImage = this.transform.Find("StatusBar/BgImg/StarsBgImg/StarsImage").GetComponent<Image>();
            self.StarsTxt = this.transform.Find("StatusBar/BgImg/StarsBgImg/StarsTxt").GetComponent<Text>();

            //建筑评价
            self.BuildingRatingTransform = this.transform.Find("StatusBar/BgImg/BuildingRatingBgImg");
            self.BuildingRatingImage = this.transform.Find("StatusBar/BgImg/BuildingRatingBgImg/BuildingRatingImage")
                .GetComponent<Image>();
            self.BuildingRatingTxt =
                this.transform.Find("StatusBar/BgImg/BuildingRatingBgImg/BuildingRatingTxt").GetComponent<Text>();

            //游戏设置
            self.gameSetBtn = this.transform.Find("StatusBar/BgImg/gameSetBtn").GetComponent<Button>();
            self.GameSet = this.transform.Find("GameSet");
            self.gameSetColseBtn = self.GameSet.Find("planel/closeBtn").GetComponent<Button>();
            self.BGMSet = self.GameSet.Find("planel/bg/value/BGMSet").GetComponent<Button>();
            // The slider and its label are nested under the setting button, so BGMSet must be
            // found before them. The sound-effect pair below follows the same chain.
            self.BgmSlider = self.BGMSet.transform.Find("Toggle").GetComponent<Slider>();
            self.BgmSetValue = self.BgmSlider.transform.Find("Text").GetComponent<Text>();
            self.AcousticeSet = self.GameSet.Find("planel/bg/value/AcousticeSet").GetComponent<Button>();
            self.AcousticeSlider = self.AcousticeSet.transform.Find("Toggle").GetComponent<Slider>();
            self.AcousticeSetValue = self.AcousticeSlider.transform.Find("Text").GetComponent<Text>();
            self.PrivacySet = self.GameSet.Find("planel/bg/value/PrivacySet").GetComponent<Button>();

            self.guideMask = this.transform.Find("GuideMask").GetComponent<Transform>();
            self.topUnclick = self.guideMask.Find("topUnclick");
            self.maskImg = self.guideMask.Find("mask").GetComponent<Image>();
            // The mask button is the Button on the same object as maskImg, so tapping the mask
            // image triggers it.
            self.maskBtn = self.maskImg.transform.GetComponent<Button>();
            self.maskBg = self.guideMask.Find("maskBg").GetComponent<Image>();

            self.WarningImg = this.transform.Find("Warning").GetComponent<Image>();
            self.CarcaturePanel = this.transform.Find("Caricature").GetComponent<Image>();
            self.CarcatureParent = self.CarcaturePanel.transform.Find("parent");
            self.unlockFunction = this.transform.Find("UnlockFunction");
            self.functionBtn = self.unlockFunction.Find("Button").GetComponent<Button>();
            self.functionIcon = self.unlockFunction.Find("Button/Icon").GetComponent<Image>();

        }

        private void RegComponentEvent() {
            // The callback plays the shared "button" clip through MusicManager when children of
            // the status bar are touched.
            Game.GetChildAllToTouchFunc(this.transform, () => {
                var audioClip = Game.Scene.GetBundle<AudioClip>("button");
                SingleInstance<MusicManager>.Instance.PlayEffect(audioClip);
            });
            self.UserLevelInfoBtn.onClick.AddListener(delegate {
                // Level info opens only when the user's unlock list has an entry with lId 1.
                // Otherwise a prompt is shown and nothing opens.
                var unlock = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(o => o.lId == 1);
                if (unlock ==null)
                {
                    PromotBox.Show("请先完成篝火重建");
                    return;
                }

                UIUserLevelInfoFactory.Show();
            });
            self.StaminaPlusBtn.onClick.AddListener(delegate { UIAddCurrencyFactory.Show(ConsumptionType.体力); });
            self.setBtn.onClick.AddListener(delegate { self.setPlanel.gameObject.SetActive(true); });
            // The panel's own Button acts as a backdrop: tapping it hides the panel that setBtn
            // opened.
            self.setPlanel.GetComponent<Button>().onClick.AddListener(delegate
            {
                self.setPlanel.gameObject.SetActive(false);
            });

            self.receiveSet.onValueChanged.AddListener(delegate (bool isOn) 
            {
                // The toggle only stores its state in isShowReceive; nothing else happens here.
                self.isShowReceive = isOn;
            });
            // Each debug button sends a fixed code to AdminSet. Note that addStar sends 10007 and
            // addStamina sends 10006, so the codes do not follow the order of the buttons.
            self.buildingUnlock.onClick.AddListener(delegate {
                self.AdminSet(10001);
            });
            self.resetBuildingLevel.onClick.AddListener(delegate {
                self.AdminSet(10002);
            });
            self.clearSilver.onClick.AddListener(delegate {
                self.AdminSet(10003);
            });
            self.addSilver_9.onClick.AddListener(delegate {
                self.AdminSet(10004);
            });
            self.addSilver_12.onClick.AddListener(delegate {
                self.AdminSet(10005);
            });
            self.addStar.onClick.AddListener(delegate
            {
                self.AdminSet(10007);
            });
            self.addStamina.onClick.AddListener(delegate {
                self.AdminSet(10006);
            });
            self.getInput.onClick.AddListener(delegate() { 
                // Empty input is ignored without a prompt.
                if(self.inputField.text.Length > 0)
                {
                    for (int i = 0; i < self.inputField.text.Length; i++)
                    {
                        // The values 48 to 57 are the ASCII codes for '0' to '9', so only unsigned
                        // decimal digits pass. For example, "123" passes, "12a" fails at index 2,
                        // and "-5" fails at index 0. Any failure shows a prompt and returns before
                        // parsing.
                        if (self.inputField.text[i] < 48 || self.inputField.text[i] > 57)
                        {
                            PromotBox.Show("请输入纯数字");
                            return;
                        }
                    }

                    // The digits are parsed as a long and matched against synthesis ids. A match
                    // is announced by its szName and its id is passed to AdminSet as an int; no
                    // match gives an invalid-id prompt.
                    var baseSynthesis = SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => t.lId == long.Parse(self.inputField.text));
                    if(baseSynthesis != null)
                    {
                        PromotBox.Show("获得" + baseSynthesis.szName);
                        self.AdminSet((int)baseSynthesis.lId);
                    }
                    else
                    {
                        PromotBox.Show("无效id");
                    }
                }
            });

            self.gameSetBtn.onClick.AddListener(delegate { self.GameSet.gameObject.SetActive(true); });
            // As with setPlanel, tapping the GameSet root's Button closes the panel, and so does
            // the close button inside it.
            self.GameSet.GetComponent<Button>().onClick.AddListener(delegate
            {
                self.GameSet.gameObject.SetActive(false);
            });
            self.gameSetColseBtn.onClick.AddListener(delegate {
                self.GameSet.gameObject.SetActive(false);
            });
            self.BGMSet.onClick.AddListener(self.OnBgmSetClick);
            self.AcousticeSet.onClick.AddListener(self.OnAcousticeSetClick);
            self.PrivacySet.onClick.AddListener(MelravanGameHelper.OnPersonalPrivacySettingClick);

        }

        private void InitState()
        {
            // The user info, nickname and level/experience displays are filled from current data
            // first, and then the panels are hidden.
            self.UpdateUserInfoUI();
            self.UpdateUserNickName();
            self.UpdateUserLevelAndExp();
            self.setPlanel.gameObject.SetActive(false);

            self.GameSet.gameObject.SetActive(false);
            // Both volume sliders are set to their maximum with an "ON" label here, whatever
            // values they had before.
            self.BgmSlider.value = self.BgmSlider.maxValue;
            self.BgmSetValue.text = "ON        ";
            self.AcousticeSlider.value = self.AcousticeSlider.maxValue;
            self.AcousticeSetValue.text = "ON        ";
            // The guide mask, warning, caricature and unlock-function overlays start hidden and
            // must be shown explicitly.
            self.guideMask.gameObject.SetActive(false);
            self.WarningImg.gameObject.SetActive(false);
            self.CarcaturePanel.gameObject.SetActive(false);
            self.unlockFunction.gameObject.SetActive(false);
        }
        
    }

    [ObjectSystemAttribute]
    public class UIStatusbarCompentUpdateSystem : UpdateSystem<UIStatusbarCompent>
    {
        /// <summary>
        /// Forwards the per-frame update to the component's own Update method.
        /// </summary>
        public override void Update(UIStatusbarCompent self)
        {
            self.Update();
        }
    }

    [UIEvent("UIStatusBar")]
    public class UIStatusbarEvent : AUIEvent {
        public override async ETTask<UI> OnCreate(UIComponent uiComponent) {
            // Returns the already registered status bar if there is one; a new UI is created only
            // when none exists.
            UI ui =UIComponentSystem.Get(UIComponent.Instance, "UIStatusBar");
            if (ui == null)
            {
                ui = EX.CreateUI<UIStatusbarCompent>(this, "UIStatusBar");
            }
            await ETTask.CompletedTask;
            return ui;
        }

     
        public override void OnRemove(UIComponent uiComponent) 
        {
            // Releases the bundle by the plain UI name when the UI is removed.
            SingleInstance<ResCache>.Instance.UnBundle("UIStatusBar");
        }
    
    }


    
}
