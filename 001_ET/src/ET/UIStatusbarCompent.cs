/*
 * Drives the game's top status bar: it shows the cached user data held in SingleInstance<Cache>
 * (shell and silver currency, stamina, stars, building rating, level and experience) and refreshes
 * it after server replies. Update is meant to be called repeatedly: it runs the stamina-restore
 * countdown, asks the server for new stamina through CheckStamins, and draws the shrinking
 * infinite-stamina bar. Query methods scan the unlocked buildings for the cheapest next star
 * requirement or silver upgrade. They leave their result in the shared fields minStarNeed and
 * minBuildingUpgrade, so the Is* checks call the Get* scans first and then read those fields.
 * DOTween drives the settings toggles, the reward icons that fly into the bar, the guide mask, the
 * intro picture sequence and the unlock-function popup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ClientProtocol;
using UnityEngine.EventSystems;
using Protocol;

namespace ET
{
    /// <summary>
    /// Entity holding references to every status-bar widget, plus the helpers that read the shared
    /// user cache and animate rewards toward those widgets.
    /// </summary>
    public class UIStatusbarCompent : Entity
    {
        #region 第一行状态栏
        //第一行状态栏
        public Transform transform;

        public Button SeashellPlusBtn;
        public Image SeashellImage;
        public Text SeashellTxt;

        public Transform StaminaTransform;//优惠体力按钮
        public Image StaminaImg;
        public Text StaminaTxt;
        public Text restoreTimeTxt;
        public Button StaminaPlusBtn;

        //无限体力剩余时间条
        public Image infiniteStaminaImg;
        public Transform infiniteStaminaMoveLight;

        public Button UserLevelInfoBtn;
        public Image ExpFillImg;
        public Text expTxt;
        public Text levelTxt;

        public Transform receiveGoParent;

        //用户等级动画
        public DragonBones.UnityArmatureComponent levelAnim;

        //设置界面
        public Button setBtn;
        public Transform setPlanel;
        public Toggle receiveSet;

        //管理员界面
        public InputField inputField;
        public Button buildingUnlock;
        public Button resetBuildingLevel;
        public Button clearSilver;
        public Button addSilver_9;
        public Button addSilver_12;
        public Button addStar;
        public Button addStamina;
        public Button getInput;

        //第二行状态栏
        public Transform SilverTransform;
        public Button SilverPlusBtn;
        public Image SilverImage;
        public Text SilverTxt;

        public Transform starsTransform;
        public Button StarsPlusBtn;
        public Image StarsImage;
        public Text StarsTxt;


        //增加建筑评级
        public Transform BuildingRatingTransform;
        public Image BuildingRatingImage;
        public Text BuildingRatingTxt;

        /// <summary>
        /// Written by GetMinStarNeed and read by IsStarEnought; 0 means no unlocked synthesis
        /// building has a next-level star requirement.
        /// </summary>
        public int minStarNeed;
        /// <summary>
        /// Written by GetMinBuildingUpgrade as a decimal string, so very large silver amounts can
        /// be compared through LargeNumberHelper; "0" means no upgrade cost was found.
        /// </summary>
        public string minBuildingUpgrade;

        //游戏设置
        public Button gameSetBtn;
        public Transform GameSet;
        public Button gameSetColseBtn;
        public Button BGMSet;
        public Button AcousticeSet;
        public Button PrivacySet;
        public Slider BgmSlider;
        public Slider AcousticeSlider;
        public Text BgmSetValue;
        public Text AcousticeSetValue;

        public void addAcitonToDic(Action BackAciton)
        {
        }

        /// <summary>
        /// Treats BgmSlider as a two-state switch: at maxValue it turns music off, and at minValue
        /// it turns music on. While the 0.5 s slide tween is still running the value sits between
        /// the two, so a click at that time matches neither branch and does nothing.
        /// </summary>
        public void OnBgmSetClick()
        {
            if (BgmSlider.value == BgmSlider.maxValue)
            {
                // Runs the music manager's stop callback once, then clears it so a later off-click
                // cannot run the same callback again.
                SingleInstance<MusicManager>.Instance.RemoveBGMAction?.Invoke();
                SingleInstance<MusicManager>.Instance.RemoveBGMAction = null;

                DOTween.To(() => BgmSlider.value, x => BgmSlider.value = x, BgmSlider.minValue, 0.5f);

                // Kills any fade still running on the label so two quick toggles cannot leave it
                // half faded; the label fades out over 0.25 s, the text is swapped, and it fades
                // back in over 0.25 s.
                BgmSetValue.DOKill();
                BgmSetValue.DOFade(0, 0.25f).OnComplete(() =>
                {
                    BgmSetValue.text = "      OFF";
                    BgmSetValue.DOFade(1, 0.25f);
                });
            }
            else if (BgmSlider.value == BgmSlider.minValue)
            {
                // Turning music on restarts the "RHGameBgm" clip from this entity's bundle.
                SingleInstance<MusicManager>.Instance.PlayMusic(EX.GetBundle<AudioClip>(this, "RHGameBgm"));

                DOTween.To(() => BgmSlider.value, x => BgmSlider.value = x, BgmSlider.maxValue, 0.5f);

                BgmSetValue.DOKill();
                BgmSetValue.DOFade(0, 0.25f).OnComplete(() =>
                {
                    BgmSetValue.text = "ON        ";
                    BgmSetValue.DOFade(1, 0.25f);
                });
            }
        }

        /// <summary>
        /// 
        /// 点击环境音效开关
        /// 
        /// </summary>
        public void OnAcousticeSetClick()
        {
            if (AcousticeSlider.value == AcousticeSlider.maxValue)
            {
                // Unlike the music switch, this only flips the manager's isPlayAcoustice flag; no
                // clip is started or stopped here.
                SingleInstance<MusicManager>.Instance.isPlayAcoustice = false;
                DOTween.To(() => AcousticeSlider.value, x => AcousticeSlider.value = x, AcousticeSlider.minValue, 0.5f);

                AcousticeSetValue.DOKill();
                AcousticeSetValue.DOFade(0, 0.25f).OnComplete(() =>
                {
                    AcousticeSetValue.text = "      OFF";
                    AcousticeSetValue.DOFade(1, 0.25f);
                });
            }
            else if (AcousticeSlider.value == AcousticeSlider.minValue)
            {
                SingleInstance<MusicManager>.Instance.isPlayAcoustice = true;
                DOTween.To(() => AcousticeSlider.value, x => AcousticeSlider.value = x, AcousticeSlider.maxValue, 0.5f);

                AcousticeSetValue.DOKill();
                AcousticeSetValue.DOFade(0, 0.25f).OnComplete(() =>
                {
                    AcousticeSetValue.text = "ON        ";
                    AcousticeSetValue.DOFade(1, 0.25f);
                });
            }
        }

        /// <summary>
        /// Static handle that the level-guide code and the admin reply handlers use to reach the
        /// status bar, so it must be set before those paths run.
        /// </summary>
        public static UIStatusbarCompent Instance = null;

        /// <summary>
        /// 根据从UI数据缓存更新UI界面
        /// </summary>
        public void UpdateUserInfoUI()
        {
            // Shell, stamina and rating are shown as plain numbers. Silver is a string passed
            // through LargeNumberHelper.LargeNumberTransformed for display.
            SeashellTxt.text = SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSeashellCurrency.ToString() ?? "";

            StaminaTxt.text = SingleInstance<Cache>.Instance.userInfoCache.userInfo.Stamina.ToString() ?? "";
            BuildingRatingTxt.text = SingleInstance<Cache>.Instance.userInfoCache.userInfo.buildingRating.ToString();

            SilverTxt.text = LargeNumberHelper.LargeNumberTransformed(SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency);
            // The star label also works as change detection: the unlock-building sell items are
            // refreshed only when the cached star count differs from the text already on screen,
            // not on every call.
            if (StarsTxt.text != SingleInstance<Cache>.Instance.userInfoCache.userInfo.stars.ToString())
            {
                StarsTxt.text = SingleInstance<Cache>.Instance.userInfoCache.userInfo.stars.ToString();
                foreach (var item in UIWorldComponent.Instance.listUnlockBuilding)
                {
                    item.UpBuildingUnlockSellItenDate();
                }

            }
        }

        public void UpdateUserNickName()
        {
        }

        /// <summary>
        /// 判断选择建筑是否达到所需星星
        /// </summary>
        /// <param name="buildingId"></param>
        /// <returns></returns>
        public bool GetBuildingStarNeed(long buildingId)
        {
            var curUserBuilding = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t => t.lId == buildingId);
            if (curUserBuilding == null)
            {
                return false;
            }
            var b = SingleInstance<Cache>.Instance.baseData.ListBaseBuilderUnlock.Find(t => t.lId == buildingId);
            if (b == null)
            {
                return false;
            }
            if (!b.isHaveSynthesis)
            {
                return false;
            }
            // The next level's requirement is looked up at lockLevel + 1. For example, a building
            // at lockLevel 2 is checked against the nLevel 3 sell-goods entry.
            var c = SingleInstance<Cache>.Instance.baseData.ListBaseOperationSellGoods.Find(t => t.buildinId == buildingId).sellGoods.Find(t => t.nLevel == curUserBuilding.lockLevel + 1);
            if (c == null)
            {
                return false;
            }
            if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.stars < c.needStars)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Finds the unlocked synthesis building whose next level needs the fewest stars. It stores
        /// that count in minStarNeed and returns the building id, or 0 when none qualifies.
        /// </summary>
        public long GetMinStarNeed()
        {
            minStarNeed = 0;
            long buildingId = 0;
            foreach (var item in SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks)
            {
                if (SingleInstance<Cache>.Instance.baseData.ListBaseBuilderUnlock.Find(t => t.lId == item.lId).isHaveSynthesis)
                {
                    var c = SingleInstance<Cache>.Instance.baseData.ListBaseOperationSellGoods.Find(t => t.buildinId == item.lId).sellGoods.Find(t => t.nLevel == item.lockLevel + 1);
                    if (c != null)
                    {
                        // Because 0 stands for "nothing picked yet", the first candidate always
                        // wins. After that a candidate replaces the current pick only with a
                        // strictly smaller needStars, so on a tie the earlier building in
                        // userBuilderUnlocks is kept.
                        if (minStarNeed == 0 || minStarNeed > c.needStars)
                        {
                            minStarNeed = c.needStars;
                            buildingId = item.lId;
                        }
                    }

                }
            }
            return buildingId;
        }

        /// <summary>
        /// For each unlocked synthesis building it prices three upgrade kinds at the building's
        /// current levels: profit (at profitLevel), sell speed (at salespersonLevel) and production
        /// speed (at productivityLevel). Each price is the base cost multiplied by the building's
        /// needMoreTimes, done as string multiplication. It keeps the cheapest price in
        /// minBuildingUpgrade and reports its building id and upgrade type.
        /// </summary>
        private long GetMinBuildingUpgrade(out OperationBuildingShowActionType upgrandeType)
        {
            minBuildingUpgrade = "0";
            string needMoney;

            long buildingId = 0;
            // Defaults to the 利润升级 type, so the out value is set even when no building qualifies
            // and the method returns 0.
            upgrandeType = OperationBuildingShowActionType.利润升级;
            foreach (var item in SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks)
            {
                var b = SingleInstance<Cache>.Instance.baseData.ListBaseBuilderUnlock.Find(t => t.lId == item.lId);
                if (b != null)
                {
                    if (b.isHaveSynthesis)
                    {
                        var profit = SingleInstance<Cache>.Instance.baseData.ListBaseOperationUpgradeDate.Find(t => t.nLevel == item.profitLevel);
                        if (profit != null)
                        {
                            needMoney = LargeNumberHelper.StringPositiveMultiplication(b.needMoreTimes.ToString(), profit.profitUpgradeNeed.ToString());
                            // A price replaces the current pick when none is held yet ("0"), or
                            // when CompareStringLarge returns the current minimum, meaning the
                            // held value is the larger one. Example: with "500" held and a new
                            // cost of "300", the helper returns "500" and "300" is kept.
                            if ((minBuildingUpgrade == "0" || LargeNumberHelper.CompareStringLarge(minBuildingUpgrade, needMoney) == minBuildingUpgrade))
                            {
                                minBuildingUpgrade = needMoney;
                                buildingId = item.lId;
                                upgrandeType = OperationBuildingShowActionType.利润升级;
                            }
                        }
                        var sell = SingleInstance<Cache>.Instance.baseData.ListBaseOperationUpgradeDate.Find(t => t.nLevel == item.salespersonLevel);
                        // Sell and production upgrades are considered only when their level config
                        // has a positive sellNeedTime or fabricateNeedTime; a level with zero
                        // there is skipped.
                        if (sell != null && sell.sellNeedTime > 0)
                        {
                            needMoney = LargeNumberHelper.StringPositiveMultiplication(b.needMoreTimes.ToString(), sell.sellSpeedUpgradeNeed.ToString());
                            if ((minBuildingUpgrade == "0" || LargeNumberHelper.CompareStringLarge(minBuildingUpgrade, needMoney) == minBuildingUpgrade))
                            {
                                minBuildingUpgrade = needMoney;
                                buildingId = item.lId;
                                upgrandeType = OperationBuildingShowActionType.出售升级;
                            }
                        }
                        var condition = SingleInstance<Cache>.Instance.baseData.ListBaseOperationUpgradeDate.Find(t => t.nLevel == item.productivityLevel);
                        if (condition != null && condition.fabricateNeedTime > 0)
                        {
                            needMoney = LargeNumberHelper.StringPositiveMultiplication(b.needMoreTimes.ToString(), condition.produceSpeedUpgradeNeed.ToString());
                            if ((minBuildingUpgrade == "0" || LargeNumberHelper.CompareStringLarge(minBuildingUpgrade, needMoney) == minBuildingUpgrade))
                            {
                                minBuildingUpgrade = needMoney;
                                buildingId = item.lId;
                                upgrandeType = OperationBuildingShowActionType.生产升级;
                            }
                        }
                    }
                }
            }
            return buildingId;
        }

        /// <summary>
        /// 判断星星是否够用
        /// </summary>
        /// <param name="buildingId"></param>
        /// <returns></returns>
        public bool IsStarEnought(out long buildingId)
        {
            // GetMinStarNeed must run first because it refreshes minStarNeed, which is read on the
            // next line.
            buildingId = GetMinStarNeed();
            // False when no star requirement exists (minStarNeed 0) or the cached stars fall
            // short. The out buildingId is still filled, so callers get the candidate even when
            // this returns false.
            if (minStarNeed == 0 || SingleInstance<Cache>.Instance.userInfoCache.userInfo.stars < minStarNeed)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 判断银币是否够用
        /// </summary>
        /// <param name="buildingId"></param>
        /// <param name="upgrandeType"></param>
        /// <returns></returns>
        public bool IsWillUpgradeBuilding(out long buildingId, out OperationBuildingShowActionType upgrandeType)
        {
            // GetMinBuildingUpgrade refreshes minBuildingUpgrade before the comparison below reads
            // it.
            OperationBuildingShowActionType select;
            buildingId = GetMinBuildingUpgrade(out select);
            upgrandeType = select;
            // Returns true only when a cost exists and CompareStringLarge(cost, silver) returns
            // something other than the cost, i.e. the silver string wins the comparison.
            if (minBuildingUpgrade == "0" || LargeNumberHelper.CompareStringLarge(minBuildingUpgrade, SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency) == minBuildingUpgrade)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 判断是否把建筑提升至下一级循环所有级
        /// </summary>
        /// <returns></returns>
        public bool IsWillUpgrandeBuildingAnimTip()
        {
            foreach (var building in SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks)
            {
                var buildingData = UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == building.lId);
                var name = SingleInstance<Cache>.Instance.baseData.ListBaseBuilderUnlock.Find(t => t.lId == building.lId);
                if (buildingData != null)
                {
                    string sellMoney = "0";
                    string produceMoney = "0";
                    // Example: salespersonLevel 3 with a span of 2 prices levels 3 and 4. With
                    // costs 100 and 200 and needMoreTimes 2, sellMoney becomes "600". A missing
                    // level config stops the sum early, and a zero cost adds nothing.
                    for (int i = building.salespersonLevel; i < building.salespersonLevel + SingleInstance<Cache>.Instance.baseData.Constant.BuildingSellUpgrandeLevel; i++)
                    {
                        var updateDate = SingleInstance<Cache>.Instance.baseData.ListBaseOperationUpgradeDate.Find(t => t.nLevel == i);
                        if (updateDate != null)
                        {
                            if (updateDate.sellSpeedUpgradeNeed != 0)
                            {
                                string money = LargeNumberHelper.StringPositiveMultiplication(updateDate.sellSpeedUpgradeNeed.ToString(), name.needMoreTimes.ToString());
                                sellMoney = LargeNumberHelper.StringIntAdd(sellMoney, money);
                            }
                        }
                        else break;
                    }
                    for (int i = building.productivityLevel; i < building.productivityLevel + SingleInstance<Cache>.Instance.baseData.Constant.BuildingProduceUpgrandeLevel; i++)
                    {
                        var updateDate = SingleInstance<Cache>.Instance.baseData.ListBaseOperationUpgradeDate.Find(t => t.nLevel == i);
                        if (updateDate != null)
                        {
                            if (updateDate.produceSpeedUpgradeNeed != 0)
                            {

                                string money = LargeNumberHelper.StringPositiveMultiplication(updateDate.produceSpeedUpgradeNeed.ToString(), name.needMoreTimes.ToString());
                                produceMoney = LargeNumberHelper.StringIntAdd(produceMoney, money);
                            }
                        }
                        else break;
                    }
                    // A sum still at "0" is ignored. Otherwise the building qualifies when
                    // CompareStringLarge(silver, sum) does not return the sum.
                    if (sellMoney != "0" && LargeNumberHelper.CompareStringLarge(SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency, sellMoney) != sellMoney)
                    {
                        return true;
                    }
                    if (produceMoney != "0" && LargeNumberHelper.CompareStringLarge(SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency, produceMoney) != produceMoney)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        //建筑危机提示
        public Image WarningImg;
        /// <summary>
        /// Always kills the previous tween and resets the colour to white before deciding. Calling
        /// it repeatedly therefore never stacks pulse loops, and hiding it leaves the image fully
        /// opaque for the next show.
        /// </summary>
        public void AttackWarningSet(bool isSetShow = false)
        {
            WarningImg.gameObject.SetActive(isSetShow);
            WarningImg.DOKill();
            WarningImg.color = Color.white;
            if (isSetShow)
            {
                // Fades alpha to 0 over 1 s and back, forever, until the next call to this method
                // kills it.
                WarningImg.DOColor(new Color(1, 1, 1, 0), 1).SetLoops(-1, LoopType.Yoyo);
            }
        }

        public long curOnlineTime = 0;

        public System.Action UpGradeEndAction;
        public bool isShowReceive = true;
        /// <summary>
        /// Start of the current infinite-stamina window, taken when the entity is created. Update
        /// measures the bar's fill against the span from here to unUseStaminaTime.
        /// </summary>
        public long starInfiniteTime = TimeFunc.GetTimeStamp();

        public void Update()
        {
            // The restore countdown appears only while stamina is below 100.
            if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.Stamina < 100)
            {
                restoreTimeTxt.gameObject.SetActive(true);
                // The restore moment is starRestoreStaminaTime + 120000. That and the /1000 here
                // show timestamps are in milliseconds, so each restore step lasts 120 s.
                var second = TimeFunc.ExecDateDiff2(SingleInstance<Cache>.Instance.userInfoCache.userInfo.starRestoreStaminaTime + 120000) / 1000;
                restoreTimeTxt.text = TimeFunc.MiaoToSFM(second);
                if (TimeFunc.GetTimeStamp() - SingleInstance<Cache>.Instance.userInfoCache.userInfo.starRestoreStaminaTime >= 120000)
                {
                    // Once 120000 ms have passed since the last restore time, the server is asked
                    // for the new stamina. Its reply moves starRestoreStaminaTime forward, which
                    // restarts the countdown.
                    CheckStamins();
                }
            }
            else restoreTimeTxt.gameObject.SetActive(false);

            // Online time in seconds: the stored onlineTime plus the whole seconds elapsed since
            // activeTasksOnlineTime.startTime.
            curOnlineTime = SingleInstance<Cache>.Instance.userInfoCache.userInfo.activeTasksOnlineTime.onlineTime + (TimeFunc.GetTimeStamp() - SingleInstance<Cache>.Instance.userInfoCache.userInfo.activeTasksOnlineTime.startTime) / 1000;

            if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.unUseStaminaTime > TimeFunc.GetTimeStamp())
            {
                var alltime = SingleInstance<Cache>.Instance.userInfoCache.userInfo.unUseStaminaTime - starInfiniteTime;
                var curTime = SingleInstance<Cache>.Instance.userInfoCache.userInfo.unUseStaminaTime - TimeFunc.GetTimeStamp();
                if (!infiniteStaminaImg.gameObject.activeSelf)
                {
                    infiniteStaminaImg.gameObject.SetActive(true);
                }
                // The fill is the share of the window still left. Example: a 60000 ms window with
                // 15000 ms remaining gives 0.25.
                infiniteStaminaImg.fillAmount = ((float)curTime / (float)alltime);
                // Maps the fill to an x offset: fill 1 gives -98 and fill 0 gives 98. At fill 0.25
                // the light sits at x 49. Beyond ±77 (for example fill 0.9 gives -78.4) the light
                // is hidden instead of moved.
                var infinitePos = 98 - 196 * infiniteStaminaImg.fillAmount;
                if (infinitePos > 77f || infinitePos < -77f)
                {
                    if (infiniteStaminaMoveLight.gameObject.activeSelf)
                    {
                        infiniteStaminaMoveLight.gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (!infiniteStaminaMoveLight.gameObject.activeSelf)
                    {
                        infiniteStaminaMoveLight.gameObject.SetActive(true);
                    }
                    infiniteStaminaMoveLight.transform.localPosition = new Vector3(infinitePos, 0, 0);
                }
            }
            else
            {
                if (infiniteStaminaImg.transform.gameObject.activeSelf)
                {
                    infiniteStaminaImg.transform.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 
        /// 小星星的温馨提示接口
        /// 
        /// </summary>
        /// <param name="time"></param>
        void WishTaskRequest(long time)
        {
        }

        /// <summary>
        /// Sends Cmd_CheckStamina with no payload. Code 400 shows the server's message; code 200
        /// copies the new restore time and stamina into the cache and updates only the stamina
        /// label.
        /// </summary>
        public void CheckStamins()
        {
            SingleInstance<Handler>.Instance.GameRequest(GameCmd.Cmd_CheckStamina, null, (message) =>
            {
                if (message.code == 400)
                {
                    PromotBox.Show(message.Get<string>());
                }
                else if (message.code == 200)
                {
                    var result = message.Get<CheckStaminaResult>();
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.starRestoreStaminaTime = result.starRestoreStaminaTime;
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.Stamina = result.curStamina;
                    StaminaTxt.text = SingleInstance<Cache>.Instance.userInfoCache.userInfo.Stamina.ToString() ?? "";
                }
            });
        }

        /// <summary>
        /// The experience bar is measured against the config for level + 1. Example: 50 exp with
        /// needExperience 200 fills 0.25 and reads "50/200". When no next-level config exists the
        /// bar is shown full with "/ MAX".
        /// </summary>
        public void UpdateUserLevelAndExp()
        {
            var exp = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userExperience;
            var level = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userLevel;
            var levelConfig = SingleInstance<Cache>.Instance.baseData.ListBaseUserUpGrade.Find(t => t.level == level + 1);

            levelTxt.text = level.ToString();
            if (levelConfig != null)
            {
                ExpFillImg.fillAmount = (float)exp / (float)levelConfig.needExperience;
                expTxt.text = exp.ToString() + "/" + levelConfig.needExperience.ToString();
            }
            else
            {
                ExpFillImg.fillAmount = 1f;
                expTxt.text = exp.ToString() + "/ MAX";
            }
            // A full bar switches the level animation to 状态2. At level 0 it also runs the guide: a
            // mask over the level text and a tip at the level button. When the tip finishes, the
            // mask is hidden and the button's click is triggered in code.
            if (ExpFillImg.fillAmount >= 1)
            {
                PlayLevelAnim("状态2");
                if (level == 0)
                {

                    Instance.GuideMaskShow(levelTxt.transform);
                        UIGuide.Show(0,
                        UserLevelInfoBtn.transform,false,"研发产品积攒的经验足够升级了",
                        () =>
                        {
                            GuideMaskHide();
                            UserLevelInfoBtn.onClick.Invoke();
                        }, GuideRoleTansform.bottom).Coroutine();

                }
            }
            else
            {
                PlayLevelAnim("状态1");
            }
        }

        /// <summary>
        /// Skips Play when the requested animation was the last one played, so repeated refreshes
        /// do not restart it from the first frame.
        /// </summary>
        public void PlayLevelAnim(string name)
        {
            if (levelAnim.anim.lastAnimationName != name)
            {
                levelAnim.anim.Play(name);
            }
        }

        /// <summary>
        /// 生产后获取与接收的飘动画
        /// </summary>
        /// <param name="viewPos"></param>
        /// <param name="icon"></param>
        /// <param name="count"></param>
        /// <param name="endTransform"></param>
        /// <param name="moveEndAction"></param>
        /// <param name="durTime"></param>
        /// <param name="isChangeTimeWithDis"></param>
        public void ReceiveSynthseis(Vector3 viewPos, Sprite icon, int count, Transform endTransform, System.Action moveEndAction = null, float durTime = 1f,bool isChangeTimeWithDis=true)
        {
            if (count < 1)
            {
                return;
            }
            if (isShowReceive)
            {
                // Each call builds a fresh "ReceiveSynthesis" instance under receiveGoParent,
                // showing the icon and count. It pops to 1.2 scale over 0.2 × durTime, then flies
                // to endTransform.
                var receiveGo = UnityEngine.GameObject.Instantiate(EX.GetBundle<GameObject>(Game.Scene, "ReceiveSynthesis"));
                var receiveGoTransform = receiveGo.transform;
                receiveGoTransform.Find("icon").GetComponent<Image>().sprite = icon;
                receiveGoTransform.Find("icon/count").GetComponent<Text>().text = count.ToString();
                receiveGoTransform.SetParent(receiveGoParent, false);
                receiveGoTransform.position = viewPos;
                receiveGoTransform.localScale = Vector3.one;
                receiveGoTransform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.2f * durTime).SetEase(Ease.InQuart).OnComplete(() =>
                {
                    //设置动画速度
                    float chageTime = durTime;
                    if (isChangeTimeWithDis)
                    {
                        // With distance scaling on, the flight time is durTime × distance / 1000.
                        // Example: 800 units with durTime 1 gives 0.8 s.
                        chageTime = durTime * Vector3.Distance(viewPos, endTransform.position) / 1000;
                    }

                    receiveGoTransform.DOBlendableScaleBy(Vector3.zero, chageTime).SetEase(Ease.OutCubic);
                    receiveGoTransform.DOMove(endTransform.position, chageTime).SetEase(Ease.InBack).OnComplete(async () =>
                    {
                        // The flying object is destroyed first. The sound and the elastic punch on
                        // the target (0.8 back to 1 over durTime) play only when a callback was
                        // supplied.
                        UnityEngine.Object.Destroy(receiveGoTransform.gameObject);

                        if (moveEndAction != null)
                        {
                            moveEndAction?.Invoke();

                            AudioClip receiveClip = EX.GetBundle<AudioClip>(Game.Scene, "ReceiveCurrencyMusic");
                            SingleInstance<MusicManager>.Instance.PlayEffect(receiveClip, volume: 0.5f);

                            endTransform.DOKill();
                            endTransform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                            endTransform.DOScale(Vector3.one, 1 * durTime).SetEase(Ease.OutElastic);

                        }
                    });
                });
            }
            else
            {
                moveEndAction?.Invoke();
            }
        }

        /// <summary>
        /// 接收货币的飘动画
        /// </summary>
        /// <param name="viewPos"></param>
        /// <param name="Type"></param>
        /// <param name="createCount"></param>
        /// <param name="speed"></param>
        public void ReceiveCcurrency(Vector3 viewPos, ConsumptionType Type, int createCount = 1, Action moveEndAction = null, bool isActionOnce = false, float speed = 1, ReceiveAnimType animType = ReceiveAnimType.右下散开)
        {
            if (createCount < 1)
            {
                return;
            }
            Transform endTransform;
            string prefabName = string.Empty;

            AudioClip endClip;
            switch (Type)
            {
                case ConsumptionType.金币:
                    endTransform = StarsImage.transform;
                    prefabName = "ReceiveGolden";
                    endClip = EX.GetBundle<AudioClip>(Game.Scene, "GoldenMusic");
                    break;
                case ConsumptionType.钻石:
                    endTransform = SeashellImage.transform;
                    prefabName = "ReceiveSeashell";
                    endClip = EX.GetBundle<AudioClip>(Game.Scene,"Select - 01");
                    break;
                case ConsumptionType.体力:
                    endTransform = StaminaImg.transform;
                    // Stamina flies to the first child of the main synthesis button while the main
                    // UI reports isInWorld, and to the stamina icon otherwise.
                    if (UIMainCompent.Instance.isInWorld)
                    {
                        endTransform = UIMainCompent.Instance.SynthesisBtn.transform.GetChild(0);
                    }
                    prefabName = "ReceiveStamina";
                    endClip = EX.GetBundle<AudioClip>(Game.Scene,"Select - 01");
                    break;
                case ConsumptionType.繁荣度:
                    endTransform = expTxt.transform;
                    prefabName = "ReceiveExperience";
                    endClip = EX.GetBundle<AudioClip>(Game.Scene,"ui_sg_rune_equip");
                    break;
                case ConsumptionType.银币:
                    endTransform = SilverTxt.transform;
                    prefabName = "ReceiveSilver";
                    endClip = EX.GetBundle<AudioClip>(Game.Scene,"GoldenMusic");
                    break;
                case ConsumptionType.星星:
                    endTransform = StarsImage.transform;
                    prefabName = "ReceiveStar";
                    endClip = EX.GetBundle<AudioClip>(Game.Scene,"ui_sg_rune_equip");
                    break;
                default:
                    endTransform = expTxt.transform;
                    prefabName = "ReceiveGolden";
                    endClip = EX.GetBundle<AudioClip>(Game.Scene, "GoldenMusic");
                    break;
            }

            // This start sound plays even when isShowReceive is false or no callback is given.
            SingleInstance<MusicManager>.Instance.PlayEffect(endClip, volume: 0.5f);

            AudioClip receiveClip = EX.GetBundle<AudioClip>(Game.Scene, "ReceiveCurrencyMusic");
            for (int i = 0; i < createCount; i++)
            {
                if (isShowReceive)
                {
                    var receiveGo = UnityEngine.GameObject.Instantiate(EX.GetBundle<GameObject>(Game.Scene, prefabName));
                    Transform receiveGoTransform = receiveGo.transform;
                    receiveGoTransform.SetParent(receiveGoParent, false);
                    receiveGoTransform.position = viewPos;

                    Vector3 addPos = Vector3.zero;

                    switch (animType)
                    {
                        case ReceiveAnimType.中心散开:
                            // 中心散开 spreads icons within ±63 on both axes. 右下散开 picks y in [-126,
                            // 0] and x in [0.5y, 63 - y]. Example: y = -100 allows x from -50 to
                            // 163, a fan that widens toward the bottom right.
                            addPos = new Vector3(RandomHelper.Rand(-63, 63), RandomHelper.Rand(-63, 63), 0);
                            break;
                        case ReceiveAnimType.右下散开:
                            var y = RandomHelper.Rand(-126f, 0f);
                            addPos = new Vector3(RandomHelper.Rand(0.5f * y, -y + 63f), y);
                            break;
                    }

                    // The hop lasts 0.1 / speed s. The flight lasts distance / (1000 × speed) s,
                    // so 500 units at speed 1 takes 0.5 s.
                    receiveGoTransform.DOMove(viewPos + addPos, 0.1f / speed).SetEase(Ease.OutBack).OnComplete(() =>
                    {
                        receiveGoTransform.DOMove(endTransform.position, Vector3.Distance(viewPos + addPos, endTransform.position) / (1000 * speed)).SetEase(Ease.InBack).OnComplete(async () =>
                        {
                            UnityEngine.Object.Destroy(receiveGoTransform.gameObject);

                            if (moveEndAction != null)
                            {
                                // All icons' lambdas capture the same moveEndAction variable. With
                                // isActionOnce, the first arrival sets it to null, so later icons
                                // skip the callback, the arrival sound and the punch.
                                moveEndAction?.Invoke();

                                SingleInstance<MusicManager>.Instance.PlayEffect(receiveClip, volume: 0.1f);
                                endTransform.parent.DOKill();

                                // The punch scales the target's parent from 0.8 back to 1 over 1
                                // s. DOKill first stops a punch already running from an earlier
                                // icon.
                                endTransform.parent.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                                endTransform.parent.DOScale(Vector3.one, 1).SetEase(Ease.OutElastic);

                                if (isActionOnce)
                                {
                                    moveEndAction = null;
                                }

                            }
                        });
                    });
                }
                else
                {
                    // With reward animations off, the callback runs right away for each requested
                    // coin, or only for the first one with isActionOnce.
                    moveEndAction?.Invoke();
                    if (isActionOnce)
                    {
                        moveEndAction = null;
                    }
                }
            }

        }

        #region 引导遮罩
        //引导遮罩
        public Transform guideMask;
        public Transform topUnclick;
        public Image maskImg;
        public Image maskBg;
        public Button maskBtn;

        /// <summary>
        /// Hides both the mask and the top click blocker.
        /// </summary>
        public void GuideMaskHide()
        {
            GuideMask(false, Vector3.zero, Vector3.one);
        }

        /// <summary>
        /// 全是默认参数，传null也行
        /// </summary>
        /// <param name="target"></param>
        /// <param name="isWorldPostion"></param>
        public void GuideMaskShow(Transform target, bool isWorldPostion = false, bool isTopUnclick = false)
        {
            Vector3 maskSize;

            if (target == null)
            {
                GuideMask(true, Vector3.zero, Vector3.zero, isWorldPostion, isTopUnclick: isTopUnclick);
                return;
            }
            else
            {
                if (isWorldPostion)
                {
                    maskSize = new Vector3(300,300,1);
                }
                else
                {
                    maskSize = new Vector3(target.GetComponent<RectTransform>().rect.width, target.GetComponent<RectTransform>().rect.height, 1);
                }
            }

            GuideMask(true, target.position, maskSize, isWorldPostion, null, false, isTopUnclick);
        }

        /// <summary>
        /// Order matters: old click listeners are removed first, then the mask shape scales over
        /// 0.1 s and moves over 0.2 s. Only after the move does it either wire the click action or
        /// stop catching raycasts.
        /// </summary>
        public void GuideMask(bool isShow, Vector3 maskPos, Vector3 maskSize, bool isWorldPostion = false, Action maskClickAction = null, bool isMaskBgTarget = false, bool isTopUnclick = false)
        {
            guideMask.gameObject.SetActive(isShow);

            topUnclick.gameObject.SetActive(isTopUnclick);

            if (isShow)
            {
                // The background blocks clicks only when isMaskBgTarget is set. maskImg catches
                // raycasts while the mask animates.
                maskBg.raycastTarget = isMaskBgTarget;

                maskBtn.onClick.RemoveAllListeners();

                maskImg.raycastTarget = true;

                Vector3 targetPos;
                if (isWorldPostion)
                {
                    // World positions are turned into screen points with Camera.main so the mask
                    // can sit over a 3D object.
                    targetPos = Camera.main.WorldToScreenPoint(maskPos);
                }
                else
                {
                    targetPos = maskPos;
                }

                maskImg.transform.DOKill();
                maskImg.transform.DOScale(maskSize, 0.1f).OnComplete(() =>
                {
                    maskImg.transform.DOMove(targetPos, 0.2f).OnComplete(() =>
                    {
                        if (maskClickAction != null)
                        {
                            // With a click action, the background stops catching raycasts and the
                            // mask button runs the action, then hides the whole mask.
                            maskBg.raycastTarget = false;
                            maskBtn.onClick.AddListener(() =>
                            {
                                maskClickAction();
                                guideMask.gameObject.SetActive(false);
                            });
                        }
                        else
                            maskImg.raycastTarget = false;
                    });
                });

            }
        }

        #endregion

        #region 管理员器
        /// <summary>
        /// Sends the admin command id to the server. On code 200 it copies only the fields that
        /// command touches from the returned UserInfo into the cache, then refreshes the bar where
        /// needed. Code 400 shows the error text.
        /// </summary>
        public void AdminSet(int typeId)
        {
            SingleInstance<Handler>.Instance.GameRequest(GameCmd.Cmd_AdminSet, typeId, (message) =>
            {
                if (message.code == 400)
                {
                    PromotBox.Show(message.Get<string>());
                }
                else if (message.code == 200)
                {


                    var userInfo = message.Get<UserInfo>();
                    switch (typeId)
                    {
                        case (int)AdminPrefixCommand.解锁所有建筑:
                            SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks = userInfo.userBuilderUnlocks;
                            foreach (var item in SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks)
                            {
                                // Each returned unlock record is matched by lBaseUnlockBuildId to
                                // its world building, which is then switched to unlocked.
                                UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == item.lId).BuildingUnlockSet(true);
                            }
                            break;
                        case (int)AdminPrefixCommand.将所有建筑指向lId1:
                            SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks = userInfo.userBuilderUnlocks;

                            SingleInstance<Cache>.Instance.userInfoCache.userInfo.attractVisitorsLevel = 1;
                            SingleInstance<Cache>.Instance.userInfoCache.userInfo.attractVisitorsBaseNum = 10;

                            SingleInstance<Cache>.Instance.userInfoCache.userInfo.buildingRating = userInfo.buildingRating;

                            Instance.UpdateUserInfoUI();
                            break;
                        case (int)AdminPrefixCommand.将金币归零:
                            SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency = "0";
                            Instance.UpdateUserInfoUI();
                            break;
                        case (int)AdminPrefixCommand.接收钻石:
                            SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSeashellCurrency = userInfo.nSeashellCurrency;
                            Instance.UpdateUserInfoUI();
                            break;
                        case (int)AdminPrefixCommand.接收3亿银币:
                            // Silver is changed locally by string addition of a fixed amount
                            // rather than taken from the reply.
                            SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency = LargeNumberHelper.StringIntAdd(SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency, "999999999999");
                            Instance.UpdateUserInfoUI();
                            break;
                        case (int)AdminPrefixCommand.所有材料加1:
                        // Both commands share this branch, which copies stamina and stars from the
                        // reply.
                        case (int)AdminPrefixCommand.解锁所有地图:
                            SingleInstance<Cache>.Instance.userInfoCache.userInfo.Stamina = userInfo.Stamina;
                            SingleInstance<Cache>.Instance.userInfoCache.userInfo.stars = userInfo.stars;
                            Instance.UpdateUserInfoUI();
                            break;
                        default:
                            // Commands without their own case copy only listShelvesItem and leave
                            // the bar as it is.
                            SingleInstance<Cache>.Instance.userInfoCache.userInfo.listShelvesItem = userInfo.listShelvesItem;
                            break;
                    }
                }
            });
        }
        #endregion

        #region 介绍建筑群
        public Image CarcaturePanel;
        public Transform CarcatureParent;

        /// <summary>
        /// With intro pictures present: narration starts, the panel fades from black to white over
        /// 3 s, and then AniPlay reveals each picture in turn and shows closing narration whose
        /// callback hides the panel and calls showEndAction. With no pictures, both are hidden and
        /// showEndAction runs at once.
        /// </summary>
        public void CaricatureShow(System.Action showEndAction)
        {
            CarcaturePanel.color = Color.black;
            CarcaturePanel.gameObject.SetActive(true);
            if (CarcatureParent.childCount > 0)
            {
                //一个动画3s，循环
                for (int i = 0; i < CarcatureParent.childCount; i++)
                {
                    // Each picture starts active but fully transparent, with its first child at
                    // zero scale, so the reveal can fade it in and grow it.
                    CarcatureParent.GetChild(i).gameObject.SetActive(true);
                    var child = CarcatureParent.GetChild(i).GetComponent<Image>();
                    if (child.transform.GetChild(0) != null)
                    {
                        child.transform.GetChild(0).localScale = Vector3.zero;
                    }
                    child.color = new Color(1, 1, 1, 0);
                }

                async void AniPlay()
                {
                    for (int showIndex = 0; showIndex < CarcatureParent.childCount; showIndex++)
                    {
                        var child = CarcatureParent.GetChild(showIndex).GetComponent<Image>();
                        // Fades the picture in over 1 s, then starts an idle effect chosen by
                        // index. Index 0 bobs 20 up, 1 rocks 10 degrees, 2 pulses alpha to 0.5, 3
                        // keeps shrinking to 0.9 and restarting, and any other index just scales
                        // in.
                        child.DOColor(new Color(1, 1, 1, 1), 1).OnComplete(() =>
                        {
                            if (child.transform.GetChild(0) != null)
                            {
                                switch (showIndex)
                                {
                                    case 0:
                                        child.transform.GetChild(0).DOScale(Vector3.one, 0.5f).OnComplete(() =>
                                           {
                                               child.transform.GetChild(0).DOBlendableLocalMoveBy(new Vector3(0, 20, 0), 0.5f).SetLoops(-1, LoopType.Yoyo);
                                           });
                                        break;
                                    case 1:
                                        child.transform.GetChild(0).DOScale(Vector3.one, 0.5f).OnComplete(() =>
                                        {
                                            child.transform.GetChild(0).DOBlendableLocalRotateBy(new Vector3(0, 0, 10), 0.5f).SetLoops(-1, LoopType.Yoyo);
                                        });
                                        break;
                                    case 2:
                                        child.transform.GetChild(0).localScale = Vector3.one;
                                        child.transform.GetChild(0).GetComponent<Image>().DOFade(0.5f, 0.2f).SetLoops(-1, LoopType.Yoyo);
                                        break;
                                    case 3:
                                        child.transform.GetChild(0).DOScale(Vector3.one, 0.5f).OnComplete(() =>
                                        {
                                            child.transform.GetChild(0).DOScale(new Vector3(0.9f, 0.9f, 0.9f), 0.1f).SetLoops(-1, LoopType.Restart);
                                        });
                                        break;
                                    default:
                                        child.transform.GetChild(0).DOScale(Vector3.one, 0.5f);
                                        break;
                                }
                            }
                        });
                        // The 2000 ms wait outlasts the 1 s fade, so when the completion callback
                        // reads showIndex the loop is still on that picture.
                        await TimerComponent.Instance.WaitAsync(2000);
                    }
                    UIGuide.ShowRole("村长委托我帮忙带领岛上的居民重建家园", GuideRoleTansform.bottom, () =>
                    {
                        CarcaturePanel.gameObject.SetActive(false);
                        showEndAction?.Invoke();
                    }).Coroutine();
                }
                UIGuide.ShowRole("太平洋海底的地壳变动，致使这座偏远的海岛被海水冲毁。", GuideRoleTansform.bottom).Coroutine();
                CarcaturePanel.DOColor(Color.white, 3).SetEase(Ease.InExpo).OnComplete(AniPlay);
            }
            else
            {
                CarcatureParent.gameObject.SetActive(false);
                CarcaturePanel.gameObject.SetActive(false);
                showEndAction?.Invoke();
            }

        }


        #endregion

        #region 解锁功能

        public Transform unlockFunction;
        public Button functionBtn;
        public Image functionIcon;

        /// <summary>
        /// Resets the button's scale and position, which other code may have animated. The listener
        /// removes itself before calling clickAction, so a second tap cannot run it again.
        /// </summary>
        public void UnlockFunctionShow(Sprite btnIcon,System.Action clickAction)
        {
            functionIcon.sprite = btnIcon;
            functionBtn.transform.localScale = Vector3.one;
            functionBtn.transform.localPosition = Vector3.zero;
            functionBtn.onClick.RemoveAllListeners();
            functionBtn.onClick.AddListener(() => 
            {
                functionBtn.onClick.RemoveAllListeners();
                clickAction?.Invoke();
            });

            unlockFunction.gameObject.SetActive(true);
        }
        public void UnlockFunctionHide()
        {
            unlockFunction.gameObject.SetActive(false);
        }

        #endregion
    }
}
