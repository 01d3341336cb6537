using DG.Tweening;
using UnityEngine;

namespace ET
{
    //小图标动画效果
    public class UILitterIconAnimComponent
    {
        public async void PlayIconAnim(Transform transform)
        {
            while (transform != null)
            {
                if (transform.gameObject.activeSelf)
                    IconAnim(transform);
                await TimerComponent.Instance.WaitAsync(2000);
            }
        }

        private void IconAnim(Transform transform)
        {
            transform.DOBlendableScaleBy(new Vector3(0.1f, 0, 0), 0.2f).SetEase(Ease.InOutCubic);
            transform.DOBlendableScaleBy(new Vector3(0, -0.2f, 0), 0.2f).SetEase(Ease.InOutCubic).OnComplete(() =>
            {
                transform.DOBlendableScaleBy(new Vector3(-0.2f, 0, 0), 0.1f).SetEase(Ease.InOutCubic);
                transform.DOBlendableScaleBy(new Vector3(0, 0.4f, 0), 0.1f).SetEase(Ease.InOutCubic).OnComplete(() =>
                {
                    transform.DOBlendableScaleBy(new Vector3(0.1f, 0, 0), 0.3f).SetEase(Ease.InOutCubic);
                    transform.DOBlendableScaleBy(new Vector3(0, -0.2f, 0), 0.3f).SetEase(Ease.InOutCubic).OnComplete(() =>
                    {
                        transform.DOBlendableScaleBy(new Vector3(-0.1f, 0, 0), 0.2f).SetEase(Ease.OutExpo);
                        transform.DOBlendableScaleBy(new Vector3(0, 0.2f, 0), 0.2f).SetEase(Ease.OutExpo).OnComplete(() =>
                        {
                            transform.DOBlendableScaleBy(new Vector3(0.1f, 0, 0), 0.3f).SetEase(Ease.InCubic);
                            transform.DOBlendableScaleBy(new Vector3(0, -0.2f, 0), 0.3f).SetEase(Ease.InCubic);
                        });
                    });
                });
            });
        }
    }
}
