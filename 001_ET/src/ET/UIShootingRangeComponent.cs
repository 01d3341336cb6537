/*
 * Runs building 22's attack-count panel. The awake system finds the close button, the buy button
 * and the count text and wires them. Show writes the cached guardAttackTimes into the text and
 * plays a center-scale open animation, and OnBuyClick asks the server to add the configured count.
 * The CanvasGroup blocks input until the open animation ends and again from the start of closing.
 * Closing only hides the panel.
 */
using ClientProtocol;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    /// <summary>
    /// Building 22's panel: the guard's remaining attacks; buying adds Constant.GuardAddAttackTimes
    /// through Cmd_AddCurrency, the counterpart of the Cmd_UseCurrency each attack spends.
    /// </summary>
    public class UIShootingRangeComponent : Entity
    {
        public Transform transform;
        public CanvasGroup cg;
        public Button closeBtn;
        public Button buyBtn;
        public Text attackTimesTxt;
        public UISCTransformAnimCompent animCom;

        public void Show()
        {
            transform.gameObject.SetActive(true);
            cg.interactable = false;
            transform.SetAsLastSibling();
            // The count is read from the user cache at each opening, so a change made while the
            // panel was hidden shows on the next Show.
            attackTimesTxt.text = SingleInstance<Cache>.Instance.userInfoCache.userInfo.guardAttackTimes.ToString();
            animCom.ShowAnimation(transform.GetChild(0).transform, () =>
            {
                cg.interactable = true;
            }, UISCTransformAnimCompent.AnimType.CenterScaleInOut);
        }

        public void Close()
        {
            cg.interactable = false;
            animCom.CloseAnimation(transform.GetChild(0).transform, () =>
            {
                transform.gameObject.SetActive(false);
            }, UISCTransformAnimCompent.AnimType.CenterScaleInOut);
        }

        public void OnBuyClick()
        {
            CurrencyTypeAndCount request = new CurrencyTypeAndCount();
            request.type = ConsumptionType.自动攻击次数;
            request.nCount = SingleInstance<Cache>.Instance.baseData.Constant.GuardAddAttackTimes;
            SingleInstance<Handler>.Instance.GameRequest(Protocol.GameCmd.Cmd_AddCurrency, request, message =>
            {
                // A 400 reply only shows its message for 1.5 seconds; any other code but 200 is
                // dropped silently.
                if (message.code == 400)
                {
                    PromotBox.Show(message.Get<string>(), 1.5f);
                }
                else if (message.code == 200)
                {
                    // The cache grows by the count the server returns, not the count requested.
                    // With 5 cached and a reply of 10, the cache and the text both read 15.
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.guardAttackTimes += message.Get<CurrencyTypeAndCount>().nCount;
                    attackTimesTxt.text = SingleInstance<Cache>.Instance.userInfoCache.userInfo.guardAttackTimes.ToString();
                }
            });
        }
    }

    public class UIShootingRangeComponentAwakeSystem : AwakeSystem<UIShootingRangeComponent>
    {
        public override void Awake(UIShootingRangeComponent self)
        {
            self.transform = self.GetParent<UI>().GameObject.transform;
            self.cg = self.transform.gameObject.AddComponent<CanvasGroup>();
            self.closeBtn = self.transform.Find("view/closeBtn").GetComponent<Button>();
            self.buyBtn = self.transform.Find("view/buyBtn").GetComponent<Button>();
            self.attackTimesTxt = self.transform.Find("view/attackTimes").GetComponent<Text>();
            self.animCom = new UISCTransformAnimCompent();
            self.closeBtn.onClick.AddListener(UIShootingRangeFactory.Hide);
            self.buyBtn.onClick.AddListener(self.OnBuyClick);
        }
    }
}
