using System;
using UnityEngine;

namespace ET
{
    /// <summary>
    /// 交接班: the cover between the island and the merge board. onCovered runs behind the cover,
    /// onDone after it is gone.
    /// </summary>
    public static class UIHandoff
    {
        public static async void Show(Action onCovered, Action onDone = null)
        {
            GameObject cover = EX.CreatePrefab(Game.Scene, BundleType.UIHandoff);
            cover.transform.SetParent(UIEventComponent.Instance.UILayers[UILayer.Top], false);
            cover.transform.SetAsLastSibling();
            await TimerComponent.Instance.WaitAsync(300);
            onCovered?.Invoke();
            await TimerComponent.Instance.WaitAsync(300);
            UnityEngine.Object.Destroy(cover);
            onDone?.Invoke();
        }
    }
}
