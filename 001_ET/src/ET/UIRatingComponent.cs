using System.Collections.Generic;
using ClientProtocol;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    //好评数列表
    public class UIRatingComponent : Entity
    {
        public Transform transform;

        public CanvasGroup cg;

        public Button closeBtn;
        public Transform ratingItemParent;
        public Text satisfactionValueTxt;
        public RectTransform satisfactionValueImg;
        public Text sellGain;
        public Text curGoodReviewsCount;

        public List<long> curRatings = new List<long>();

        public UISCTransformAnimCompent animCom;


        public void RegComponentEvent()
        {
            closeBtn.onClick.AddListener(UIRatingFactory.Hide);
        }

        public void Close()
        {
            animCom.CloseAnimation(transform.GetChild(0).transform, () =>
            {
                cg.interactable = false;
                transform.gameObject.SetActive(false);
            });
        }

        public void Show(System.Action showEndAction = null)
        {
            transform.gameObject.SetActive(true);
            cg.alpha = 0;
            cg.interactable = false;
            transform.SetAsLastSibling();
            UpdateInfo();
            cg.alpha = 1;
            animCom.ShowAnimation(transform.GetChild(0).transform, () =>
            {
                showEndAction?.Invoke();
                cg.interactable = true;
            });
        }

        //更新信息
        private void UpdateInfo()
        {
            ratingItemParent.RemoveChildren();
            Wait.Show();
            int goodCount = 0;
            for (int i = 0; i < UIMainCompent.Instance.userRatings.Count; i++)
            {
                curRatings.Add(UIMainCompent.Instance.userRatings[i].ratingId);
                Transform item = GameObject.Instantiate(Game.Scene.GetBundle<GameObject>("UIRatingItem")).transform;
                item.Find("buildingIcon").GetComponent<Image>().sprite =
                        SingleInstance<AtlasCache>.Instance.Get(AtlasType.operationBuilding_Icon_tex).GetSprite(SingleInstance<Cache>.Instance.baseData.ListBaseBuilderUnlock.Find((BaseBuilderUnlock t) => t.lId == UIMainCompent.Instance.userRatings[i].buildingId)
                                .miniIcon);
                item.Find("ratingValue").GetComponent<Text>().text = UIMainCompent.Instance.userRatings[i].ratingValue;

                long buildingId = UIMainCompent.Instance.userRatings[i].buildingId;
                item.GetComponent<Button>().onClick.AddListener(() =>
                {
                    UIRatingFactory.Hide();
                    var worldBuilding = UIWorldComponent.Instance.listUnlockBuilding
                            .Find((BaseUnlockBuilding t) => t.lBaseUnlockBuildId == buildingId);
                    UIWorldComponent.Instance.CameraViewMove(worldBuilding.buildingTransform.localPosition,
                            () => { worldBuilding.selfButton.onClick.Invoke(); });
                });

                if (UIMainCompent.Instance.userRatings[i].ratingType == 0)
                {
                    item.Find("goodOrBad/good").gameObject.SetActive(true);
                    goodCount += 1;
                }
                else
                {
                    item.Find("goodOrBad/bad").gameObject.SetActive(true);
                }

                item.SetParent(ratingItemParent, false);
                item.SetAsFirstSibling();
            }

            curGoodReviewsCount.text = "最近" + UIMainCompent.Instance.userRatings.Count.ToString() + "位村民中有" +
                                       goodCount.ToString() + "位给出了好评";

            if (UIMainCompent.Instance.userRatings.Count >= 15) // 当总评价数大于等于15时显示完整好评度
            {
                float value = goodCount / (float) UIMainCompent.Instance.userRatings.Count;
                satisfactionValueImg.sizeDelta = new Vector2(730 * value, 91);
                satisfactionValueTxt.text = $"好评度：{(int) (value * 100)}%";
                satisfactionValueTxt.gameObject.SetActive(true);
                sellGain.text =
                        $"村庄收益加成：{(int) ((UIMainCompent.Instance.sellGainOfGoodReviews - 1) * 100)}%";
            }
            else // 否则显示好评度测评中，并且金币加成显示 + 0%
            {
                satisfactionValueTxt.gameObject.SetActive(false);
                sellGain.text = $"村庄收益加成：  +{0}%";
            }

            Wait.Hide();
        }
    }
}
