using UnityEngine;
using DG.Tweening;
using System;
using UnityEngine.Events;

namespace ET
{
    public class UISCTransformAnimCompent : Entity
    {
        public enum AnimType
        {
            leftInOut = 0,
            CenterScaleInOut = 1,
            BottomInOut = 2,
            TopInOut = 3,
        }
        
        public void ShowAnimation(Transform transform, System.Action completeAciton, UISCTransformAnimCompent.AnimType animType = UISCTransformAnimCompent.AnimType.leftInOut, float duration = 0.2f)
        {
            switch (animType)
            {
                default:
                    break;
                case UISCTransformAnimCompent.AnimType.leftInOut:
                    this.ShowLeftInAnim(transform, duration, completeAciton);
                    break;
                case UISCTransformAnimCompent.AnimType.CenterScaleInOut:
                    this.ShowCenterScaleInAnimation(transform, duration, completeAciton);
                    break;
                case UISCTransformAnimCompent.AnimType.BottomInOut:
                    this.ShowBottomInAnim(transform, duration, completeAciton);
                    break;
                case UISCTransformAnimCompent.AnimType.TopInOut:
                    this.ShowTopInAnim(transform, duration, completeAciton);
                    break;
            }
        }

        public void CloseAnimation(Transform transform, System.Action completeAciton, UISCTransformAnimCompent.AnimType animType = UISCTransformAnimCompent.AnimType.leftInOut, float duration = 0.2f)
        {
            switch (animType)
            {
                default:
                    break;
                case UISCTransformAnimCompent.AnimType.leftInOut:
                    this.CloseLeftOutAnim(transform, duration, completeAciton);
                    break;
                case UISCTransformAnimCompent.AnimType.CenterScaleInOut:
                    this.CloseCenterScaleOutAnimation(transform, duration, completeAciton);
                    break;
                case UISCTransformAnimCompent.AnimType.BottomInOut:
                    this.CloseBottomOutAnim(transform, duration, completeAciton);
                    break;
                case UISCTransformAnimCompent.AnimType.TopInOut:
                    this.CloseTopOutAnim(transform,duration, completeAciton);
                    break;
            }
        }

        #region UI  动画
        private void CloseLeftOutAnim(Transform transform,float duration,
                System.Action completeAciton,
                UISCTransformAnimCompent.AnimType animType = UISCTransformAnimCompent.AnimType.leftInOut)//左出
        {
            RectTransform rt = transform.GetComponent<RectTransform>();
            transform.DOKill();
            transform.DOLocalMoveX(-rt.rect.width, duration).SetEase(Ease.Linear).OnComplete(() =>
            {
                completeAciton?.Invoke();
            });
        }

        private void ShowLeftInAnim(Transform transform,float duration,
                System.Action completeAciton,
                UISCTransformAnimCompent.AnimType animType = UISCTransformAnimCompent.AnimType.leftInOut)//左进
        {
            RectTransform rt = transform.GetComponent<RectTransform>();
            transform.localPosition = new Vector2(-rt.rect.width, 0);
            transform.DOKill();
            transform.DOLocalMoveX(0, duration).SetEase(Ease.Linear)
                .OnComplete(() =>
                {
                    completeAciton?.Invoke();
                });
        }

        private void ShowCenterScaleInAnimation(Transform transform,float duration,
               System.Action completeAciton,
               UISCTransformAnimCompent.AnimType animType = UISCTransformAnimCompent.AnimType.CenterScaleInOut)//中间缩放出现
        {
            transform.localScale = Vector3.zero;
            transform.DOKill();
            transform.DOScale(Vector3.one, duration).SetEase(Ease.OutBack).OnComplete(() =>
            {
                completeAciton?.Invoke();
            });
        }

        private void CloseCenterScaleOutAnimation(Transform transform,float duration,
              System.Action completeAciton,
              UISCTransformAnimCompent.AnimType animType = UISCTransformAnimCompent.AnimType.CenterScaleInOut)//中间缩放消失
        {
            transform.localScale = Vector3.one;
            transform.DOKill();
            transform.DOScale(Vector3.zero, duration).SetEase(Ease.InOutBack).OnComplete(() =>
            {
                completeAciton?.Invoke();
            });
        }

        private void CloseBottomOutAnim(Transform transform,float duration,
                System.Action completeAciton,
                UISCTransformAnimCompent.AnimType animType = UISCTransformAnimCompent.AnimType.leftInOut)//下出
        {

            RectTransform rt = transform.GetComponent<RectTransform>();
            transform.DOKill();
            transform.DOLocalMoveY(-rt.rect.height, duration).SetEase(Ease.Linear).OnComplete(() =>
            {
                completeAciton?.Invoke();
            });

        }

        private void ShowBottomInAnim(Transform transform,float duration,
               System.Action completeAciton,
               UISCTransformAnimCompent.AnimType animType = UISCTransformAnimCompent.AnimType.leftInOut)//下进
        {
            RectTransform rt = transform.GetComponent<RectTransform>();
            transform.localPosition = new Vector2(0, -rt.rect.height);
            transform.DOKill();
            transform.DOLocalMoveY(0, duration).SetEase(Ease.Linear).OnComplete(() =>
            {
                completeAciton?.Invoke();
            });
        }

        private void CloseTopOutAnim(Transform transform,float duration,
               System.Action completeAciton,
               UISCTransformAnimCompent.AnimType animType = UISCTransformAnimCompent.AnimType.leftInOut)//上出
        {
            RectTransform rt = transform.GetComponent<RectTransform>();
            transform.DOKill();
            transform.DOLocalMoveY(rt.rect.height, duration).SetEase(Ease.Linear).OnComplete(() =>
            {
                completeAciton?.Invoke();
            });
        }

        private void ShowTopInAnim(Transform transform,float duration,
              System.Action completeAciton,
              UISCTransformAnimCompent.AnimType animType = UISCTransformAnimCompent.AnimType.leftInOut)//上进
        {
            RectTransform rt = transform.GetComponent<RectTransform>();
            transform.localPosition = new Vector2(0, rt.rect.height);
            transform.DOKill();
            transform.DOLocalMoveY(0, duration).SetEase(Ease.Linear).OnComplete(() =>
            {
                completeAciton?.Invoke();
            });
        }
        #endregion
    }
}
