/*
 * Wires up the collection screen when its entity wakes: it finds the widgets under the UI's
 * GameObject, attaches handlers, and then hides the detail panel.
 */
using UnityEngine;

namespace ET
{
	[ObjectSystem]
	public class UICollectionComponentSystemAwake : AwakeSystem<UICollectionComponent>
	{
		/// <summary>
		/// Set at the start of Awake so the three helper methods can reach the component being
		/// initialised.
		/// </summary>
		private UICollectionComponent self;

		public override void Awake(UICollectionComponent self)
		{
			this.self = self;

			FindComponent();
			RegComponentEvent();
			InitState();
        }

		private void FindComponent()
		{
			self.transform = self.GetParent<UI>().GameObject.transform;
			// The CanvasGroup is added here in code; Show and Close use it to control alpha and
			// interactivity.
			self.cg = self.transform.gameObject.AddComponent<CanvasGroup>();
			
			self.DistrictBtnParent = self.transform.Find("view/mainPanel/DistrictBtns/Viewport/Content");
			self.DistrictContent = self.transform.Find("view/mainPanel/DistrictContent/Viewport/Content");

            self.exitBtn = self.transform.Find("view/mainPanel/exitBtn").GetComponent<UnityEngine.UI.Button>();

            self.detailPanel = self.transform.Find("view/mainPanel/detail");
			self.detailNameAndLevel = self.detailPanel.Find("bg/nameAndLevel").GetComponent<UnityEngine.UI.Text>();
			self.detailValue = self.detailPanel.Find("bg/value").GetComponent<UnityEngine.UI.Text>();
                
		}

		private void RegComponentEvent()
		{
		    self.animCom = new UISCTransformAnimCompent();

			// Every child touch plays the button sound.
			self.transform.GetChildAllToTouchFunc(()=>{
                var clip = Game.Scene.GetBundle<AudioClip>("button");
                SingleInstance<MusicManager>.Instance.PlayEffect(clip, 1f, 1f);
            });
            self.exitBtn.onClick.AddListener(() => {
                // Hide goes through the factory, which runs Close and its slide-out animation.
                UICollectionFactory.Hide();
            });
            // The detail panel is itself a button, so tapping anywhere on it dismisses it.
            self.detailPanel.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => {
                self.detailPanel.gameObject.SetActive(false);
            });
        }

		private void InitState()
		{
            self.detailPanel.gameObject.SetActive(false);
           
        }
	}
}
