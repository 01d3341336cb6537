/*
 * Offline-earnings dialog. Show fills in the capped offline duration and the cached earnings
 * amount, scales the dialog in, and enables input only at the end. Either claim button sends one
 * Cmd_OfflineEarnings request; the double button does so only after the rewarded-ad callback
 * fires. A 200 reply plays a coin animation, and when that ends it adds the server's amount to the
 * cached silver and hides the dialog.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    public class UIOfflineEarningComponent : Entity
    {
        public Transform transform;
        public CanvasGroup cg;

        public Button ReceiveBtn;
        public Button DoubleReceiveBtn;
        public Text value;
        public Text offlineTime;

        public UISCTransformAnimCompent animCom;

        public void RegComponentEvent()
        {
            ReceiveBtn.onClick.AddListener(()=> { OnReceiveClick(); });
            DoubleReceiveBtn.onClick.AddListener(OnDoubleReceiveClick);
        }

        public void Close()
        {
            // Scales out the first child, then deactivates the root; the entity and its fields
            // stay for the next Show.
            animCom.CloseAnimation(transform.GetChild(0).transform, () =>
            {
                cg.interactable = false;
                transform.gameObject.SetActive(false);
            }, UISCTransformAnimCompent.AnimType.CenterScaleInOut, 0.2f);
        }

        public void Show()
        {
            transform.gameObject.SetActive(true);
            cg.alpha = 0;
            cg.interactable = false;
            transform.SetAsLastSibling();
            UpdateInfo();
            cg.alpha = 1;

            animCom.ShowAnimation(transform.GetChild(0).transform, () =>
            {
                cg.interactable = true;
            }, UISCTransformAnimCompent.AnimType.CenterScaleInOut, 0.2f);
        }

        private void UpdateInfo()
        {
            long addTime = 0;
            // The row for the player's level in the level table extends the cap; with no matching
            // row the extra time is 0.
            var basedata = SingleInstance<Cache>.Instance.baseData.ListBaseUserUpGrade.Find(t =>
            {
                return t.level == SingleInstance<Cache>.Instance.userInfoCache.userInfo.userLevel;
            });
            if (basedata != null)
            {
                addTime = basedata.OfflineEarningsTimeAdd;
            }

            // Elapsed time since lLaseLineTmmeStamp, divided by 1000 so millisecond stamps become
            // seconds, is capped at 7200 plus addTime. Example: addTime 1800 and 3 hours away
            // gives 10800, which is shown as 9000.
            long curTime = (TimeFunc.GetTimeStamp() - SingleInstance<Cache>.Instance.userInfoCache.userInfo.lLaseLineTmmeStamp) / 1000;
            if (curTime >= 7200 + addTime)
            {
                curTime = 7200 + addTime;
            }                 
            offlineTime.text = TimeFunc.MiaoToValue(curTime);
            // The amount shown comes straight from the cached OfflineEarnings; the duration above
            // affects only the time text.
            value.text = LargeNumberHelper.LargeNumberTransformed(SingleInstance<Cache>.Instance.userInfoCache.userInfo.OfflineEarnings);
         
        }

        private void OnDoubleReceiveClick()
        {
            MelravanGameHelper.ShowRewardAd(() =>
            {
                OnReceiveClick(true);
            });
        }
        private void OnReceiveClick(bool isDouble = false)
        {
            // Listeners come off both buttons before the request, so further taps send nothing.
            ReceiveBtn.onClick.RemoveAllListeners();
            DoubleReceiveBtn.onClick.RemoveAllListeners();
            SingleInstance<Handler>.Instance.GameRequest(Protocol.GameCmd.Cmd_OfflineEarnings, isDouble, message =>
            {
                if (message.code == 400)
                {
                    PromotBox.Show(message.Get<string>(), 1.5f);
                    return;
                }
                if (message.code == 200)
                {
                    // Only the number of flying coin icons doubles, from 20 to 40. The credited
                    // amount is the string the server returns.
                    int count = 20;
                    if (isDouble)
                    {
                        count = 20 * 2;
                    }
                    UIStatusbarCompent.Instance.ReceiveCcurrency(this.value.transform.position, ClientProtocol.ConsumptionType.银币, count, () =>
                    {
                        SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency = LargeNumberHelper.StringIntAdd(SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency, message.Get<string>());

                        UIStatusbarCompent.Instance.UpdateUserInfoUI();

                        UIOfflineEarningFactory.Hide();
                    }, true, 1f, ReceiveAnimType.右下散开);
                }
            });
        }
    }
}
