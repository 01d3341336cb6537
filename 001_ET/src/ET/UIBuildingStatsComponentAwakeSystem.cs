/*
 * Sets up a freshly created stats panel entity. It finds the panel's widgets by path, creates the
 * animation helper, registers the close handlers and a touch effect clip, and leaves InitState
 * empty. Finding comes first because the event step uses the found close button.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ET
{
    public class UIBuildingStatsComponentAwakeSystem : AwakeSystem<UIBuildingStatsComponent>
    {
        /// <summary>
        /// The entity being awakened, stored so the helper methods can reach it; each Awake call
        /// replaces it.
        /// </summary>
        private UIBuildingStatsComponent self;
        public override void Awake(UIBuildingStatsComponent self)
        {
            this.self = self; 
            FindComponent();
            RegComponentEvent();
            InitState();
        }

        private void FindComponent()
        {
            self.transform = self.GetParent<UI>().GameObject.transform;
            self.cg = self.transform.gameObject.AddComponent<CanvasGroup>();
            self.closeBtn = self.transform.Find("view/closeBtn").GetComponent<Button>();
            self.buildingItemParent = self.transform.Find("view/buidling/mask/content");
        }

        private void RegComponentEvent()
        {
            self.animCom = new UISCTransformAnimCompent();
            self.RegComponentEvent();
            self.transform.GetChildAllToTouchFunc(() =>
            {
                AudioClip clip = EX.GetBundle<AudioClip>(Game.Scene,"button");
                SingleInstance<MusicManager>.Instance.PlayEffect(clip);
            });
            // The root object's own Button also hides the panel, in addition to the close button.
            self.transform.GetComponent<Button>().onClick.AddListener(UIBuildingStatsFactory.Hide);
        }

        private void InitState()
        {
        }
        
        
        
        
    }
}
