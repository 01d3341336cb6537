using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    /// <summary>
    /// The tutorial overlay: a finger with a tap area over the target, and a guide character (role
    /// or chief, at the top or the bottom) saying a line. Children: bg (full-screen button), btn
    /// (tap area), finger, dialog (text, role, chief), top and bottom (where the dialog goes).
    /// </summary>
    public class UIGuideComponent : Entity
    {
        public Transform transform;
        private Button bg;
        private Button btn;
        private Transform finger;
        private Transform dialog;
        private Text text;
        private Action clickAction;
        private bool isClickHide;

        public void Awake()
        {
            bg = transform.Find("bg").GetComponent<Button>();
            btn = transform.Find("btn").GetComponent<Button>();
            finger = transform.Find("finger");
            dialog = transform.Find("dialog");
            text = dialog.Find("text").GetComponent<Text>();
            // With a target only a tap on it goes on; in a talk a tap anywhere does.
            bg.onClick.AddListener(() =>
            {
                if (!btn.gameObject.activeSelf)
                {
                    OnClick();
                }
            });
            btn.onClick.AddListener(OnClick);
        }

        private void OnClick()
        {
            Action action = clickAction;
            if (isClickHide)
            {
                Hide();
            }
            action?.Invoke();
        }

        /// <summary>
        /// Opens the overlay on top: the finger and its tap area on target (none when null), the
        /// line said by roleType at role (no talk when value is empty).
        /// </summary>
        private void Set(Transform target, bool isWorld, string value, Action clickAction, bool isClickHide, GuideRoleTansform role, GuideRoleType roleType)
        {
            transform.gameObject.SetActive(true);
            transform.SetAsLastSibling();
            this.clickAction = clickAction;
            this.isClickHide = isClickHide;
            finger.DOKill();
            bg.gameObject.SetActive(true);
            btn.gameObject.SetActive(target != null);
            finger.gameObject.SetActive(target != null);
            if (target != null)
            {
                finger.position = btn.transform.position = ScreenPosition(target, isWorld);
            }
            dialog.gameObject.SetActive(!string.IsNullOrEmpty(value));
            dialog.position = transform.Find(role.ToString()).position;
            dialog.Find("role").gameObject.SetActive(roleType == GuideRoleType.role);
            dialog.Find("chief").gameObject.SetActive(roleType == GuideRoleType.chief);
            text.text = value;
        }

        /// <summary>
        /// A world target is placed where the camera shows it, as the status bar's guide mask does.
        /// </summary>
        private static Vector3 ScreenPosition(Transform target, bool isWorld)
        {
            return isWorld ? Camera.main.WorldToScreenPoint(target.position) : target.position;
        }

        public void Hide()
        {
            finger.DOKill();
            transform.gameObject.SetActive(false);
        }

        /// <summary>
        /// The older form: the finger on rt, and the tap clicks go.
        /// </summary>
        public void Tick(GameObject go, RectTransform rt)
        {
            Set(rt, false, "", go.GetComponent<Button>().onClick.Invoke, true, GuideRoleTansform.bottom, GuideRoleType.role);
        }

        public void ShowRole(string value, GuideRoleTansform role, Action clickAction, bool isClickHide, GuideRoleType roleType)
        {
            Set(null, false, value, clickAction, isClickHide, role, roleType);
        }

        public void ShowRole(string value, Transform target, bool isWorld, Action clickAction)
        {
            Set(null, false, value, clickAction, true, GuideRoleTansform.bottom, GuideRoleType.role);
            dialog.position = ScreenPosition(target, isWorld);
        }

        public void Show(int taskIndex, Transform rt, bool isWorldTransform, string value, Action callback, GuideRoleTansform role = GuideRoleTansform.bottom, GuideRoleType roleType = GuideRoleType.role)
        {
            Set(rt, isWorldTransform, value, callback, true, role, roleType);
        }

        public void ShowFinger(Transform rt, bool isWorldTransform, Action callback)
        {
            Set(rt, isWorldTransform, "", callback, true, GuideRoleTansform.bottom, GuideRoleType.role);
        }

        /// <summary>
        /// A drag step: nothing covers the board, and the finger slides from curNode to nextNode
        /// over and over until the next step.
        /// </summary>
        public void ShowWithDouble(int taskIndex, Transform curNode, Transform nextNode, bool isWorldTransform, string value, Action callback, GameObject target, RectTransform rt, GuideRoleTansform role, GuideRoleType roleType)
        {
            Set(curNode, isWorldTransform, value, callback, true, role, roleType);
            bg.gameObject.SetActive(false);
            btn.gameObject.SetActive(false);
            finger.DOMove(ScreenPosition(nextNode, isWorldTransform), 1f).SetLoops(-1, LoopType.Restart);
        }
    }
}
