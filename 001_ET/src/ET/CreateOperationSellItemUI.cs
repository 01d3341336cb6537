/*
 * Builds one sell-goods entry of the building panel and fills it from cached base data for a given
 * goods id and building. Create spawns the "UIOperationSellItem" UI under Game.Scene and returns
 * its component, whose awake system caches the child widgets, so SetDate must run after that.
 * SetDate resolves the goods record, shows name, icon, level cap and reward experience, and greys
 * out goods the user has not unlocked. A click reports the record through SellItemClickAction and
 * then shows the selection frame.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace ET
{
    public class CreateOperationSellItemUI
    {
        /// <summary>
        /// The only await is on an already completed task, so the UI is built and its component
        /// returned within this call.
        /// </summary>
        public static async ETTask<UIOperationSellItemComponent> Create()
        {
            await ETTask.CompletedTask;
            return EX.CreateUI<UIOperationSellItemComponent>(Game.Scene, "UIOperationSellItem").GetComponent<UIOperationSellItemComponent>();
        }
    }

    public class UIOperationSellItemComponent : Entity
    {
        public Transform transform;
        public Button selfBtn;
        public Text nameTxt;
        public Image icon;
        public Image iconBg;
        public Image selectImg;

        /// <summary>
        /// Goods id from SetDate, checked against the user's unlocked goods list.
        /// </summary>
        public long lId;
        public Text prize;
        public Transform expTransform;
        public Text expValue;

        /// <summary>
        /// Set by the owner; on click it receives curItemDate before this item shows its selection
        /// frame.
        /// </summary>
        public System.Action<ClientProtocol.BaseOperationEachBuildingSellGoods> SellItemClickAction;
        public ClientProtocol.BaseOperationEachBuildingSellGoods curItemDate;
        /// <summary>
        /// Both ids must exist in the cached tables: List.Find returns null when nothing matches,
        /// so an unknown building or goods id throws when .sellGoods or .szName is read.
        /// </summary>
        public void SetDate(long itemId, long curBuilding)
        {
            lId = itemId;
            curItemDate = SingleInstance<Cache>.Instance.baseData.ListBaseOperationSellGoods.Find(t => t.buildinId == curBuilding).sellGoods.Find(t => t.lId == itemId);
            nameTxt.text = curItemDate.szName;
            icon.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.Synthesis_Icon_tex).GetSprite(curItemDate.szIcon);
            // The level cap comes from the building's sell-date rows: the row whose goodsLevel
            // equals the goods' nLevel gives profitMaxLevel, e.g. nLevel 3 selects the goodsLevel
            // 3 row and its cap follows the fixed label.
            prize.text = "等级上限:" + SingleInstance<Cache>.Instance.baseData.ListBaseOperationSellDate.Find(t => t.buildingId == curBuilding).buidlingSellDates.Find(j => j.goodsLevel == curItemDate.nLevel).profitMaxLevel.ToString();
            expValue.text = curItemDate.rewardExperience.ToString();
            // Locked goods get grey icon and background plus the visible exp panel; unlocked goods
            // leave these as they are.
            if (!SingleInstance<Cache>.Instance.userInfoCache.userInfo.userUnlockBuildingSellGoods.Contains(lId))
            {
                icon.color = Color.gray;
                iconBg.color = Color.gray;
                expTransform.gameObject.SetActive(true);
            }
            // The callback runs first, then this item is highlighted; SelectSet(false) is the way
            // to clear the frame.
            selfBtn.onClick.AddListener(() =>
            {
                SellItemClickAction?.Invoke(curItemDate);
                SelectSet();
            });
        }
        public void SelectSet(bool isSelect = true)
        {
            selectImg.gameObject.SetActive(isSelect);
        }

    }
}
