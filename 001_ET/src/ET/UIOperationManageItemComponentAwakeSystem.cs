/*
 * Sets up a sale-slot row when its component awakes. It looks up the icon, texts, buy button,
 * price text and state markers by fixed child paths, then shows the locked marker and hides the
 * icon. SetDate later reverses this for buildings the user has unlocked.
 */
using ClientProtocol;

namespace ET
{
    public class UIOperationManageItemComponentAwakeSystem : AwakeSystem<UIOperationManageItemComponent>
    {
        private UIOperationManageItemComponent self;

        public override void Awake(UIOperationManageItemComponent self)
        {
            this.self = self;
            FindComponent();
            RegComponentEvent();
            InitState();
        }

        void FindComponent()
        {
            self.transform = self.GetParent<UI>().GameObject.transform;
            self.buildingIcon = self.transform.Find("buildingIcon").GetComponent<UnityEngine.UI.Image>();
            self.curLockCount = self.transform.Find("curCount/value").GetComponent<UnityEngine.UI.Text>();
            self.detail = self.transform.Find("detail").GetComponent<UnityEngine.UI.Text>();
            self.buyBtn = self.transform.Find("buyBtn").GetComponent<UnityEngine.UI.Button>();
            // The price text sits under the buy button, so it is found relative to that button
            // rather than the row.
            self.buyNeed = self.buyBtn.transform.Find("icon/Text").GetComponent<UnityEngine.UI.Text>();
            self.maxLevel = self.transform.Find("maxLevel");
            self.unLock = self.transform.Find("unLock");
        }

        void RegComponentEvent()
        {
        }

        void InitState()
        {
            // Rows start locked until SetDate finds a user record for the building.
            self.unLock.gameObject.SetActive(true);
            self.buildingIcon.gameObject.SetActive(false);
        }
    }
}
