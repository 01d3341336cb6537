/*
 * Builds the main synthesis screen when its component wakes. FindComponent resolves widgets by
 * fixed hierarchy paths under the UI's root and creates the two lookup dictionaries. These cover
 * the lattice grid, item detail, detail plane, sell button, shelves, task area, backpack plane,
 * tip task list, collection button and tip animation. RegComponentEvent then hands event wiring to
 * the component's own method, and InitState hides the panels and buttons that start closed. After
 * that, the update system forwards each frame to the component's UpDate.
 */
using DG.Tweening;
using DragonBones;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace ET
{
    [ObjectSystem]
    public class UISynthesisComponentSystemAwake : AwakeSystem<UISynthesisComponent>
    {
        /// <summary>
        /// Holds the component being awakened. Every helper reads it, so Awake assigns it before
        /// calling them.
        /// </summary>
        private UISynthesisComponent self;
        public override void Awake(UISynthesisComponent self)
        {
            this.self = self;
            FindComponent();
            RegComponentEvent();
            InitState();
        }

        private void FindComponent()
        {
            // 查找组件
            self.transform = self.GetParent<UI>().GameObject.transform;
            // Adds a new CanvasGroup to the root each time Awake runs and keeps it in cg.
            self.cg = self.transform.gameObject.AddComponent<CanvasGroup>();
            // The lookups below depend on these exact paths. A missing node makes Find return
            // null, and the chained GetComponent then throws a NullReferenceException.
            self.latticesParent = self.transform.Find("view/mainPanel/lattices/Viewport/Content");

            // selfItem starts empty; lattices is filled by the loop below.
            self.selfItem = new Dictionary<int, UISynthesisItemComponent>();
            self.lattices = new Dictionary<int, Button>();

            // Keys follow sibling order under the content node, so 12 lattice children give keys 0
            // to 11, each mapping to that child's Button.
            for (int i = 0; i < self.latticesParent.childCount; i++)
            {
                self.lattices.Add(i, self.latticesParent.GetChild(i).GetComponent<Button>());
            }
            self.exitBtn = self.transform.Find("view/mainPanel/exitBtn").GetComponent<Button>();
            self.detailBg = self.transform.Find("view/mainPanel/detail").GetComponent<Image>();
            self.nameAndLevel = self.detailBg.transform.Find("nameAndLevel").GetComponent<Text>();
            self.clickTimes = self.detailBg.transform.Find("nameAndLevel/clickTimes").GetComponent<Text>();
            self.maxClickTimes = self.detailBg.transform.Find("nameAndLevel/maxClickTimes").GetComponent<Text>();
            self.reClickTime = self.detailBg.transform.Find("nameAndLevel/reClickTime").GetComponent<Text>();
            self.detailValue = self.detailBg.transform.Find("value").GetComponent<Text>();
            // hastenValue and hastenTime are children of the hasten button, so hiding the button
            // in InitState hides them too.
            self.hastenBtn = self.detailBg.transform.Find("HastenBtn").GetComponent<Button>();
            self.hastenValue = self.hastenBtn.transform.Find("value").GetComponent<Text>();
            self.hastenTime = self.hastenBtn.transform.Find("time").GetComponent<Text>();
            self.unlockPropsBtn = self.detailBg.transform.Find("UnlockBtn").GetComponent<Button>();
            self.detailBtn = self.detailBg.transform.Find("nameAndLevel/detailBtn").GetComponent<Button>();


            self.detailPlane = self.transform.Find("view/detailPlane");
            self.boxDetail = self.detailPlane.Find("ContentBg/boxDetailBg");
            self.otherDetail = self.detailPlane.Find("ContentBg/ListBg");
            self.synthesisListParent = self.otherDetail.Find("synthesisList/Viewport/Content");
            self.producesListParent = self.otherDetail.Find("producesList/Viewport/Content");
            self.boxDetailListParent = self.boxDetail.Find("itemList/Viewport/Content");
            self.boxIcon = self.boxDetail.Find("icon/icon").GetComponent<Image>();
            self.detailPlanTitle = self.detailPlane.Find("ContentBg/topImage/titleTxt").GetComponent<Text>();
            self.detailPlanCloseBtn = self.detailPlane.Find("ContentBg/CloseBtn").GetComponent<Button>();

            // Reached by a full path from the root, although it sits under the same detail node as
            // detailBg.
            self.sellBtn = self.transform.Find("view/mainPanel/detail/SellBtn").GetComponent<Button>();
            self.sellBtnImg = self.sellBtn.GetComponent<Image>();
            self.sellValue = self.sellBtn.transform.Find("value").GetComponent<Text>();

            self.shelves = self.transform.Find("view/bgScroll/view/bg/shelvesBg/content");
            self.shelvesBg = self.transform.Find("view/bgScroll/view/bg/shelvesBg").GetComponent<Image>();
            self.selvesCountText = self.transform.Find("view/bgScroll/view/bg/shelvesBg/count/value").GetComponent<Text>();

            self.StoreBtn = self.transform.Find("view/mainPanel/StoreBtn").GetComponent<Button>();

            self.taskPanel = self.transform.Find("view/bgScroll/view/bg/taskPanel");

            // tasksParent and taskPanel refer to the same transform.
            self.tasksParent = self.taskPanel;
            // The start point sits directly under bgScroll, while the end target sits inside
            // view/bg, so the two points have different parents.
            self.taskRoleStart = self.transform.Find("view/bgScroll/taskRoleStart");
            self.taskRoleEnd = self.transform.Find("view/bgScroll/view/bg/taskRoleMoveTarget/end");

            self.backpackPlane = self.transform.Find("view/backpackPlane");
            self.backpackItemParent = self.backpackPlane.transform.Find("backpackBg/Viewport/Content");
            self.backpackCloseBtn = self.backpackPlane.transform.Find("backpackBg/CloseBtn").GetComponent<Button>();
            self.glodenBuyBtn = self.backpackPlane.transform.Find("backpackBg/bottomTip/goldenBuy").GetComponent<Button>();
            self.seashellBuyBtn = self.backpackPlane.transform.Find("backpackBg/bottomTip/seashellBuy").GetComponent<Button>();
            self.glodenBuyValue = self.glodenBuyBtn.transform.Find("value").GetComponent<Text>();
            self.seashellBuyValue = self.seashellBuyBtn.transform.Find("value").GetComponent<Text>();

            self.unTaskClick = self.transform.Find("view/bgScroll/unTaskClick").GetComponent<Image>();

            self.tickClcikSet = self.transform.Find("view/tickClickSet");
            self.bubblesParent = self.transform.Find("view/mainPanel/lattices/bubblesParent");


            self.TipTaskList = self.transform.Find("view/TipTaskList");
            // The Button component sits on the TipTaskList root itself rather than on a child.
            self.TipTaskCloseBtn = self.TipTaskList.GetComponent<Button>();

            self.unLockProducts = self.TipTaskList.Find("bg/listScroll/mask/content/unLockProducts").GetComponent<Button>();
            self.upgrade = self.TipTaskList.Find("bg/listScroll/mask/content/upgrade").GetComponent<Button>();
            self.thief = self.TipTaskList.Find("bg/listScroll/mask/content/thief").GetComponent<Button>();
            self.mammon = self.TipTaskList.Find("bg/listScroll/mask/content/mammon").GetComponent<Button>();

            // DragonBones armature that InitState hides at startup.
            self.usePropsEndAnim = self.transform.Find("view/usePropsEndAnim").GetComponent<UnityArmatureComponent>();

            self.collectionBtn = self.transform.Find("view/mainPanel/collectionBtn").GetComponent<Button>();
            self.colectionRedPoint = self.collectionBtn.transform.Find("bg/redPoint");

            self.tipAnimAndText = self.transform.Find("view/tip");
            self.tipTaskBtn = self.tipAnimAndText.Find("tipAnim/tipBtn").GetComponent<Button>();
            self.tipTextCanvas = self.tipAnimAndText.Find("tipText").GetComponent<CanvasGroup>();
            self.tipTextBg = self.tipAnimAndText.Find("tipText/tipBg").GetComponent<RectTransform>();
            self.tipTextValue = self.tipTextCanvas.transform.Find("tipBg/value").GetComponent<Text>();
            // The bell and role armatures are looked up through their Armature child nodes.
            self.tip_bellAnim = self.tipAnimAndText.Find("tipAnim/bellAnim/Armature").GetComponent<UnityArmatureComponent>();
            self.tip_roleAnim = self.tipAnimAndText.Find("tipAnim/roleAnim/Armature").GetComponent<UnityArmatureComponent>();

        }
        /// <summary>
        /// Forwards to the component's own RegComponentEvent, which does the listener wiring.
        /// </summary>
        private void RegComponentEvent() =>
            self.RegComponentEvent();

        private void InitState()
        {
            // Runs after FindComponent, so every reference here already exists. Each element
            // starts hidden until something calls SetActive(true) on it.
            self.unlockPropsBtn.gameObject.SetActive(false);
            self.hastenBtn.gameObject.SetActive(false);
            self.detailPlane.gameObject.SetActive(false);
            self.backpackPlane.gameObject.SetActive(false);
            self.unTaskClick.gameObject.SetActive(false);
            self.tickClcikSet.gameObject.SetActive(false);

            self.TipTaskList.gameObject.SetActive(false);
            self.usePropsEndAnim.gameObject.SetActive(false);
            self.tipTextCanvas.gameObject.SetActive(false);
        }
    }

    public class UISynthesisComponentUpdate : UpdateSystem<UISynthesisComponent>
    {
        public override void Update(UISynthesisComponent self)
        {
            // Calls the component's UpDate once per frame for as long as the entity receives
            // updates.
            self.UpDate();
        }
    }
}
