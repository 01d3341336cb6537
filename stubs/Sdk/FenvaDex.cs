// Stand-in for the ad/privacy/real-name/APM SDK (namespace FenvaDex.Union): init reports success; a rewarded video plays
// nothing and reports the video completed and the reward verified on the next frame; banner, privacy, real-name and APM calls do nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FenvaDex.Union
{
    public static class Log
    {
        public static void D(string message) => Debug.Log(message);

        public static void E(string message) => Debug.LogError(message);
    }

    public class Singeton<T> where T : new()
    {
        public static T Instance { get; } = new T();
    }

    // Runs posted tasks on the main thread, on the next stand-in frame.
    public static class UnityDispatcher
    {
        public enum TaskTag { AD }

        static readonly List<Action> tasks = new List<Action>();

        static UnityDispatcher()
        {
            Engine.Ticked += () =>
            {
                Action[] run;
                lock (tasks)
                {
                    run = tasks.ToArray();
                    tasks.Clear();
                }
                foreach (Action a in run)
                {
                    try
                    {
                        a();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            };
        }

        public static void PostTask(Action task, TaskTag tag)
        {
            lock (tasks)
            {
                tasks.Add(task);
            }
        }
    }

    public class InitSuccessInfo
    {
        public string DeviceID, InstallID, SsID, UserUniqueID;
    }

    public static class LGSDKCore
    {
        public static void Init(Action<InitSuccessInfo> onSuccess, Action<int, string> onFail)
        {
            string id = SystemInfo.deviceUniqueIdentifier;
            onSuccess?.Invoke(new InitSuccessInfo { DeviceID = id, InstallID = id, SsID = "", UserUniqueID = id });
        }
    }

    public class LGDisposable : IDisposable
    {
        public void Dispose()
        {
            DisposeManagedResources();
            DisposeUnmanagedResources();
        }

        protected virtual void DisposeManagedResources()
        {
        }

        protected virtual void DisposeUnmanagedResources()
        {
        }
    }

    public class LGBaseAdRequestParams
    {
        public class ExpectedImageSize
        {
            public ExpectedImageSize(int width, int height)
            {
            }
        }

        public ExpectedImageSize expectedImageSize;
        public string android_AdId;
    }

    public class LGRewardVideoAdRequestParams : LGBaseAdRequestParams
    {
        public string userID, rewardName;
        public int videoPlayOrientation, rewardAmount;
        public bool isPopDownLoadWindow;
    }

    public class LGBannerAdRequestParams : LGBaseAdRequestParams
    {
    }

    public abstract class LGAbsRewardVideoAd : LGDisposable
    {
        public Action OnRewardAdLoaded, OnRewardAdCached, OnVideoError_Interaction, OnAdClose_Interaction;
        public Action<int, string> OnLoadError;
        public Action<bool, float, string> OnRewardAdVerify_Interaction;

        public abstract void LoadRewardAd(LGRewardVideoAdRequestParams requestParams);

        public abstract bool IsReady();

        public abstract void ShowRewardAd();
    }

    // The rewarded video here: loading succeeds on the next frame; showing reports, on the next frame,
    // the reward verified (with the requested name and amount) and then the ad closed.
    class RewardVideoAd : LGAbsRewardVideoAd
    {
        LGRewardVideoAdRequestParams request;
        bool ready;

        public override void LoadRewardAd(LGRewardVideoAdRequestParams requestParams)
        {
            request = requestParams;
            UnityDispatcher.PostTask(() =>
            {
                ready = true;
                OnRewardAdCached?.Invoke();
                OnRewardAdLoaded?.Invoke();
            }, UnityDispatcher.TaskTag.AD);
        }

        public override bool IsReady() => ready;

        public override void ShowRewardAd()
        {
            ready = false;
            UnityDispatcher.PostTask(() =>
            {
                OnRewardAdVerify_Interaction?.Invoke(true, request?.rewardAmount ?? 1, request?.rewardName);
                OnAdClose_Interaction?.Invoke();
            }, UnityDispatcher.TaskTag.AD);
        }

        protected override void DisposeManagedResources()
        {
            ready = false;
        }
    }

    public interface ILGMediationAdService
    {
        LGAbsRewardVideoAd CreateRewardVideoAd();
    }

    class MediationAdService : ILGMediationAdService
    {
        public LGAbsRewardVideoAd CreateRewardVideoAd() => new RewardVideoAd();
    }

    public static class LGSDKAd
    {
        public static ILGMediationAdService MediationAdService { get; } = new MediationAdService();
    }

    public class LGRealNameRewardInfo
    {
    }

    public abstract class LGAbsRealName
    {
        public static Action AntiAddictionCallback;
        public static Action<bool, LGRealNameRewardInfo> GlobalRealNameSuccessCallback;
    }

    public class LGAndroidRealName : LGAbsRealName
    {
    }

    public abstract class LGAbsBannerAd : LGDisposable
    {
        public Action OnBannerAdLoaded;
        public Action<object> OnAdDidClosed;

        public abstract void LoadBannerAd(LGBannerAdRequestParams bannerAdRequestParams);

        public abstract void ShowBannerAd(int x, int y);

        public abstract void RemoveBannerAd();

        protected void OnLoadError(int code, string message)
        {
        }

        protected void OnAdOpened_Interaction()
        {
        }

        protected void OnAdClicked_Interaction()
        {
        }

        protected void OnAdShow_Interaction()
        {
        }

        protected void OnAdShowFail_Interaction(int code, string message)
        {
        }
    }

    public abstract class LGAbsAdTools
    {
        public abstract void BlockPersonalizedAds(bool block);
        public abstract void ConfigPersonalAdsSwitchIsOn(bool isOn);
        public abstract bool FetchCurrentPersonalAdsSwitchState();
        public abstract bool GetLocationPermissionSwitch();
        public abstract void SetLocationPermissionSwitch(bool isOn);
        public abstract void ConfigCAIDSwitchIsOn(bool isOn);
        public abstract bool FetchCurrentCAIDSwitchState();
        public abstract void ConfigLongitude(float longitude);
        public abstract float CurrentLongitude();
        public abstract void ConfigLatitude(float latitude);
        public abstract float CurrentLatitude();
    }

    // The Android bridge of the SDK: there is no Android here, so the UI-thread calls do not run.
    public static class LGAndroidCoreObjectFactory
    {
        public static void RunOnAndroidUIThread(Action action)
        {
        }

        public static AndroidJavaObject GetActivity() => new AndroidJavaObject("android.app.Activity");
    }

    public static class LGAndroidAdObjectFactory
    {
        public static AndroidJavaObject GetMediationAdService() => new AndroidJavaObject("LGMediationAdService");
    }

    public static class CSharpParamsToAndroidJavaObjectHelper
    {
        public static AndroidJavaObject MediaionBannerAdDTO(LGBannerAdRequestParams p) => new AndroidJavaObject("MediationBannerAdDTO");
    }

    public class LGApmService
    {
        public static LGApmService Instance { get; } = new LGApmService();

        public void AddApmTags(string key, string value)
        {
        }

        public void ReportException(string name, string reason, string stackTrace, Dictionary<string, object> ext)
        {
        }
    }
}

namespace FenvaDex.Union.PersonalPrivacySetting
{
    public class LGPersonalPrivacySettingService
    {
        public void OpenPersonalPrivacySettingsWindow()
        {
            UnityEngine.Debug.Log("SDK stand-in: the privacy settings window (the SDK's own window, not drawn here)");
        }
    }
}

// A namespace is seen from another assembly only when it holds a type.
namespace AorUserAccountAPPInfoSDK
{
    static class Namespace
    {
    }
}

namespace SPUIN
{
    static class Namespace
    {
    }
}
