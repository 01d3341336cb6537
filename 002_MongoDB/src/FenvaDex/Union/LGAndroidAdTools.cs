/*
 * Android side of the ad privacy settings, each forwarding by Java method name to the native
 * mediation ad service from LGAndroidAdObjectFactory. The two personalised-ads setters are posted
 * to the Android UI thread, while the location switch and the status reads call the service
 * directly on the calling thread.
 */
namespace FenvaDex.Union {
    public class LGAndroidAdTools : LGAbsAdTools {
        public override void BlockPersonalizedAds(bool block) {
            LGAndroidCoreObjectFactory.RunOnAndroidUIThread(delegate() {
                LGAndroidAdObjectFactory.GetMediationAdService().Call("blockPersonalizedAds", new object[] { block });
            });
        }
        public override void ConfigPersonalAdsSwitchIsOn(bool isOn) {
            LGAndroidCoreObjectFactory.RunOnAndroidUIThread(delegate() {
                LGAndroidAdObjectFactory.GetMediationAdService().Call("configPersonalAdsSwitchIsOn", new object[] { isOn });
            });
        }
        /// <summary>
        /// The native status arrives as a string; only "1" maps to true, so any other value,
        /// including null, reads as off.
        /// </summary>
        public override bool FetchCurrentPersonalAdsSwitchState() {
            string b = LGAndroidAdObjectFactory.GetMediationAdService().Call<string>("personalizedAdsStatus", new object[0]);
            return "1" == b;
        }
        public override bool GetLocationPermissionSwitch() {
            return LGAndroidAdObjectFactory.GetMediationAdService().Call<bool>("getLocationPermissionSwitch", new object[0]);
        }
        public override void SetLocationPermissionSwitch(bool isOn) {
            LGAndroidAdObjectFactory.GetMediationAdService().Call("setLocationPermissionSwitch", new object[] { isOn });
        }
        public override void ConfigCAIDSwitchIsOn(bool isOn) {
        }
        public override bool FetchCurrentCAIDSwitchState() {
            return false;
        }
        public override void ConfigLongitude(float longitude) {
        }
        public override float CurrentLongitude() {
            return 0f;
        }
        public override void ConfigLatitude(float latitude) {
        }
        public override float CurrentLatitude() {
            return 0f;
        }
    }
}
