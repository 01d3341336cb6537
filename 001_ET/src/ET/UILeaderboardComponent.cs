/*
 * Runs the leaderboard panel. The awake system caches the panel's children and adds a CanvasGroup.
 * Show clears the old rows, plays the open animation and requests the board from the server, and
 * each reply row becomes a prefab row. Input stays blocked through the CanvasGroup while either
 * animation plays. Closing only hides the panel, so the next Show rebuilds the rows from a fresh
 * request.
 */
using System.Collections.Generic;
using ClientProtocol;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    /// <summary>
    /// 排行榜: the rows the server returns for a LeaderboardType, ranked in reply order.
    /// </summary>
    public class UILeaderboardComponent : Entity
    {
        public Transform transform;
        public CanvasGroup cg;
        public Button closeBtn;
        public Transform itemParent;
        public UISCTransformAnimCompent animCom;

        public void Show()
        {
            transform.gameObject.SetActive(true);
            cg.interactable = false;
            transform.SetAsLastSibling();
            // Rows from an earlier opening are cleared before the new reply adds its own.
            itemParent.RemoveChildren();
            animCom.ShowAnimation(transform.GetChild(0).transform, () =>
            {
                cg.interactable = true;
            });
            SingleInstance<Handler>.Instance.GameRequest(Protocol.GameCmd.Cmd_LeaderboardInfo, LeaderboardType.分钟收益, message =>
            {
                // A 400 reply carries a text that is shown as a prompt for 1.5 seconds. It then
                // falls to the next check and returns, as does any other code but 200.
                if (message.code == 400)
                {
                    PromotBox.Show(message.Get<string>(), 1.5f);
                }
                if (message.code != 200)
                {
                    return;
                }
                List<LeaderboardItem> rows = message.Get<List<LeaderboardItem>>();
                for (int i = 0; i < rows.Count; i++)
                {
                    Transform item = EX.CreatePrefab(this, BundleType.UILeaderboardItem).transform;
                    item.SetParent(itemParent, false);
                    // Rank is the reply position plus one, so the third row in the list shows 3.
                    item.Find("rank").GetComponent<Text>().text = (i + 1).ToString();
                    item.Find("name").GetComponent<Text>().text = rows[i].szName;
                    item.Find("value").GetComponent<Text>().text = LargeNumberHelper.LargeNumberTransformed(rows[i].value);
                }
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
    }

    public class UILeaderboardComponentAwakeSystem : AwakeSystem<UILeaderboardComponent>
    {
        public override void Awake(UILeaderboardComponent self)
        {
            self.transform = self.GetParent<UI>().GameObject.transform;
            // The CanvasGroup is added here rather than found, so it exists for Show and Close to
            // toggle.
            self.cg = self.transform.gameObject.AddComponent<CanvasGroup>();
            self.closeBtn = self.transform.Find("view/closeBtn").GetComponent<Button>();
            self.itemParent = self.transform.Find("view/list/content");
            self.animCom = new UISCTransformAnimCompent();
            self.closeBtn.onClick.AddListener(UILeaderboardFactory.Hide);
        }
    }
}
