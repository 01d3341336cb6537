/*
 * Shows a reusable modal message box with a text body and up to three buttons, and sends button
 * clicks to callbacks given on each call. Callers go through the static MessageBox.Show, which
 * reuses the registered "MessageBox" UI or creates it first, then passes the text and callbacks to
 * the component's Show. On creation the awake system copies the parent UI's transform into the
 * component before Awake looks up the child controls, so that order must hold. The stored
 * callbacks are overwritten on every Show, so only the latest pair can fire.
 */
using System;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ET
{
    public class UIMessageBoxComponent : Entity
    {
        public UnityEngine.Transform transform;
        private Text value;
        private Button okBtn;
        private Button cancelBtn;
        private Button closeBtn;

        private Action okAction;
        private Action cancelAction;
        
        public void Awake()
        {
            this.value = this.transform.Find("view/view").GetComponent<Text>();
            this.okBtn = this.transform.Find("view/okBtn").GetComponent<Button>();
            this.cancelBtn = this.transform.Find("view/cancelBtn").GetComponent<Button>();
            this.closeBtn = this.transform.Find("view/closeBtn").GetComponent<Button>();
            this.okBtn.onClick.AddListener(this.OnOkClick);
            this.cancelBtn.onClick.AddListener(this.OnCancelClick);
            this.closeBtn.onClick.AddListener(this.Close);
        }

        /// <summary>
        /// Reuses the same GameObject: it is reactivated and moved to the last sibling so it draws
        /// above the others. Button visibility follows the callbacks. For example, Show(text, ok,
        /// null) shows only OK, while Show(text, null, null) shows only the close button so the box
        /// can still be dismissed.
        /// </summary>
        public void Show(string value, Action ok, Action cancel)
        {
            this.transform.gameObject.SetActive(true);
            this.transform.SetAsLastSibling();
            this.okAction = ok;
            this.cancelAction = cancel;

            this.value.text = value;
            
            this.okBtn.gameObject.SetActive(ok != null);
            this.cancelBtn.gameObject.SetActive(cancel != null);
            this.closeBtn.gameObject.SetActive(ok == null && cancel == null);
        }

        private void OnOkClick()
        {
            // Close runs before the callback, so a callback that calls Show again stays shown.
            this.Close();
            this.okAction?.Invoke();
        }

        private void OnCancelClick()
        {
            // Same order as the OK path: hide first, then run the callback.
            this.Close();
            this.cancelAction?.Invoke();
        }

        public void Close()
        {
            this.transform.gameObject.SetActive(false);
        }
    }
    
    [UIEvent("MessageBox")]
    public class UIMessageBoxEvent : AUIEvent {
        public override async ETTask<UI> OnCreate(UIComponent uiComponent) {
            // Creates the UI only when none is registered yet; otherwise the existing one is
            // returned.
            UI ui = UIComponentSystem.Get(UIComponent.Instance, "MessageBox");

            if (ui == null)
            {
                ui = EX.CreateUI<UIMessageBoxComponent>(this, "MessageBox");
            }
            
            await ETTask.CompletedTask;
            return ui;
        }

        public override void OnRemove(UIComponent uiComponent) {
            SingleInstance<ResCache>.Instance.UnBundle("MessageBox".StringToAB());
        }
    }
    
    public class MessageBox
    {
        /// <summary>
        /// This is async void, so callers cannot await it. The text and callbacks are applied only
        /// after any creation has finished.
        /// </summary>
        public static async void Show(string value, Action ok, Action cancel = null)
        {
            UI messageBoxUI = UIComponentSystem.Get(UIComponent.Instance, "MessageBox");
            if (messageBoxUI == null)
            {
                messageBoxUI = await UIComponentSystem.Create(UIComponent.Instance, "MessageBox", true);
            }
            
            messageBoxUI.GetComponent<UIMessageBoxComponent>().Show(value, ok, cancel);
        }

        public static void Hide()
        {
            // Does nothing when no message box exists yet. Otherwise it only deactivates the box,
            // which keeps it for reuse.
            UI messageBoxUI = UIComponentSystem.Get(UIComponent.Instance, "MessageBox");
            if (messageBoxUI == null)
            {
                return;
            }

            messageBoxUI.GetComponent<UIMessageBoxComponent>().Close();
        }
    }
    
    [ObjectSystemAttribute]
    public class UIMessageBoxAwake : AwakeSystem<UIMessageBoxComponent>
    {
        public override void Awake(UIMessageBoxComponent self)
        {
            // Must run before self.Awake, which finds its children under this transform.
            self.transform = self.GetParent<UI>().GameObject.transform;
            self.Awake();
        }
    }
}
