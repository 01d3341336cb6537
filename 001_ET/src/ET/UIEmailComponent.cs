/*
 * Runs the email panel. Rows are built from the shared email cache. The two bottom buttons send
 * delete-all and take-all requests, and their successful replies update both the cache and the
 * rows. Show rebuilds the rows, scales the panel in and enables input only when the tween ends;
 * Hide scales it back to zero and then deactivates it. The transform must be assigned before
 * Awake, because FindComponent looks everything up from it.
 */
using System.Collections.Generic;
using ClientProtocol;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ET
{
    public class UIEmailComponent : Entity
    {
        public Transform transform;
        private CanvasGroup cg;
        private Button exitBtn;
        private Button oneKeyDelBtn;
        private Button oneKeyTakeBtn;
        private ScrollRect view;
        private GameObject defaultHolder;
        /// <summary>
        /// Row entities in the same order as the cache list; UpdateUI rebuilds this list and
        /// RemoveAt trims it.
        /// </summary>
        List<UIEmailItem> listEmail;
        public void Awake()
        {
            FindComponent();
            RegComponentEvent();
            InitState();
        }

        private void FindComponent()
        {
            cg = transform.GetComponent<CanvasGroup>();
            if (cg == null)
            {
                cg = transform.gameObject.AddComponent<CanvasGroup>();
            }
            exitBtn = transform.Find("mask/view/exitBtn").GetComponent<Button>();
            oneKeyDelBtn = transform.Find("mask/view/Bottom/OnekeyDelBtn").GetComponent<Button>();
            oneKeyTakeBtn = transform.Find("mask/view/Bottom/OnekeyTakeBtn").GetComponent<Button>();
            view = transform.Find("mask/view/ScrollView").GetComponent<ScrollRect>();
            defaultHolder = transform.Find("mask/view/DefaultHolder").gameObject; 
        }
        

        private void RegComponentEvent()
        {
            // Tapping the panel's root Button hides the panel, as does the exit button.
            transform.GetComponent<Button>().onClick.AddListener(Hide);
            exitBtn.onClick.AddListener(Hide);
            oneKeyDelBtn.onClick.AddListener(OnAllDelClick);
            oneKeyTakeBtn.onClick.AddListener(OnAllTakeClick);
        }

        private void InitState()
        {
            listEmail = new List<UIEmailItem>();
        }


        public void Show()
        {
            cg.alpha = 0;
            cg.interactable = false;
            transform.gameObject.SetActive(true);
            transform.SetAsLastSibling();
            // UpdateUI overwrites this right away and shows the placeholder only when the cache is
            // empty.
            defaultHolder.SetActive(true);
            UpdateUI();
            transform.localScale = Vector3.zero;
            cg.alpha = 1;
            // Killing running tweens stops a half-finished Hide, whose completion would otherwise
            // deactivate the panel after it is shown.
            transform.DOKill();
            transform.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack).OnComplete(() =>
            {
                cg.interactable = true;
            });
        }

        public void Hide()
        {
            transform.localScale = Vector3.one;
            cg.interactable = false;
            transform.DOKill();
            transform.DOScale(Vector3.zero, 0.2f).SetEase(Ease.InOutBack).OnComplete(() =>
            {
                transform.gameObject.SetActive(false);
            });
        }

        /// <summary>
        /// Disposes all rows and removes the content's children. It then creates one row per cached
        /// email in cache order; an empty cache leaves only the placeholder.
        /// </summary>
        private void UpdateUI()
        {
            foreach (var item in listEmail)
            {
                item.Dispose();
            }
            listEmail.Clear();
            view.content.RemoveChildren();
            defaultHolder.SetActive(SingleInstance<EmailCache>.Instance.listEmail.Count <= 0);
            foreach (var item in SingleInstance<EmailCache>.Instance.listEmail)
            {
                AddEmailMessage(item);
            }
        }

        /// <summary>
        /// Parents the created object under the scroll content and wraps it in a child UI entity
        /// with a UIEmailItem. It then fills the row with the email and records it.
        /// </summary>
        public void AddEmailMessage(EmailPush data)
        {
            var item = EX.CreatePrefab(this, "UIEmaiItem");
            item.transform.SetParent(view.content, false);
            var emailItem = this.AddChild<UI, GameObject>(item, false).AddComponent<UIEmailItem>(false);
            emailItem.SetData(data);
            listEmail.Add(emailItem);
        }

        /// <summary>
        /// Removes the first row whose email id matches, disposing the entity before destroying its
        /// GameObject. It hides the panel once no rows are left, even when no row matched.
        /// </summary>
        public void RemoveAt(long lEmailId)
        {
            for (int i = 0; i < listEmail.Count; i++)
            {
                UIEmailItem item = listEmail[i];
                if (item.GetData().lId == lEmailId)
                {

                    item.Dispose();
                    listEmail.RemoveAt(i);
                    if (item.transform != null)
                    {
                        UnityEngine.Object.Destroy(item.transform.gameObject);
                    }
                    break;
                }
            }

            if (listEmail.Count == 0)
            {
                Hide();
            }
        }
        
        /// <summary>
        /// Asks the server to delete every cached email. Code 400 shows the returned text, and code
        /// 200 removes each id listed in the reply from both the cache and the rows; other codes
        /// change nothing.
        /// </summary>
        private void OnAllDelClick()
        {
            DelEmail request = new DelEmail();
            request.listEmailId = SingleInstance<EmailCache>.Instance.listEmail.ConvertAll(t => t.lId);
            SingleInstance<Handler>.Instance.GameRequest(Protocol.GameCmd.Cmd_DelEmailRequest, request, message =>
            {
                if (message.code == 400)
                {
                    PromotBox.Show(message.Get<string>(), 1.5f);
                }
                else if (message.code == 200)
                {
                    foreach (long lId in message.Get<DelEmail>().listEmailId)
                    {
                        SingleInstance<EmailCache>.Instance.Del(lId);
                        RemoveAt(lId);
                    }
                }
            });
        }

        private void OnAllTakeClick()
        {
            TakeEmailGoodsRequest request = new TakeEmailGoodsRequest();
            // Only emails not yet taken are sent.
            request.listEmailId = SingleInstance<EmailCache>.Instance.listEmail.FindAll(t => !t.isTake).ConvertAll(t => t.lId);
            SingleInstance<Handler>.Instance.GameRequest(Protocol.GameCmd.Cmd_TakeEmailForGoods, request, message =>
            {
                if (message.code == 400)
                {
                    PromotBox.Show(message.Get<string>(), 1.5f);
                }
                else if (message.code == 200)
                {
                    TakeEmailGoodsResult result = message.Get<TakeEmailGoodsResult>();
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSeashellCurrency = result.nCurSeashellCurrency;
                    // Emails are marked taken by the ids this request sent, which the closure
                    // captures, not by ids in the reply.
                    foreach (EmailPush email in SingleInstance<EmailCache>.Instance.listEmail)
                    {
                        if (request.listEmailId.Contains(email.lId))
                        {
                            email.isTake = true;
                        }
                    }
                    UIStatusbarCompent.Instance.UpdateUserInfoUI();
                    // The full rebuild shows the new taken state on every row.
                    UpdateUI();
                }
            });
        }
    }
}
