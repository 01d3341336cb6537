/*
 * Shows a short-lived toast. Each PromotBox.Show call creates a fresh UI under the top layer, and
 * the component fades it in after one frame, floats it upward and then destroys it. The awake
 * system fills in the text reference before SetValue runs, because SetValue writes to it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace ET
{
    public static class PromotBox
    {
        public static void Show(string value,float duration = 1.5f)
        {
            UI ui = EX.CreateUI<UIPromotBoxComponent>(Game.Scene, "UIPromotBox");
            // Passing false keeps the local position, scale and rotation instead of the world
            // placement, so the toast is placed relative to the top layer.
            ui.GameObject.transform.SetParent(UIEventComponent.Instance.UILayers[UILayer.Top], false);
            // Started without awaiting, so Show returns at once and several toasts can be alive
            // together.
            ui.GetComponent<UIPromotBoxComponent>().SetValue(value, duration).Coroutine();
            Debug.Log(value);
        }
    }
    
    public class UIPromotBoxComponent : Entity
    {
        public Text text;
        public async ETTask SetValue(string value, float duration)
        {
            Transform transform = this.GetParent<UI>().GameObject.transform;
            CanvasGroup cg = transform.GetComponent<CanvasGroup>();
            if (cg == null)
            {
                cg = transform.gameObject.AddComponent<CanvasGroup>();
            }
            // The toast stays invisible while its layout is rebuilt and measured, so the unsized
            // text is not seen.
            cg.alpha = 0f;
            transform.SetAsLastSibling();
            text.text = value;
            //立即刷新
            text.GraphicUpdateComplete();
            UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(transform.GetComponent<RectTransform>());
            UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(text.GetComponent<RectTransform>());
            
            //临时解决无法正确计算文本宽度问题
            if (EX.CatTextWidth(this, text) < 400)
            {
                text.gameObject.GetComponent<LayoutElement>().enabled = false;
            }
            // Waits one frame before showing and animating, so the layout changes above take
            // effect first.
            await TimerComponent.Instance.WaitFrameAsync();
            cg.alpha = 1f;
            // The toast rises 150 units over duration seconds. SetUpdate(true) makes the tween run
            // on unscaled time, so a 1.5 s toast still moves while timeScale is 0. On completion
            // the tween destroys the GameObject and disposes the entity, so each toast cleans
            // itself up.
            transform.DOLocalMoveY(transform.localPosition.y + 150f, duration).OnComplete(() =>
            {
                UnityEngine.Object.Destroy(transform.gameObject);
                this?.Dispose();
            }).SetEase(Ease.OutQuart).SetUpdate(true);
        }
    }
    [ObjectSystemAttribute]
    public class UIPromotBoxComponentAwake : AwakeSystem<UIPromotBoxComponent>
    {
        private Transform transform;
        public override void Awake(UIPromotBoxComponent self)
        {
            // Kept in the system's field and used only to find the Text child.
            this.transform = self.GetParent<UI>().GameObject.transform;
            self.text = this.transform.Find("Text").GetComponent<Text>();
        }
    }
}
