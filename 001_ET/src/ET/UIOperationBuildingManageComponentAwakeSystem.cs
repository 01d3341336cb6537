/*
 * Sets up the building management panel when its component awakes. It finds the child widgets by
 * fixed paths, adds a CanvasGroup, and registers the close action, the click sound and
 * previous/next navigation. Navigation follows the config chain of nextBuildingId links between
 * unlock entries and the world component's list of placed buildings. Moving to another building
 * hides the panel, pans the camera, then invokes the target building's own button.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using ClientProtocol;

namespace ET
{
    public class UIOperationBuildingManageComponentAwakeSystem : AwakeSystem<UIOperationBuildingManageComponent>
    {
        /// <summary>
        /// Holds the component being awoken so the helper methods below can reach it; it is set at
        /// the start of Awake.
        /// </summary>
        private UIOperationBuildingManageComponent self;

        public override void Awake(UIOperationBuildingManageComponent self)
        {
            this.self = self;
            FindComponent();
            RegComponentEvent();
            InitState();
        }

        void FindComponent()
        {
            self.transform = self.GetParent<UI>().GameObject.transform;
            // Adds a new CanvasGroup, which Show and Close use for alpha and interactable.
            self.cg = self.transform.gameObject.AddComponent<CanvasGroup>();
            self.closeBtn = self.transform.Find("Bg/ContentBg/CloseBtn").GetComponent<Button>();
            self.nextBuildingBtn = self.transform.Find("Bg/ContentBg/nextBuilding").GetComponent<Button>();
            self.lastBuildingBtn = self.transform.Find("Bg/ContentBg/lastBuilding").GetComponent<Button>();

            self.buildingManageAddSaleCount = self.transform.Find("Bg/ContentBg/buildingManage/AddSaleCount/mask/content");
        }

        void RegComponentEvent()
        {
            // The animation helper must exist before Show or Close runs, since both call through
            // it.
            self.animCom = new UISCTransformAnimCompent();
            self.RegComponentEvent();
            // Attaches a callback to the panel's children through Game.GetChildAllToTouchFunc; the
            // callback plays the "button" clip with both values set to 1.
            Game.GetChildAllToTouchFunc(self.transform, () =>
             {
                 AudioClip audio = EX.GetBundle<AudioClip>(Game.Scene, "button");
                 SingleInstance<MusicManager>.Instance.PlayEffect(audio, 1f, 1f);
             });
            self.nextBuildingBtn.onClick.AddListener(() =>
           {
               // Reads the nextBuildingId of the unlock entry with lId 14 and finds the placed
               // world building with that id. A null result shows a prompt and leaves the panel
               // open.
               BaseUnlockBuilding worldBuilding = UIWorldComponent.Instance.listUnlockBuilding
               .Find(t => t.lBaseUnlockBuildId == SingleInstance<Cache>.Instance.baseData.ListBaseBuilderUnlock.Find(a => a.lId == 14).nextBuildingId);
               if (worldBuilding == null)
               {
                   PromotBox.Show("无下一建筑", 1.5f);
                   return;
               }
               // The panel closes before the camera moves; the target's button click is invoked
               // when the one-second move finishes.
               UIOperationBuildingManageFactory.Hide();
               UIWorldComponent.Instance.CameraViewMove(worldBuilding.buildingTransform.localPosition, () =>
               {
                   worldBuilding.selfButton.onClick.Invoke();
               }, 1f);
           });

            self.lastBuildingBtn.onClick.AddListener(() =>
           {
               // The previous building is the unlock entry whose nextBuildingId is 14; if no entry
               // has that value, the current building is the first in the chain.
               BaseBuilderUnlock lastBuilding = SingleInstance<Cache>.Instance.baseData.ListBaseBuilderUnlock.Find(t =>
               t.nextBuildingId == 14);
               if (lastBuilding == null)
               {
                   PromotBox.Show("已是第一个建筑", 1.5f);
                   return;
               }
               BaseUnlockBuilding worldBuilding = UIWorldComponent.Instance.listUnlockBuilding
               .Find(t => t.lBaseUnlockBuildId == lastBuilding.lId);
               // A config entry can exist without a placed world building, and that case gets its
               // own prompt.
               if (worldBuilding == null)
               {
                   PromotBox.Show("无上一建筑", 1.5f);
                   return;
               }
               UIOperationBuildingManageFactory.Hide();
               UIWorldComponent.Instance.CameraViewMove(worldBuilding.buildingTransform.localPosition, () =>
               {
                   worldBuilding.selfButton.onClick.Invoke();
               }, 1f);
           });
        }

        void InitState()
        {

        }
    }
}
