/*
 * Wires up one collection item when its entity wakes. It finds the icon, name, level, cover and
 * reward widgets by path, binds both buttons to the component's handlers, and sets the starting
 * state.
 */
using UnityEngine;

namespace ET
{
	public class UICollectionPartItemComponentAwakeSystem : AwakeSystem<UICollectionPartItemComponent>
	{

		private UICollectionPartItemComponent self;

		public override void Awake(UICollectionPartItemComponent self)
		{
			this.self = self;

			FindComponent ();
			RegComponentEvent ();
			InitState ();
		}

		private void FindComponent(){
			self.transform = self.GetParent<UI> ().GameObject.transform;
			self.selfBtn = self.transform.Find ("iconBg").GetComponent<UnityEngine.UI.Button> ();
			self.icon = self.transform.Find ("iconBg/icon").GetComponent<UnityEngine.UI.Image> ();
			self.name = self.transform.Find ("name").GetComponent<UnityEngine.UI.Text> ();
			self.level = self.transform.Find ("level").GetComponent<UnityEngine.UI.Text> ();
			self.unKnown = self.transform.Find ("unknown");
			self.reward = self.transform.Find("reward").GetComponent<UnityEngine.UI.Button>();
			self.rewardValue = self.reward.transform.Find("value").GetComponent<UnityEngine.UI.Text>();
			self.rewardIcon = self.reward.transform.Find("icon");


		}
		private void RegComponentEvent(){
			
			self.transform.GetChildAllToTouchFunc(()=>{
				var clip = Game.Scene.GetBundle<AudioClip>("button");
				SingleInstance<MusicManager>.Instance.PlayEffect(clip, 1f, 1f);
			});

			// The handlers are the component's own methods, which read the lId set later by
			// SetDate.
			self.selfBtn.onClick.AddListener (self.OnSelfBtnClick);

			self.reward.onClick.AddListener(self.OnRewardBtnClick);
		}
		private void InitState(){
			// SetDate calls PlayIconAnim on this object, so Awake must create it first.
			self.iconAnimCom = new UILitterIconAnimComponent();

			// Items start covered and with no reward until SetDate reveals them.
			self.unKnown.gameObject.SetActive(true);
			self.reward.gameObject.SetActive(false);
		}
	}
}
