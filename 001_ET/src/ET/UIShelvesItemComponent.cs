using System;
using ClientProtocol;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    public class UIShelvesItemComponent : Entity
    {
        public Transform transform;
        
        public Button selfBtn;
        public Image icon;
        public long itemId;
        public long lId;
        public Transform bg;
        public Action<UIShelvesItemComponent> ShelvesItemAction;
        private bool isSelfClick;
        
        /// <summary>
        /// lId must be resolved before the icon lookup, because the icon comes from the base entry
        /// with that lId. Both Find calls throw NullReferenceException when no entry matches.
        /// </summary>
        public void SetDate(long itemId)
        {
            this.itemId = itemId;
            lId = SingleInstance<Cache>.Instance.userInfoCache.userInfo.listShelvesItem.Find(t => t.itemId == itemId).lId;
            icon.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.Synthesis_Icon_tex).GetSprite(
                SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => t.lId == lId).szIcon);
        }
        
        public void OnSelfBtnClick()
        {
            AudioClip clip = EX.GetBundle<AudioClip>(Game.Scene, "button");
            SingleInstance<MusicManager>.Instance.PlayEffect(clip);
            ShelvesItemAction?.Invoke(this);
        }

        /// <summary>
        /// Starts at 5 so the first idle frame after the timer is passed plays the bounce at once.
        /// </summary>
        private float fTime = 5f;
        public void Updtae()
        {
            if (isSelfClick)
            {
                // Kills running bounce tweens and snaps bg back to its rest scale and y of -86.
                bg.DOKill();
                bg.localScale = Vector3.one;
                bg.localPosition = new Vector3(0, -86, 0);
            }
            else
            {
                fTime += Time.deltaTime;
                // Every 5 seconds a squash-and-stretch bounce plays as stages chained through
                // OnComplete, 1.1 s in total. The blendable scale deltas sum to zero per axis (x:
                // +0.05-0.1+0.05-0.05+0.05), so a full run leaves the scale where it started.
                if (fTime > 5)
                {
                    fTime = 0;
                    bg.DOLocalMove(new Vector3(0,-92,0), 0.2f);
                    bg.DOBlendableScaleBy(new Vector3(0.05f, 0, 0), 0.2f).SetEase(Ease.InOutCubic);
                    bg.DOBlendableScaleBy(new Vector3(0, -0.1f, 0), 0.2f).SetEase(Ease.InOutCubic).OnComplete(() =>
                    {
                        bg.DOLocalMove(new Vector3(0, -86, 0), 0.1f);
                        bg.DOBlendableScaleBy(new Vector3(-0.1f, 0, 0), 0.1f).SetEase(Ease.InOutCubic);
                        bg.DOBlendableScaleBy(new Vector3(0, 0.2f, 0), 0.1f).SetEase(Ease.InOutCubic).OnComplete(() =>
                        {
                            bg.DOLocalMove(new Vector3(0, -92, 0), 0.3f);
                            bg.DOBlendableScaleBy(new Vector3(0.05f, 0, 0), 0.3f).SetEase(Ease.InOutCubic);
                            bg.DOBlendableScaleBy(new Vector3(0, -0.1f, 0), 0.3f).SetEase(Ease.InOutCubic).OnComplete(() =>
                            {
                                bg.DOLocalMove(new Vector3(0, -86, 0), 0.2f);
                                bg.DOBlendableScaleBy(new Vector3(-0.05f, 0, 0), 0.2f).SetEase(Ease.OutExpo);
                                bg.DOBlendableScaleBy(new Vector3(0, 0.1f, 0), 0.2f).SetEase(Ease.OutExpo).OnComplete(() =>
                                {
                                    bg.DOBlendableScaleBy(new Vector3(0.05f, 0, 0), 0.3f).SetEase(Ease.InCubic);
                                    bg.DOBlendableScaleBy(new Vector3(0, -0.1f, 0), 0.3f).SetEase(Ease.InCubic);
                                });
                            });
                        });
                    });
                }
            }
        }

        public void SelfIconMove(Vector3 target, Action action = null)
        {
            // Killing first stops a new move from blending with an unfinished one.
            icon.transform.DOKill();
            // Duration grows with distance at 1000 units per second, so 500 units takes 0.5 s.
            icon.transform.DOMove(target,
                Vector3.Distance(icon.transform.position, target) / 1000).SetEase(Ease.InOutBack).OnComplete(() =>
            {
                action?.Invoke();
            });
        }
    }
}
