using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    [ObjectSystem]
    public class UISynthesisDetailPlaneComponentSystemAwake : AwakeSystem<UISynthesisDetailPlaneComponent>
    {
        private UISynthesisDetailPlaneComponent self;
        public override void Awake(UISynthesisDetailPlaneComponent self)
        {
            this.self = self;
            FindComponent();
            RegComponentEvent();
            InitState();
        }

        /// <summary>
        /// The plane's own transform is the detail panel. Every path below must match the prefab,
        /// or the lookups throw.
        /// </summary>
        void FindComponent()
        {
            self.transform = self.GetParent<UI>().GameObject.transform;
            // Show and Close rely on this CanvasGroup for alpha and interactable.
            self.cg = self.transform.gameObject.AddComponent<CanvasGroup>();

            self.detailPlane = self.transform;
            self.boxDetail = self.detailPlane.Find("ContentBg/boxDetailBg");
            self.otherDetail = self.detailPlane.Find("ContentBg/ListBg");
            self.synthesisListParent = self.otherDetail.Find("synthesisList/Viewport/Content");
            self.producesListParent = self.otherDetail.Find("producesList/Viewport/Content");
            self.boxDetailListParent = self.boxDetail.Find("itemList/Viewport/Content");
            self.boxIcon = self.boxDetail.Find("icon/icon").GetComponent<Image>();
            self.detailPlanTitle = self.detailPlane.Find("ContentBg/topImage/titleTxt").GetComponent<Text>();
            self.detailPlanCloseBtn = self.detailPlane.Find("ContentBg/CloseBtn").GetComponent<Button>();

            self.itemDetail = self.transform.Find("ItemDetail");
            self.itemIcon = self.itemDetail.Find("bg/iconBg/icon").GetComponent<Image>();
            self.nameAndLevel = self.itemDetail.Find("bg/iconBg/nameAndLevel").GetComponent<Text>();
            self.szDetail = self.itemDetail.Find("bg/iconBg/value").GetComponent<Text>();
            self.produces = self.itemDetail.Find("bg/produces");
            self.producesItemParent = self.produces.Find("itemList/Viewport/Content");
        }

        void RegComponentEvent()
        {
            // Must run after FindComponent, because it reads detailPlanCloseBtn and itemDetail.
            self.RegComponentEvent();
            // The root needs a Button. Clicking it closes the plane through the factory.
            self.transform.GetComponent<Button>().onClick.AddListener(UISynthesisDetailPlaneFactory.Hide);
        }

        void InitState()
        {
            // The item detail overlay stays hidden until an item is clicked.
            self.itemDetail.gameObject.SetActive(false);
        }
    }
}
