/*
 * Shows the bulletin board and rebuilds one row for each player task that matches a config row,
 * each time the board is shown. A finished task is claimed through a game request. On success the
 * reply replaces the cached task list, and the rows are redrawn. Show and Close keep the screen
 * non-interactive while their animations run.
 */
using System.Collections.Generic;
using ClientProtocol;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    /// <summary>
    /// 公告板: the player's bulletin-board tasks with their config rows; a finished one is claimed
    /// with its config row id.
    /// </summary>
    public class UIBulletinBoardComponent : Entity
    {
        public Transform transform;
        public CanvasGroup cg;
        public Button closeBtn;
        public Transform itemParent;
        public UISCTransformAnimCompent animCom;

        public void Show()
        {
            transform.gameObject.SetActive(true);
            // Input stays off until the show animation's callback, so no click lands
            // mid-animation.
            cg.interactable = false;
            // Moved to the end of its parent so it draws over its siblings.
            transform.SetAsLastSibling();
            UpdateInfo();
            animCom.ShowAnimation(transform.GetChild(0).transform, () =>
            {
                cg.interactable = true;
            });
        }

        public void Close()
        {
            cg.interactable = false;
            animCom.CloseAnimation(transform.GetChild(0).transform, () =>
            {
                transform.gameObject.SetActive(false);
            });
        }

        private void UpdateInfo()
        {
            itemParent.RemoveChildren();
            foreach (var task in SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBulletinBoardTasks)
            {
                // A task joins its config by kind and then by sort; if either lookup misses, the
                // task gets no row.
                BaseBulletinBoardTask baseTask = SingleInstance<Cache>.Instance.baseData.ListBaseBulletinBoardTask.Find(t => t.szKind == task.synthesisKind);
                BaseBulletinBoardTaskItem baseItem = baseTask?.taskItems.Find(t => t.sort == task.taskSort);
                if (baseItem == null)
                {
                    continue;
                }
                Transform item = EX.CreatePrefab(this, BundleType.UIBulletinBoardItem).transform;
                item.SetParent(itemParent, false);
                item.Find("name").GetComponent<Text>().text = baseItem.name;
                item.Find("progress").GetComponent<Text>().text = task.curUserTimes + "/" + baseItem.needTimes;
                Button finishBtn = item.Find("finishBtn").GetComponent<Button>();
                // The claim button is hidden when the task's own sort is already in its
                // receiveSort list.
                finishBtn.gameObject.SetActive(!task.receiveSort.Contains(task.taskSort));
                long taskId = baseItem.lId;
                // The claim sends the config row's id, not the player's task record.
                finishBtn.onClick.AddListener(() => OnFinishClick(taskId));
            }
        }

        private void OnFinishClick(long taskId)
        {
            SingleInstance<Handler>.Instance.GameRequest(Protocol.GameCmd.Cmd_BulletinBoardTaskFinish, taskId, message =>
            {
                // An error reply carries its text as a string payload; replies with codes other
                // than 400 and 200 are ignored.
                if (message.code == 400)
                {
                    PromotBox.Show(message.Get<string>(), 1.5f);
                }
                else if (message.code == 200)
                {
                    // The success payload is the whole task list, so it replaces the cache before
                    // the rows are rebuilt from it.
                    SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBulletinBoardTasks = message.Get<List<UserBulletinBoardTask>>();
                    UpdateInfo();
                    UIMainCompent.Instance.BulletinBoardTip();
                }
            });
        }
    }

    public class UIBulletinBoardComponentAwakeSystem : AwakeSystem<UIBulletinBoardComponent>
    {
        public override void Awake(UIBulletinBoardComponent self)
        {
            self.transform = self.GetParent<UI>().GameObject.transform;
            // The CanvasGroup added here is what Show and Close toggle to block input on the whole
            // screen.
            self.cg = self.transform.gameObject.AddComponent<CanvasGroup>();
            self.closeBtn = self.transform.Find("view/closeBtn").GetComponent<Button>();
            self.itemParent = self.transform.Find("view/list/content");
            self.animCom = new UISCTransformAnimCompent();
            // Closing goes through the factory, which looks the screen up in the registry and
            // plays its close animation.
            self.closeBtn.onClick.AddListener(UIBulletinBoardFactory.Hide);
        }
    }
}
