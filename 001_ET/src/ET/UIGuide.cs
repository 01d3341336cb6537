/*
 * Static entry points for the guide overlay. Every Show variant first looks up the UIGuide UI
 * under UIComponent.Instance and awaits its creation if it is absent. It then waits one frame and
 * forwards its arguments to the matching UIGuideComponent method. All of them share that single
 * UIGuide instance, and Hide is the only method that never creates it.
 */
using UnityEngine;

namespace ET
{
    public static class UIGuide
    {
        /// <summary>
        /// Does nothing when no guide UI exists, so it is harmless to call before any guide has
        /// been shown.
        /// </summary>
        public static void Hide()
        {
            var ui = UIComponentSystem.Get(UIComponent.Instance, BundleType.UIGuide);
            if (ui == null)
            {
                return;
            }

            ui.GetComponent<UIGuideComponent>().Hide();
        }

        /// <summary>
        /// Forwards go and rt to UIGuideComponent.Tick after the same lookup, creation and
        /// one-frame wait as the other variants.
        /// </summary>
        public static async ETTask OldShow(GameObject go,RectTransform rt)
        {
            var uiGui = UIComponentSystem.Get(UIComponent.Instance, BundleType.UIGuide);
            if (uiGui == null)
            {
                // Creation is awaited, so on the first call the component lookup below runs only
                // once the UI exists.
                uiGui = await UIComponentSystem.Create(UIComponent.Instance, BundleType.UIGuide, true);
            }

            UIGuideComponent uicom = uiGui.GetComponent<UIGuideComponent>();
            // This wait also happens when the UI already existed. As a result, the guide call
            // always runs a frame later, and awaiting callers resume only after it.
            await TimerComponent.Instance.WaitFrameAsync();
            uicom.Tick(go,rt);
        }


        /// <summary>
        /// By default the role sits at the bottom, hides on click and uses the role type, and
        /// clickAction may be left null. All five values are passed through unchanged.
        /// </summary>
        public static async ETTask ShowRole(string value,GuideRoleTansform role=GuideRoleTansform.bottom,System.Action clickAction=null,bool isClickHide=true,GuideRoleType roleType=GuideRoleType.role)
        {
            Debug.Log("指引定位");

            var uiGui = UIComponentSystem.Get(UIComponent.Instance, BundleType.UIGuide);
            if (uiGui == null)
            {
                uiGui = await UIComponentSystem.Create(UIComponent.Instance, BundleType.UIGuide, true);
            }

            UIGuideComponent uicom = uiGui.GetComponent<UIGuideComponent>();
            await TimerComponent.Instance.WaitFrameAsync();
            uicom.ShowRole(value,role,clickAction, isClickHide,roleType);
        }

        /// <summary>
        /// Overload that anchors the role to a target transform and passes the isWorld flag through
        /// unchanged.
        /// </summary>
        public static async ETTask ShowRole(string value,Transform target,bool isWorld, System.Action clickAction =null)
        {
            var uiGui = UIComponentSystem.Get(UIComponent.Instance, BundleType.UIGuide);
            if (uiGui == null)
            {
                uiGui = await UIComponentSystem.Create(UIComponent.Instance, BundleType.UIGuide, true);
            }

            UIGuideComponent uicom = uiGui.GetComponent<UIGuideComponent>();
            await TimerComponent.Instance.WaitFrameAsync();
            uicom.ShowRole(value, target, isWorld, clickAction);
        }

        /// <summary>
        /// Guide step tied to taskIndex: points at rt, shows value, and hands callback, role and
        /// roleType on to UIGuideComponent.Show.
        /// </summary>
        public static async ETTask Show(int taskIndex,Transform rt,bool isWorldTransform,string value,System.Action callback,GuideRoleTansform role=GuideRoleTansform.bottom,GuideRoleType roleType=GuideRoleType.role)
        {
            Debug.Log("指引定位");

            var uiGui = UIComponentSystem.Get(UIComponent.Instance, BundleType.UIGuide);
            if (uiGui == null)
            {
                uiGui = await UIComponentSystem.Create(UIComponent.Instance, BundleType.UIGuide, true);
            }

            UIGuideComponent uicom = uiGui.GetComponent<UIGuideComponent>();
            await TimerComponent.Instance.WaitFrameAsync();
            uicom.Show(taskIndex,rt,isWorldTransform,value, callback,role,roleType);
        }


        /// <summary>
        /// Shows only the finger on rt, with no text, passing the callback through.
        /// </summary>
        public static async ETTask ShowFinger(Transform rt,bool isWorldTransform,System.Action callback)
        {
            var uiGui = UIComponentSystem.Get(UIComponent.Instance, BundleType.UIGuide);
            if (uiGui == null)
            {
                uiGui = await UIComponentSystem.Create(UIComponent.Instance, BundleType.UIGuide, true);
            }

            UIGuideComponent uicom = uiGui.GetComponent<UIGuideComponent>();
            await TimerComponent.Instance.WaitFrameAsync();
            uicom.ShowFinger(rt,isWorldTransform, callback);
        }

        /// <summary>
        /// Two-node variant: curNode and nextNode plus the optional target, rt, role and roleType
        /// go to ShowWithDouble. Optional arguments default to null or bottom/role.
        /// </summary>
        public static async ETTask ShowDouble(int taskIndex,Transform curNode,Transform nextNode,bool isWorldTransform,string value,System.Action callback=null,GameObject target =null ,RectTransform rt=null, GuideRoleTansform role=GuideRoleTansform.bottom,GuideRoleType roleType=GuideRoleType.role)
        {
            Debug.Log("指引定位");

            var uiGui = UIComponentSystem.Get(UIComponent.Instance, BundleType.UIGuide);
            if (uiGui == null)
            {
                uiGui = await UIComponentSystem.Create(UIComponent.Instance, BundleType.UIGuide, true);
            }

            UIGuideComponent uicom = uiGui.GetComponent<UIGuideComponent>();
            await TimerComponent.Instance.WaitFrameAsync();
            uicom.ShowWithDouble(taskIndex,curNode,nextNode,isWorldTransform,value,callback,target,rt,role,roleType);
        }

        /// <summary>
        /// Forwards only taskIndex, rt, isWorldTransform, value and callback to
        /// UIGuideComponent.Show.
        /// </summary>
        public static async ETTask Show(int taskIndex,GameObject go,Transform rt,bool isWorldTransform,string value,System.Action callback)
        {
            var uiGui = UIComponentSystem.Get(UIComponent.Instance, BundleType.UIGuide);
            if (uiGui == null)
            {
                uiGui = await UIComponentSystem.Create(UIComponent.Instance, BundleType.UIGuide, true);
            }

            UIGuideComponent uicom = uiGui.GetComponent<UIGuideComponent>();
            await TimerComponent.Instance.WaitFrameAsync();
            uicom.Show(taskIndex,rt,isWorldTransform,value, callback);
        }
    }
}
