/*
 * Drives one slot of a production workshop UI. Awake finds the child widgets, hides them and hooks
 * up the buttons. SetData hands the slot a ManufacturingResult; Update then counts down to its
 * endTime each frame, shows the time on the slot and on the owning building's timer bubble, and
 * when time runs out frees the slot, marks the hero's produceState and publishes
 * ManufacturingEndEvent. The finish-now and cancel buttons ask the server and, on success, clear
 * the slot and publish ManufacturingEvent with a null result.
 */
using ClientProtocol;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static ET.TimeFunc;

namespace ET
{
    /// <summary>
    /// 生产工坊子物体
    /// </summary>
    public class HerbalGardenItem : Entity
    {
        public Transform transform { get; set; }
        public int nIndex { get; set; }

        public Action<int> action { get; set; }

        public Button selfButton;
        public Text valueTxt;
        public Button rightNowBtn;
        public Button cancelBtn;
        public Image selfSeletedImg;
        public Image busyIcon;

        /// <summary>
        /// Null means the slot has no job; Update and both button handlers return early in that
        /// case.
        /// </summary>
        private ManufacturingResult manufacturingResult;

        public LotState eLotState;
        public bool isSelected;


        /// <summary>
        /// FindComponent must run first because InitState and RegComponentEvent use the widgets it
        /// finds.
        /// </summary>
        public void Awake(int index, Action<int> action)
        {
            nIndex = index;
            Debug.Log("地块" + nIndex.ToString());
            this.action = action;
            FindComponent();
            InitState();
            RegComponentEvent();
        }

        public void Update()
        {
            if (eLotState == LotState.空闲 || manufacturingResult == null) { return; }
            // The result is divided by 1000 and compared with totals built from the millisecond
            // timestamps, so it is treated here as milliseconds.
            long diff = TimeFunc.ExecDateDiff2(manufacturingResult.endTime);

            // Integer division truncates, e.g. 1999 becomes 1 and 999 becomes 0, so completion
            // below fires while up to just under a second remains.
            diff /= 1000;

            // The owning building is matched by lBaseBuildId against the job's lBuilderId; the
            // lines below assume a match exists.
            BaseBuilding buildingData = UIWorldComponent.Instance.listBuilding.Find(t => t.lBaseBuildId == manufacturingResult.lBuilderId);

            if (diff <= 0)
            {
                buildingData.tips.gameObject.SetActive(true);
                // The hero is looked up by the job's lHeroId and is also assumed to exist.
                SingleInstance<Cache>.Instance.userInfoCache.userInfo.listHero.Find(t => t.lId == manufacturingResult.lHeroId).produceState
                    = HeroInfo.CurProduceState.返回营地;

                buildingData.timeTips.gameObject.SetActive(false);
                eLotState = LotState.空闲;
                valueTxt.text = "0";
                HideMenu();
                manufacturingResult = null;

                Game.EventSystem.Publish(new EventType.ManufacturingEndEvent());
                return;
            }
            if (!valueTxt.gameObject.activeInHierarchy)
            {
                valueTxt.gameObject.SetActive(true);
            }

            string time = MiaoToValue(diff);
            valueTxt.text = time;

            // Several slots can share one building, so the bubble takes the smaller remaining
            // time: stored 120 and diff 90 gives 90, diff 300 leaves 120; a stored value below 2
            // is always replaced.
            if (buildingData.timeRemaining < 2 || buildingData.timeRemaining > diff)
            {
                buildingData.timeRemaining = diff;
                buildingData.totalTime = (manufacturingResult.endTime - manufacturingResult.createTime) / 1000;
            }
            // While the completion tips are showing, the timer bubble is left untouched.
            if (buildingData.tips.gameObject.activeInHierarchy) { return; }
            buildingData.timeTips.gameObject.SetActive(true);
            buildingData.timeTips.Find("Text").GetComponent<Text>().text = MiaoToValue(buildingData.timeRemaining);

            // Fill is the remaining share of the whole job, e.g. 30 of 120 seconds gives 0.25.
            buildingData.timeTips.Find("curTime").GetComponent<Image>().fillAmount = (float)buildingData.timeRemaining / buildingData.totalTime;



        }


        private void InitState()
        {
            valueTxt.gameObject.SetActive(false);
            rightNowBtn.gameObject.SetActive(false);
            cancelBtn.gameObject.SetActive(false);
            busyIcon.gameObject.SetActive(false);
        }

        public void HideMenu()
        {
            valueTxt.gameObject.SetActive(false);
            rightNowBtn.gameObject.SetActive(false);
            cancelBtn.gameObject.SetActive(false);
            busyIcon.gameObject.SetActive(false);
        }
        /// <summary>
        /// Only the time text and busy icon are shown; the finish-now and cancel buttons stay
        /// hidden.
        /// </summary>
        public void ShowMenu()
        {
            valueTxt.gameObject.SetActive(true);
            busyIcon.gameObject.SetActive(true);

        }

        private void FindComponent()
        {
            selfButton = transform.GetComponent<Button>();
            valueTxt = transform.Find("valueTxt").GetComponent<Text>();
            rightNowBtn = transform.Find("rightNowBtn").GetComponent<Button>();
            cancelBtn = transform.Find("cancelBtn").GetComponent<Button>();
            selfSeletedImg = transform.GetComponent<Image>();
            busyIcon = transform.Find("busyIcon").GetComponent<Image>();
        }

