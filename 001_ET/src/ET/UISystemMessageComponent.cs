/*
 * Shows a system message as one line of text scrolling leftward across the screen. Awake hides the
 * text's parent, and each Add call restarts the scroll from the right edge, cancelling any scroll
 * still running. The UI event creates the window only if it is not already open, and unloads its
 * bundle on removal.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    public class UISystemMessageComponent : Entity
    {
        public Transform transform;
        private Text tx;
        public void Awake()
        {
            // The text's parent object is the visible banner; it stays hidden until a message is
            // added.
            tx = transform.Find("Image/Text").GetComponent<Text>();
            tx.transform.parent.gameObject.SetActive(false);
        }

        public void Add(string message)
        {
            tx.text = message;
            var _width = this.CatTextWidth(tx);
            // Starts at x = 540, half of a 1080-unit width, which is the right edge when the
            // origin is centred.
            tx.transform.localPosition = Vector2.right * 1080f / 2f;
            tx.transform.parent.gameObject.SetActive(true);
            // Killing the current tween lets a new message replace one still scrolling.
            tx.transform.DOKill();
            // Ends at the left edge (-540) minus the text width, so the whole string leaves the
            // screen.
            var _targetX = -540f - _width;
            // Duration is the distance multiplied by the current frame's deltaTime: width 200
            // gives a distance of 1280, which at 0.016 lasts about 20.5 seconds.
            var _time = (tx.transform.localPosition.x - _targetX) * Time.deltaTime;
            tx.transform.DOLocalMoveX(_targetX, _time).SetEase(Ease.Linear).OnComplete(() =>
            {
                tx.transform.localPosition = Vector2.right * 1080f / 2f;
                tx.transform.parent.gameObject.SetActive(false);
            });
        }
    }

    [UIEvent(BundleType.UISystemMessage)]
    public class UISystemMessageEvent : AUIEvent
    {
        public override async ETTask<UI> OnCreate(UIComponent uiComponent)
        {
            // An existing window is returned as is, so repeated opens reuse one instance.
            UI ui = UIComponentSystem.Get(UIComponent.Instance, BundleType.UISystemMessage);
            if (ui == null)
            {
                ui = EX.CreateUI<UISystemMessageComponent>(this, BundleType.UISystemMessage);
            }
            await ETTask.CompletedTask;
            return ui;
        }

        public override void OnRemove(UIComponent uiComponent)
        {
            // Unloads the asset bundle that holds the window's prefab.
            ResCache.Instance.UnBundle(AssetBundleHelper.StringToAB(BundleType.UISystemMessage));
        }
    }
}
