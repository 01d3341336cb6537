/*
 * Android banner ad that drives a native mediation banner object through JNI. LoadBannerAd asks
 * the mediation service for a banner on the UI thread, passing a Java-interface proxy whose
 * callbacks are posted back through UnityDispatcher before the returned ad is stored and
 * OnBannerAdLoaded is raised. ShowBannerAd and RemoveBannerAd need that stored ad and only log an
 * error when it is missing; showing attaches a fresh interaction proxy that relays open, click,
 * show, show-fail and close events. Disposal destroys the native ad and drops the proxies.
 */
using System;
using UnityEngine;

namespace FenvaDex.Union {
    public sealed class LGAndroidBannerAd : LGAbsBannerAd {
        public override void LoadBannerAd(LGBannerAdRequestParams bannerAdRequestParams) {
            LGAndroidCoreObjectFactory.RunOnAndroidUIThread(delegate() {
                // The proxy is kept in a field so C# holds a reference to it while native code may
                // still call back; a second load replaces it.
                this._bannerAdLoadProxy = new LGAndroidBannerAd.BannerAdLoadCallback {
                    OnError = delegate(int code, string message) {
                        this.OnLoadError(code, message);
                    },
                    OnBannerAdLoad = delegate(AndroidJavaObject ad) {
                        this._androidBannerAd = ad;
                        if (this.OnBannerAdLoaded != null) {
                            this.OnBannerAdLoaded();
                        }
                    }
                };
                // Arguments go in the order activity, request DTO built from the C# parameters,
                // then the listener proxy.
                LGAndroidAdObjectFactory.GetMediationAdService().Call("loadBannerAd", new object[] { LGAndroidCoreObjectFactory.GetActivity(), CSharpParamsToAndroidJavaObjectHelper.MediaionBannerAdDTO(bannerAdRequestParams), this._bannerAdLoadProxy });
            });
        }
        public override void ShowBannerAd(int x, int y) {
            if (this._androidBannerAd == null) {
                Log.E("LG_AD_BannerShowBannerAd -- androidBannerAd is null... ");
            } else {
                LGAndroidCoreObjectFactory.RunOnAndroidUIThread(delegate() {
                    // Each show builds a new interaction proxy and registers it before calling
                    // show, so later events reach only the current handlers.
                    this._bannerInteractionProxy = new LGAndroidBannerAd.BannerAdInteractionCallback();
                    this._bannerInteractionProxy.OnAdOpened = new Action(this.OnAdOpened_Interaction);
                    this._bannerInteractionProxy.OnAdClicked = new Action(this.OnAdClicked_Interaction);
                    this._bannerInteractionProxy.OnAdShow = new Action(this.OnAdShow_Interaction);
                    this._bannerInteractionProxy.OnAdShowFail = new Action<int, string>(this.OnAdShowFail_Interaction);
                    this._bannerInteractionProxy.OnAdClosed = delegate() {
                        if (this.OnAdDidClosed != null) {
                            // The native close event carries no data, so subscribers always
                            // receive null.
                            this.OnAdDidClosed(null);
                        }
                    };
                    this._androidBannerAd.Call("setInteractionCallback", new object[] { this._bannerInteractionProxy });
                    this._androidBannerAd.Call("show", new object[] { LGAndroidCoreObjectFactory.GetActivity(), x, y });
                });
            }
        }
        public override void RemoveBannerAd() {
            if (this._androidBannerAd == null) {
                Log.E("LG_AD_BannerRemoveBannerAd -- androidBannerAd is null... ");
            } else {
                // The handle is copied before the hop to the UI thread; the null check there skips
                // the call if disposal cleared the field in between.
                AndroidJavaObject bannerAd = this._androidBannerAd;
                LGAndroidCoreObjectFactory.RunOnAndroidUIThread(delegate() {
                    if (this._androidBannerAd != null) {
                        bannerAd.Call("remove", new object[0]);
                    }
                });
            }
        }
        protected override void DisposeUnmanagedResources() {
            base.DisposeUnmanagedResources();
            if (this._androidBannerAd == null) {
                return;
            }
            // Destroy is called and the field cleared, so later Show or Remove calls log instead
            // of reaching a destroyed object.
            this._androidBannerAd.Call("destroy", new object[0]);
            this._androidBannerAd = null;
        }
        protected override void DisposeManagedResources() {
            base.DisposeManagedResources();
            this._bannerAdLoadProxy = null;
            this._bannerInteractionProxy = null;
        }
        private const string TagBanner = "LG_AD_Banner";
        private AndroidJavaObject _androidBannerAd;
        private LGAndroidBannerAd.BannerAdLoadCallback _bannerAdLoadProxy;
        private LGAndroidBannerAd.BannerAdInteractionCallback _bannerInteractionProxy;
        private class BannerAdInteractionCallback : AndroidJavaProxy {
            /// <summary>
            /// The string names the Java interface this proxy implements; Unity routes native calls
            /// to these C# methods by name, so onAdOpened and the rest must keep their exact names
            /// and signatures.
            /// </summary>
            public BannerAdInteractionCallback() : base("com.ss.union.game.sdk.ad.ad_mediation.type.LGMediationAdBannerAd$InteractionCallback") {
            }
            /// <summary>
            /// Posting with the AD tag runs handlers on the Unity side rather than the Java
            /// callback thread; a null action is ignored.
            /// </summary>
            private void PostTask(Action action) {
                UnityDispatcher.PostTask(delegate() {
                    if (action != null) {
                        action();
                    }
                }, UnityDispatcher.TaskTag.AD);
            }
            public void onAdOpened() {
                this.PostTask(delegate() {
                    if (this.OnAdOpened != null) {
                        this.OnAdOpened();
                    }
                });
            }
            public void onAdClosed() {
                this.PostTask(delegate() {
                    if (this.OnAdClosed != null) {
                        this.OnAdClosed();
                    }
                });
            }
            public void onAdClicked() {
                this.PostTask(delegate() {
                    if (this.OnAdClicked != null) {
                        this.OnAdClicked();
                    }
                });
            }
            public void onAdShow() {
                this.PostTask(delegate() {
                    if (this.OnAdShow != null) {
                        this.OnAdShow();
                    }
                });
            }
            public void onAdShowFail(int code, string message) {
                this.PostTask(delegate() {
                    if (this.OnAdShowFail != null) {
                        this.OnAdShowFail(code, message);
                    }
                });
            }
            /// <summary>
            /// Received from native code but not forwarded to any handler.
            /// </summary>
            public void onAdLeftApplication() {
            }
            public Action OnAdOpened;
            public Action OnAdClosed;
            public Action OnAdClicked;
            public Action OnAdShow;
            public Action<int, string> OnAdShowFail;
        }
        private class BannerAdLoadCallback : AndroidJavaProxy {
            public BannerAdLoadCallback() : base("com.ss.union.game.sdk.ad.ad_mediation.LGMediationAdService$MediationBannerAdListener") {
            }
            public void onError(int code, string message) {
                PostTask(delegate() {
                    if (this.OnError != null) {
                        this.OnError(code, message);
                    }
                });
            }
            public void onBannerAdLoad(AndroidJavaObject ad) {
                PostTask(delegate() {
                    if (this.OnBannerAdLoad != null) {
                        this.OnBannerAdLoad(ad);
                    }
                });
            }
            private void PostTask(Action action) {
                UnityDispatcher.PostTask(delegate() {
                    if (action != null) {
                        action();
                    }
                }, UnityDispatcher.TaskTag.AD);
            }
            public Action<int, string> OnError;
            public Action<AndroidJavaObject> OnBannerAdLoad;
        }
    }
}