        private void RegComponentEvent()
        {
            //注册点击事件

            selfButton.onClick.AddListener(OnAddClick);
            rightNowBtn.onClick.AddListener(rightNowBtnClick);
            cancelBtn.onClick.AddListener(CancelBtnClick);
            // The busy icon must also carry a Button component.
            busyIcon.GetComponent<Button>().onClick.AddListener(() =>
            {
                PromotBox.Show("生产中", 1.5f);
            });
        }

        private void rightNowBtnClick()
        {
            if (manufacturingResult == null) { return; }
            // The callback runs after the server replies, so it works through this captured
            // reference.
            HerbalGardenItem self = this;
            // 获取道具

            SingleInstance<Handler>.Instance.GameRequest(Protocol.GameCmd.Cmd_RightNowHeroProductionGet, manufacturingResult.lManufacturingId, (result) =>
            {
                // Code 400 carries an error message string; codes other than 400 and 200 are
                // ignored.
                if (result.code == 400)
                {
                    PromotBox.Show(result.Get<string>(), 1.5f);
                    return;
                }
                if (result.code == 200)
                {
                    RightNowProductionResult value = result.Get<RightNowProductionResult>();
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSeashellCurrency = value.nSetSeashellCurrency;
                    // Received items go into the backpack, and each one raises its own prompt with
                    // the material name, which is assumed to be in the base data.
                    SingleInstance<Cache>.Instance.userInfoCache.InsertBackPack(value.value);
                    foreach (var item in value.value)
                    {
                        var szStr = SingleInstance<Cache>.Instance.baseData.ListBaseMaterial.Find(t => t.lId == item.lItemId).szName + "x" + item.nCount.ToString();
                        PromotBox.Show("获得" + szStr, 1.5f);
                    }
                    // Here the hero's eState is reset, not the produceState that Update sets.
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.listHero.Find(t => t.lId == self.manufacturingResult.lHeroId).eState = HeroInfo.CurState.空闲;

                    self.manufacturingResult = null;
                    self.eLotState = LotState.空闲;
                    self.HideMenu();
                    Game.EventSystem.Publish(new EventType.ManufacturingEvent() { manufacturingResult = null });

                }
            });

        }

        private void CancelBtnClick()
        {
            if (manufacturingResult == null) { return; }
            HerbalGardenItem self = this;
            SingleInstance<Handler>.Instance.GameRequest(Protocol.GameCmd.Cmd_CancelHeroProductionSet, manufacturingResult.lManufacturingId, (result) =>
            {
                if (result.code == 400)
                {
                    PromotBox.Show(result.Get<string>(), 1.5f);
                    return;
                }
                if (result.code == 200)
                {
                    PromotBox.Show("取消生产成功", 1.5f);
                    CancelProductionResult value = result.Get<CancelProductionResult>();

                    // Reads the field directly, so it relies on manufacturingResult still being
                    // set when the reply arrives.
                    HeroInfo otheHeroInfo = SingleInstance<Cache>.Instance.userInfoCache.userInfo.listHero.Find(t => t.lId == manufacturingResult.lHeroId);
                    otheHeroInfo.eState = HeroInfo.CurState.空闲;

                    self.manufacturingResult = null;
                    self.eLotState = LotState.空闲;
                    self.HideMenu();
                    Game.EventSystem.Publish(new EventType.ManufacturingEvent() { manufacturingResult = null });
                }
            });
        }

        public void OnAddClick()
        {
        }

        /// <summary>
        /// The callback fires only on selection, never on deselection.
        /// </summary>
        public void SetSelected(bool value)
        {
            isSelected = value;
            selfSeletedImg.enabled = value;
            if (value)
            {
                action?.Invoke(nIndex);
            }
        }
        public bool GetSelected()
        {
            return isSelected;
        }

        public void SetData(ManufacturingResult manufacturingResult)
        {
            this.manufacturingResult = manufacturingResult;

            Debug.Log("设置时间" + this.manufacturingResult.endTime.ToString() + "=>" + TimeFunc.GetTimeStamp().ToString());
            // The slot becomes LotState.忙碌 only with at least 1000 ms left: endTime 5000 ms ahead
            // is busy, 800 ms ahead becomes LotState.空闲 at once. The result is kept in both cases,
            // but Update ignores it while the slot is LotState.空闲.
            if (this.manufacturingResult.endTime - TimeFunc.GetTimeStamp() >= 1000)
            {
                eLotState = LotState.忙碌;
                valueTxt.gameObject.SetActive(true);
                busyIcon.gameObject.SetActive(true);
            }
            else
            {
                eLotState = LotState.空闲;
                valueTxt.gameObject.SetActive(false);
                rightNowBtn.gameObject.SetActive(false);
                cancelBtn.gameObject.SetActive(false);
                busyIcon.gameObject.SetActive(false);
            }
            Debug.Log("设置时间" + eLotState.ToString());

        }

        public LotState GetLotState()
        {
            Debug.Log("获取插槽状态" + eLotState.ToString());
            return eLotState;
        }
    }
}
