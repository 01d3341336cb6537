/*
 * Runs once when a district item is created. It stores the component, resolves the widgets under
 * the owning UI's GameObject, and hooks the root Button to OnSelfBtnClick. InitState adds nothing.
 */
using ClientProtocol;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    public class UICollectionDistrictItemComponentAwakeSystem : AwakeSystem<UICollectionDistrictItemComponent>
    {
        private UICollectionDistrictItemComponent self;
        public override void Awake(UICollectionDistrictItemComponent self)
        {
            this.self = self;
            this.FindComponent();
            this.RegComponentEvent();
            this.InitState();
        }
        private void FindComponent()
        {
            self.transform = self.GetParent<UI>().GameObject.transform;
            self.selfBtn = self.transform.GetComponent<Button>();
            // The prefab must contain children named icon and redPoint. Find returns null for a
            // missing child, and the chained GetComponent would then throw.
            self.icon = self.transform.Find("icon").GetComponent<Image>();
            self.redPoint = self.transform.Find("redPoint");
        }
        private void RegComponentEvent()
        {
            self.selfBtn.onClick.AddListener(self.OnSelfBtnClick);
        }
        private void InitState()
        {

        }
    }
}
