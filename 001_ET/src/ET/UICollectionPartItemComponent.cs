/*
 * Displays one synthesis item in a part row and handles its two buttons. The icon opens the
 * collection screen's detail panel, and the reward button claims the unlock reward from the
 * server. SetDate decides what is shown from the cached unlocked and claimed lists.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
	public class UICollectionPartItemComponent : Entity
	{
		public Transform transform;

		public Button selfBtn;
		public long lId;
		public Image icon;
		public Text name;
		public Text level;
		public Transform unKnown;
		public Button reward;
		public Text rewardValue;
		public Transform rewardIcon;


		public Action<UICollectionPartItemComponent> CollectionItemAction;

		public UILitterIconAnimComponent iconAnimCom;
		public void SetDate(long itemId,bool isShow = false)
		{
			lId = itemId;


			var data = Cache.Instance.baseData.ListBaseSynthesis.Find(t => t.lId == lId);

			if (data == null)
			{
				PromotBox.Show("错误的Id" + lId, 1.5f);
				return;
			}


			icon.sprite = AtlasCache.Instance.Get(AtlasType.Synthesis_Icon_tex).GetSprite(data.szIcon);
			name.text = data.szName;
			level.text = data.nLevel.ToString();

			// isShow reveals the item but never offers the reward; a locked item without isShow
			// keeps the state set in Awake.
			if (Cache.Instance.userInfoCache.userInfo.unlockSynthesisList.Contains(lId)||isShow)
			{
				unKnown.gameObject.SetActive(false);
				if(!Cache.Instance.userInfoCache.userInfo.getenUnlockSynthesisRewardList.Contains(lId) && !isShow)
				{
					reward.gameObject.SetActive(true);
					rewardValue.text = data.seashellReward.ToString();
				}
				else
				{
					reward.gameObject.SetActive(false);
				}
			}

			iconAnimCom.PlayIconAnim(rewardIcon);
		}
		public void OnSelfBtnClick(){
			UIComponentSystem.Get(UIComponent.Instance, "UICollection").GetComponent<UICollectionComponent>().ShowItemDetail(lId);
		}

		public void OnRewardBtnClick()
		{
			// The reward button is hidden before the request is sent, so it cannot be pressed
			// again while the request is pending.
			reward.gameObject.SetActive(false);
			SingleInstance<Handler>.Instance.GameRequest(Protocol.GameCmd.Cmd_GetSynthesisUnlockReward, lId, message =>{
				if (message.code == 400)
				{
					PromotBox.Show(message.Get<string>(), 1.5f);
					return;
				}
				else if (message.code == 200)
				{

					var seaShellChange = message.Get<ClientProtocol.GetSynthesisUnlcokRewardResult>();
					var data = Cache.Instance.userInfoCache.userInfo;
					// delta is the gain passed to the flying currency effect; for example, 50
					// cached and 80 returned gives 30.
					var delta = seaShellChange.curSeashell - data.nSeashellCurrency;
					data.nSeashellCurrency = seaShellChange.curSeashell;
					data.getenUnlockSynthesisRewardList = seaShellChange.getenUnlockSynthesisRewardList;

					UIStatusbarCompent.Instance.ReceiveCcurrency(reward.transform.position, ClientProtocol.ConsumptionType.钻石, delta, () => {
						UIStatusbarCompent.Instance.UpdateUserInfoUI();
					},false,1,ReceiveAnimType.右下散开);

					// District buttons are rebuilt so their red points reflect the updated claimed
					// list.
					UIComponentSystem.Get(UIComponent.Instance, "UICollection").GetComponent<UICollectionComponent>().CreateDistrictBtns();
				}
			});

		}

	}

}
