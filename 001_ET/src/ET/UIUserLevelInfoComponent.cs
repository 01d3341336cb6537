/*
 * Runs the village level panel. The awake system wires the close and level-up buttons. Show fills
 * in the current level and experience against the next level's need from base data and opens with
 * a center-scale animation. OnUpGradeClick asks the server to level up. A 200 reply writes level,
 * experience and shelves into the user cache, refreshes the status bar, closes the panel and runs
 * the status bar's pending end action.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProtocol;

namespace ET
{
    /// <summary>
    /// 玩家等级信息: the next village level's experience need and the level-up button.
    /// </summary>
    public class UIUserLevelInfoComponent : Entity
    {
        public Transform transform;
        public CanvasGroup cg;
        public Button closeBtn;
        public Button upGradeBtn;
        public Text levelTxt;
        public Text expTxt;
        public UISCTransformAnimCompent animCom;

        public void Show(System.Action showEndAction = null)
        {
            transform.gameObject.SetActive(true);
            cg.interactable = false;
            transform.SetAsLastSibling();
            var userInfo = SingleInstance<Cache>.Instance.userInfoCache.userInfo;
            // The next level is looked up as the current level plus one; when no such row exists,
            // the top level has been reached.
            var next = SingleInstance<Cache>.Instance.baseData.ListBaseUserUpGrade.Find(t => t.level == userInfo.userLevel + 1);
            levelTxt.text = userInfo.userLevel.ToString();
            // At level 3 with 120 experience and a level 4 row needing 200, this reads 120/200.
            // With no level 4 row it reads 120/MAX.
            expTxt.text = userInfo.userExperience + "/" + (next == null ? "MAX" : next.needExperience.ToString());
            animCom.ShowAnimation(transform.GetChild(0).transform, () =>
            {
                cg.interactable = true;
                // The caller's action runs only after the open animation ends and input is
                // enabled.
                showEndAction?.Invoke();
            }, UISCTransformAnimCompent.AnimType.CenterScaleInOut);
        }

        public void Close()
        {
            cg.interactable = false;
            animCom.CloseAnimation(transform.GetChild(0).transform, () =>
            {
                transform.gameObject.SetActive(false);
            }, UISCTransformAnimCompent.AnimType.CenterScaleInOut);
        }

        public void OnUpGradeClick()
        {
            SingleInstance<Handler>.Instance.GameRequest(Protocol.GameCmd.Cmd_UserUpGrade, null, message =>
            {
                // A 400 reply shows its message for 1.5 seconds and leaves the panel open; any
                // other code but 200 does nothing.
                if (message.code == 400)
                {
                    PromotBox.Show(message.Get<string>(), 1.5f);
                }
                else if (message.code == 200)
                {
                    UserUpGradeResult result = message.Get<UserUpGradeResult>();
                    var userInfo = SingleInstance<Cache>.Instance.userInfoCache.userInfo;
                    // The reply's values overwrite the cached level, experience and shelves
                    // instead of being added to them.
                    userInfo.userLevel = result.curLevel;
                    userInfo.userExperience = result.curExperience;
                    userInfo.listShelvesItem = result.curShelves;
                    // The status bar is refreshed from the cache just written, so this call must
                    // follow the three assignments.
                    UIStatusbarCompent.Instance.UpdateUserLevelAndExp();
                    UIUserLevelInfoFactory.Hide();
                    // The end action is set once by a guided level-up; it runs for that one reply.
                    UIStatusbarCompent.Instance.UpGradeEndAction?.Invoke();
                    UIStatusbarCompent.Instance.UpGradeEndAction = null;
                }
            });
        }
    }

    public class UIUserLevelInfoComponentAwakeSystem : AwakeSystem<UIUserLevelInfoComponent>
    {
        public override void Awake(UIUserLevelInfoComponent self)
        {
            self.transform = self.GetParent<UI>().GameObject.transform;
            self.cg = self.transform.gameObject.AddComponent<CanvasGroup>();
            self.closeBtn = self.transform.Find("view/closeBtn").GetComponent<Button>();
            self.upGradeBtn = self.transform.Find("view/upGradeBtn").GetComponent<Button>();
            self.levelTxt = self.transform.Find("view/level").GetComponent<Text>();
            self.expTxt = self.transform.Find("view/exp").GetComponent<Text>();
            self.animCom = new UISCTransformAnimCompent();
            self.closeBtn.onClick.AddListener(UIUserLevelInfoFactory.Hide);
            self.upGradeBtn.onClick.AddListener(self.OnUpGradeClick);
        }
    }
}
