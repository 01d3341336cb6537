/*
 * Wraps an SDK for startup, anti-addiction and real-name callbacks, and for rewarded video ads.
 * InitSet must run first: it starts the SDK core, stores the device id in userId and creates the
 * ad object that every ad method uses. ShowRewardAd applies a 30-second cooldown, then either
 * shows a ready ad or loads one and retries from the load callback. The reward action waits in
 * AdPlayEndAction until GiveReward runs it and reports the view to the server, and RewardAdDestroy
 * ends each path.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.SceneManagement;
using FenvaDex.Union;
using FenvaDex.Union.PersonalPrivacySetting;
using ET;
using SPUIN;
using Protocol;
using ClientProtocol;

namespace ET
{
    public static class MelravanGameHelper
    {
        private static LGAbsRewardVideoAd _rewardVideoAd;
        private static LGAbsRealName _realName;

        /// <summary>
        /// Set to the device id when SDK init succeeds and sent as the user id in ad load requests;
        /// it stays empty until then.
        /// </summary>
        public static string userId = "";

        /// <summary>
        /// The reward callback for the ad in flight. It survives a load-then-show retry and is
        /// cleared by RewardAdDestroy.
        /// </summary>
        public static Action AdPlayEndAction = null;

        /// <summary>
        /// SetEndAction receives the device id only when init succeeds; a failure only writes a log
        /// line.
        /// </summary>
        public static void InitSet(Action<string> SetEndAction = null)
        {
            LGSDKCore.Init(initSuccessInfo =>
            {
                Debug.Log("deviceID = " + initSuccessInfo.DeviceID+"--installID =  "+ initSuccessInfo.InstallID
                    +"--ssID = "+initSuccessInfo.SsID +"--userUniqueID="+initSuccessInfo.UserUniqueID);
                userId = initSuccessInfo.DeviceID;
                SetEndAction?.Invoke(userId);
            }, (errorCode, errorMessage) =>
            {
                Debug.Log(string.Format("Init Fail errCode = {0}, errMessage = {1}", errorCode, errorMessage));
            });
            
            //初始化
            _rewardVideoAd = LGSDKAd.MediationAdService.CreateRewardVideoAd();
            _realName = new LGAndroidRealName();
            //注册防沉迷回调
            #region 防沉迷回调
            LGAbsRealName.AntiAddictionCallback = () =>
            {
                // The field is read when the callback fires, not when it is registered, so it can
                // be assigned after InitSet.
                onAntiAddictionCallback?.Invoke();
            };
            #endregion

            //注册实名认证成功回调
            LGAbsRealName.GlobalRealNameSuccessCallback = (isAdult, rewardInfo) =>
            {
                // Only the adult flag is forwarded; rewardInfo is dropped.
                onRealNameSuccess?.Invoke(isAdult);
            };
        }

        public static void OnPersonalPrivacySettingClick()
        {
            Singeton<LGPersonalPrivacySettingService>.Instance.OpenPersonalPrivacySettingsWindow();
        }
        public static Action onAntiAddictionCallback = null;
        public static Action<bool> onRealNameSuccess = null;
        public static long lastShowAdTime = 0;//上次显示广告的时间;
        public static void ShowRewardAd(Action GiveRewardAction)
        {
            // Example: an ad shown at time T and a call at T+12000 leave 18000 ms, which is 18 s,
            // and MiaoToValue renders that as 18秒.
            if (TimeFunc.GetTimeStamp() < lastShowAdTime+ 30000)
            {
                PromotBox.Show("广告冷却中,请在" + TimeFunc.MiaoToValue((lastShowAdTime + 30000 - TimeFunc.GetTimeStamp()) / 1000) + "后再次尝试",1.5f);
                return;
            }
            AdPlayEndAction = GiveRewardAction;
            // Clears a load handler left from an earlier LoadRewardAd so that it cannot trigger
            // another show.
            _rewardVideoAd.OnRewardAdLoaded = null;
            Debug.Log("显示广告"+_rewardVideoAd.IsReady());
            if (_rewardVideoAd.IsReady())
            {
                _rewardVideoAd.ShowRewardAd();
                _rewardVideoAd.OnVideoError_Interaction = () =>
                {
                    RewardAdDestroy();
                };
                _rewardVideoAd.OnAdClose_Interaction = () =>
                {
                    RewardAdDestroy();
                };
                _rewardVideoAd.OnRewardAdVerify_Interaction = GiveReward;
                // Stamped only when an ad is actually shown, so taking the load path does not
                // start the cooldown.
                lastShowAdTime = TimeFunc.GetTimeStamp();
            }
            else
            {
                // The loaded callback calls ShowRewardAd again with the stored AdPlayEndAction.
                LoadRewardAd();
            }
        }

        private static void LoadRewardAd()
        {
            Debug.Log("加载广告");
            var rewardVideoAdRequestParams = new LGRewardVideoAdRequestParams
            {
                expectedImageSize = new LGBaseAdRequestParams.ExpectedImageSize(1080, 1920),
                android_AdId = "YOUR_REWARD_AD_UNIT_ID",
                userID = userId,
                videoPlayOrientation = 2,
                rewardName = "奖励名称",
                rewardAmount = 1,
                isPopDownLoadWindow = true
            };
            _rewardVideoAd.LoadRewardAd(rewardVideoAdRequestParams);
            _rewardVideoAd.OnRewardAdLoaded = () =>
            {
                Debug.Log("加载完成");
                ShowRewardAd(AdPlayEndAction);
            };
            _rewardVideoAd.OnRewardAdCached = () =>
            {
                Debug.Log("缓存完成");
            };
            _rewardVideoAd.OnLoadError = (s, t) =>
            {
                Debug.Log("加载失败，错误码" + s + "错误信息" + t);
                RewardAdDestroy();
            };
        }

        private static void GiveReward(bool isReal, float count, string name)
        {
            Debug.Log("奖励是否有效：" + isReal + "奖励数量:" + count + "奖励名称：" + name);
            // When isReal is false, no reward runs and no request is sent, but the ad is still
            // torn down.
            if (isReal)
            {
                AdPlayEndAction?.Invoke();
                SingleInstance<Handler>.Instance.GameRequest(GameCmd.Cmd_WatchAdVideo,null,(SocketModel message) =>
                {
                    // Code 400 carries a message string that is shown to the player. Code 200
                    // carries the watch-video task state, which is stored in the cached user info.
                    // Any other code is ignored.
                    if (message.code == 400)
                    {
                        PromotBox.Show(message.Get<string>(), 1.5f);
                    }else if (message.code == 200)
                    {
                        SingleInstance<Cache>.Instance.userInfoCache.userInfo.activeTaskWatchVideo = message.Get<UserActiveTasksWatchVideo>();
                    }
                });
            }

            RewardAdDestroy();
        }
        /// <summary>
        /// Shared teardown for the close, video error, load error and reward paths.
        /// </summary>
        private static void RewardAdDestroy()
        {
            AdPlayEndAction = null;
            _rewardVideoAd.Dispose();
        }
    }
}
