using System.Collections.Generic;
using System.Linq;
using ClientProtocol;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    public class UISynthesisDetailPlaneComponent : Entity
    {
        public Transform transform;
        public CanvasGroup cg;

        public Transform detailPlane;
        public Transform boxDetail;
        public Transform otherDetail;

        public Transform synthesisListParent;
        public Transform producesListParent;

        public Transform boxDetailListParent;

        public Image boxIcon;

        public Text detailPlanTitle;
        public Button detailPlanCloseBtn;
        
        public Transform itemDetail;
        public Image itemIcon;
        public Text nameAndLevel;
        public Text szDetail;
        public Transform produces;
        public Transform producesItemParent;

        public UISCTransformAnimCompent animCom;

        /// <summary>
        /// Clicking anywhere on the item detail overlay hides it.
        /// </summary>
        public void RegComponentEvent()
        {
            animCom = new UISCTransformAnimCompent();
            detailPlanCloseBtn.onClick.AddListener(CloseDetailPlane);
            itemDetail.GetComponent<Button>().onClick.AddListener(() =>
            {
                itemDetail.gameObject.SetActive(false);
            });
        }

        /// <summary>
        /// Only hides the plane. Built list items stay until the next ShowDetailPlane clears them.
        /// </summary>
        public void Close()
        {
            cg.interactable = false;
            transform.gameObject.SetActive(false);
        }

        /// <summary>
        /// The unlock request answers later through a callback, so the plane becomes visible before
        /// its lists are filled. SetAsLastSibling draws it above its siblings.
        /// </summary>
        public void Show(long lid)
        {
            transform.gameObject.SetActive(true);
            cg.alpha = 0;
            cg.interactable = false;
            transform.SetAsLastSibling();
            UpdateUserUnlockSynthesis(lid);
            cg.alpha = 1;
            cg.interactable = true;
        }

        /// <summary>
        /// Rebuilds all three lists from scratch. Items are created one at a time, with an await
        /// between each.
        /// </summary>
        private async void ShowDetailPlane(long itemId)
        {
            AudioClip clip = EX.GetBundle<AudioClip>(Game.Scene, "button");
            SingleInstance<MusicManager>.Instance.PlayEffect(clip);
            
            detailPlane.gameObject.SetActive(true);
            EX.RemoveChildren(synthesisListParent);
            EX.RemoveChildren(producesListParent);
            EX.RemoveChildren(boxDetailListParent);

            var listBaseSynthesis = SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis;

            // Throws if itemId has no entry in the base table.
            BaseSynthesis curSelectItem = listBaseSynthesis.Find(t => t.lId == itemId);
            detailPlanTitle.text = curSelectItem.szName.ToString();
            List<BaseSynthesis.SynthesisKind> producesList;
            List<BaseSynthesis> producesListDate;
            switch (curSelectItem.synthesisKind)
            {
                // These kinds list their produced items instead of a level chain, then return
                // without building the producer section.
                case BaseSynthesis.SynthesisKind.炼金锅:
                case BaseSynthesis.SynthesisKind.秘法容器:
                case BaseSynthesis.SynthesisKind.神秘的箱子:
                case BaseSynthesis.SynthesisKind.体力宝箱:
                case BaseSynthesis.SynthesisKind.装满金币的袋子:
                    boxDetail.gameObject.SetActive(true);
                    otherDetail.gameObject.SetActive(false);
                    boxIcon.sprite =
                        SingleInstance<AtlasCache>.Instance.Get(AtlasType.Synthesis_Icon_tex).GetSprite(
                            curSelectItem.szIcon);
                    foreach (var item in curSelectItem.produces)
                    {
                        UISynthesisDetailPlaneItemComponent com = await CreateSynthesisDetailPlaneItemUI.Create();
                        com.SetDate(item.lId, false);
                        com.transform.SetParent(boxDetailListParent, false);
                        // item is the foreach variable, so each closure captures its own lId.
                        com.selfItemAction = () => { ShowItemDetail(item.lId); };
                    }
                    return;

                case BaseSynthesis.SynthesisKind.蒙尘的箱子:
                    boxDetail.gameObject.SetActive(true);
                    otherDetail.gameObject.SetActive(false);
                    boxIcon.sprite =
                        SingleInstance<AtlasCache>.Instance.Get(AtlasType.Synthesis_Icon_tex).GetSprite(
                            curSelectItem.szIcon);
                    foreach (var item in curSelectItem.produces)
                    {
                        UISynthesisDetailPlaneItemComponent com = await CreateSynthesisDetailPlaneItemUI.Create();
                        // The fourth argument shows these produced items with the lock image.
                        com.SetDate(item.lId, false, false, true);
                        com.transform.SetParent(boxDetailListParent, false);
                        com.selfItemAction = () => { ShowItemDetail(item.lId); };
                    }
                    return;
                
                default:
                    boxDetail.gameObject.SetActive(false);
                    otherDetail.gameObject.SetActive(true);
                    // The chain starts at level 1 of the same kind. It throws if no level-1 entry
                    // exists.
                    BaseSynthesis firstItem = listBaseSynthesis.Find(
                            t => t.synthesisKind == curSelectItem.synthesisKind && t.nLevel == 1);
                    producesList = new List<BaseSynthesis.SynthesisKind>();
                    producesListDate = new List<BaseSynthesis>();
                    long nextItemId = firstItem.lId;
                    // Follows synthesizedToId until 0 ends the chain. Only the selected id gets
                    // the highlight background.
                    while (nextItemId != 0)
                    {
                        // Copied so each closure keeps its own step's id, because nextItemId moves
                        // on after the callback is set.
                        long curItemId = nextItemId;
                        UISynthesisDetailPlaneItemComponent com = await CreateSynthesisDetailPlaneItemUI.Create();
                        com.SetDate(nextItemId, false, nextItemId == itemId);
                        com.transform.SetParent(synthesisListParent, false);
                        com.selfItemAction = () => { ShowItemDetail(curItemId); };
                        nextItemId = listBaseSynthesis.Find(t => t.lId == nextItemId)
                            .synthesizedToId;
                    }

                    // Keeps only entries whose produces contain the selected item or the level-1
                    // item of its chain.
                    foreach (var item in listBaseSynthesis)
                    {
                        if (item.produces.Find(t => t.lId == curSelectItem.lId) == null &&
                            item.produces.Find(t => t.lId == firstItem.lId) == null)
                        {
                            continue;
                        }

                        // Kinds are deduplicated, and 蒙尘的箱子 is left out of the kinds. Its entries
                        // still go into producesListDate.
                        if (!producesList.Contains(item.synthesisKind) &&
                            item.synthesisKind !=
                            BaseSynthesis.SynthesisKind.蒙尘的箱子)
                        {
                            producesList.Add(item.synthesisKind);
                        }
                        producesListDate.Add(item);
                    }
                    break;
            }
            if (producesList.Count > 0)
            {
                foreach (var VARIABLE in producesList)
                {
                    // Picks the lowest-level 容器 entry of each kind. If none qualifies, curId stays
                    // 1.
                    int curLevel = 999;
                    long curId = 1;
                    foreach (var item in producesListDate)
                    {
                        if (item.synthesisKind != VARIABLE || item.nLevel >= curLevel ||
                            item.synthesisType != BaseSynthesis.SynthesisType.容器) continue;
                        curLevel = item.nLevel;
                        curId = item.lId;
                    }
                    UISynthesisDetailPlaneItemComponent com = await CreateSynthesisDetailPlaneItemUI.Create();
                    com.SetDate(curId, true);
                    com.transform.SetParent(producesListParent, false);
                    // Clicking a producer rebuilds the plane for that producer's item.
                    com.selfItemAction = () => { OnProducesItemClick(com); };
                }
            }
        }

        void OnProducesItemClick(UISynthesisDetailPlaneItemComponent com)
        {
            ShowDetailPlane(com.lId);
        }

        public void CloseDetailPlane()
        {
            AudioClip clip = EX.GetBundle<AudioClip>(Game.Scene, "button");
            SingleInstance<MusicManager>.Instance.PlayEffect(clip);
            detailPlane.gameObject.SetActive(false);
        }

        /// <summary>
        /// Refreshes the unlock list from the server before building. Code 400 shows the server
        /// message and builds nothing. Codes other than 200 and 400 are ignored.
        /// </summary>
        void UpdateUserUnlockSynthesis(long itemId)
        {
            SingleInstance<Handler>.Instance.GameRequest(
                Protocol.GameCmd.Cmd_UnlockSynthesisListRequest, null, message =>
                {
                    if (message.code == 400)
                    {
                        PromotBox.Show(message.Get<string>(), 1.5f);
                        return;
                    }

                    if (message.code == 200)
                    {
                        SingleInstance<Cache>.Instance.userInfoCache.userInfo
                            .unlockSynthesisList = message.Get<List<long>>();
                        ShowDetailPlane(itemId);
                    }
                });
        }

        /// <summary>
        /// Unlocked items show in white and the rest as a black silhouette.
        /// </summary>
        async void ShowItemDetail(long lid)
        {
            var listBaseSynthesis = SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis;
            BaseSynthesis curDetailItem = listBaseSynthesis.Find(t => t.lId == lid);
            itemIcon.sprite =
                SingleInstance<AtlasCache>.Instance.Get(AtlasType.Synthesis_Icon_tex)
                    .GetSprite(curDetailItem.szIcon);
            if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.unlockSynthesisList
                .Contains(lid))
            {
                itemIcon.color = Color.white;
            }
            else
            {
                itemIcon.color = Color.black;
            }

            // For example, a name followed by two spaces and "3级".
            nameAndLevel.text = curDetailItem.szName + "  " + curDetailItem.nLevel.ToString() + "级";
            szDetail.text = curDetailItem.szDetail;

            // Only 容器 items list what they produce. The list is cleared first so repeated opens do
            // not pile up items.
            if (curDetailItem.synthesisType == BaseSynthesis.SynthesisType.容器)
            {
                EX.RemoveChildren(producesItemParent);
                foreach (var producesItem in curDetailItem.produces)
                {
                    UISynthesisDetailPlaneItemComponent com = await CreateSynthesisDetailPlaneItemUI.Create();
                    com.SetDate(producesItem.lId);
                    com.transform.SetParent(producesItemParent, false);
                }

                produces.gameObject.SetActive(true);
            }
            else
            {
                produces.gameObject.SetActive(false);
            }

            itemDetail.gameObject.SetActive(true);
        }
    }
}
