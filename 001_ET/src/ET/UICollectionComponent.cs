/*
 * Runs the collection screen. It shows and hides the panel with a slide animation and asks the
 * server for the player's unlocked synthesis list. It then rebuilds a list of district buttons
 * and, for the selected district, a header and a part row for each synthesis kind. Item clicks
 * come back through ShowItemDetail, which fills and opens the detail panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
	public class UICollectionComponent : Entity
	{
		public Transform transform;
		public CanvasGroup cg;

        public Transform DistrictBtnParent;
        public Transform DistrictContent;

        //详情信息界面
        public Transform detailPanel;
        public Text detailNameAndLevel;
        public Text detailValue;


		public Button exitBtn;

	    public UISCTransformAnimCompent animCom;

        /// <summary>
        /// District whose kinds fill DistrictContent; until a district button is clicked it holds
        /// the enum's default value 0.
        /// </summary>
        private ClientProtocol.BaseSynthesis.SynthesisDistrict curDistrict;

        public void Close()
        {
			// The closing callback runs only after the animation ends, so input stays enabled
			// until then, and the main screen's red point is set before the panel is hidden.
			animCom.CloseAnimation(transform.GetChild(0).transform, () => {
				UIMainCompent.Instance.GoodsAtlasRedPointSet(true);
				cg.interactable = false;
				transform.gameObject.SetActive(false);
			}, UISCTransformAnimCompent.AnimType.leftInOut, 0.2f);

        }
		public void Show()
		{
			transform.gameObject.SetActive(true);
			// The panel is transparent and ignores input while the data refresh starts; input is
			// turned on only once the opening animation finishes.
			cg.alpha = 0;
			cg.interactable = false;

			UpdateInfo();

			cg.alpha = 1;
			animCom.ShowAnimation(transform.GetChild(0).transform, () => {
				cg.interactable = true;
			}, UISCTransformAnimCompent.AnimType.leftInOut, 0.2f);

		}

  
        public async void CreateDistrictBtns()
        {
            DistrictBtnParent.RemoveChildren();
           
            for(int i = 0;i < 9;i++)
            {
				// A district gets a red point when any unlocked entry without a claimed reward
				// belongs to it. For example, if 101 and 102 are unlocked, only 101 is claimed,
				// and 102 is in district 3, then button 3 is marked.
				bool isRedPoint = false;
				foreach (var item in Cache.Instance.userInfoCache.userInfo.unlockSynthesisList)
				{
					if (!Cache.Instance.userInfoCache.userInfo.getenUnlockSynthesisRewardList.Contains(item))
					{

						if ((int)Cache.Instance.baseData.ListBaseSynthesis.Find(t => t.lId == item).synthesisDistrict == i)
						{
							isRedPoint = true;
							break;
						}
					}
				}
				var btn = await CreateCollectionDistrictItemUI.Create();
                btn.SetDate((ClientProtocol.BaseSynthesis.SynthesisDistrict)i, isRedPoint);
                btn.transform.SetParent(DistrictBtnParent,false);
                btn.DistrictItemAction = OnDistrictItemClick;
            }
        }
        private void OnDistrictItemClick(UICollectionDistrictItemComponent com)
        {
            curDistrict = com.selfDistrict;
            ShowDistrictItem();
        }

        //显示区信息
        private async void ShowDistrictItem()
        {
            // Kinds are collected without duplicates in the order they first appear in
            // ListBaseSynthesis. Each kind then gets its header followed by its row, and awaiting
            // each creation keeps every header directly above its row.
            DistrictContent.RemoveChildren();
            List<int> curShowItemKinds = new List<int>();
            foreach (var item in Cache.Instance.baseData.ListBaseSynthesis)
            {
               if(item.synthesisDistrict == curDistrict && !curShowItemKinds.Contains((int)item.synthesisKind))
                {
                    curShowItemKinds.Add((int)item.synthesisKind);
                }
            }
            for (int i = 0;i <curShowItemKinds.Count;i++)
            {
                var name = await CreateCollectionPartNameUI.Create();
                name.SetDate((ClientProtocol.BaseSynthesis.SynthesisKind)curShowItemKinds[i]);
                name.transform.SetParent(DistrictContent,false);
                var ccp = await CreateCollectionPartUI.Create();
                ccp.SetDate((ClientProtocol.BaseSynthesis.SynthesisKind)curShowItemKinds[i]);
                ccp.transform.SetParent(DistrictContent, false);
            }
        }
        
        //用户数据更新
		public void UpdateInfo()
		{
            UpdateUserUnlockSynthesis();
		}

        //用户的解锁信息更新
        private void UpdateUserUnlockSynthesis()
        {
            SingleInstance<Handler>.Instance.GameRequest(Protocol.GameCmd.Cmd_UnlockSynthesisListRequest, null, message =>{
				if (message.code == 400)
				{
					PromotBox.Show(message.Get<string>(), 1.5f);
					return;
				}
				else if (message.code == 200)
				{
					
					// The cached list is replaced before the rebuild, because both the district
					// buttons and the part items read it.
					Cache.Instance.userInfoCache.userInfo.unlockSynthesisList =  message.Get<List<long>>();

                    CreateDistrictBtns();
                    ShowDistrictItem();
				}
			});

        }

        public void ShowItemDetail(long itemId)
        {

            var item = Cache.Instance.baseData.ListBaseSynthesis.Find(t => t.lId == itemId);

          detailNameAndLevel.text = item.szName+" "+item.nLevel+"级";
          detailValue.text = item.szDetail;

          detailPanel.gameObject.SetActive(true);

        }


	}
}
