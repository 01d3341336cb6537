/*
 * Builds and fills a small tile that shows one reward or requirement, and the sign-in panel in
 * this document fills its day slots with these tiles. Create instantiates the
 * "UIBuildingUnlcokRewardItem" UI and returns its component. That component's Awake system looks
 * up the child widgets under "bg", hooks a button sound to the children, then hides every currency
 * icon. Callers then pick one Set method per tile, which records the RewardType in curType and
 * sets the name and count text. Each Set method shows either NumText, a plain amount, or curCount,
 * an amount tinted by whether the player meets it, and hides the other.
 */
using DragonBones;


using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    /// <summary>
    /// 合成建筑弹出物品
    /// </summary>
    public class CreateBuildingUnlockRewardItemUI
    {
        /// <summary>
        /// Awaits an already completed task, so the result is ready as soon as CreateUI returns;
        /// the component is fetched from the object CreateUI returns.
        /// </summary>
        public static async ETTask<UIBuildingUnlockRewardItemComponent> Create()
        {
            await ETTask.CompletedTask;
            return Game.Scene.CreateUI<UIBuildingUnlockRewardItemComponent>("UIBuildingUnlcokRewardItem").GetComponent<UIBuildingUnlockRewardItemComponent>();

        }
    }

    /// <summary>
    /// 合成建筑弹出物品
    /// </summary>
    public class UIBuildingUnlockRewardItemComponent : Entity
    {
        /// <summary>
        /// Root transform of the tile, taken from the parent UI's GameObject during Awake; callers
        /// use it to reparent the tile.
        /// </summary>
        public Transform transform;

        public Image icon;

        /// <summary>
        /// Item id, stored only by SetDate; the other Set methods leave it unchanged.
        /// </summary>
        public long lId;

        /// <summary>
        /// Plain amount label, shown when no requirement check applies.
        /// </summary>
        public Text NumText;
        /// <summary>
        /// Requirement label; its text comes from ImageHelper.GetRequireStrOrNo, given a met flag
        /// and two hex color strings.
        /// </summary>
        public Text curCount;

        public Text name;

        /// <summary>
        /// Currency icons, hidden by InitState; SetSilverDate and SetOtherCurrencyDate each switch
        /// one on, and none of the Set methods hide them again.
        /// </summary>
        public Image silverIcon;
        public Image starIcon;
        public Image goldenIcon;
        public Image seaShellIcon;
        public Image staminaIcon;

        public Image rewardBg;

        /// <summary>
        /// Set by every Set method, so other code can tell what the tile currently shows.
        /// </summary>
        public RewardType curType;


        /// <summary>
        /// 设置内容(自定义)
        /// </summary>
        /// <param name="icon"></param>
        /// <param name="name"></param>
        /// <param name="count"></param>
        public void SelfSetData(Sprite icon, string name, int count, int curCount = -1, bool isReward = false, bool isShowName = true)
        {
            // Uses the caller's sprite and name directly, with no table lookup. A curCount of zero
            // or more shows "cur / count": curCount 3 and count 5 give "3 / 5" with the met flag
            // false. The default of -1 shows just the count.
            this.curType = RewardType.其他;

            if (curCount >= 0)
            {
                this.curCount.gameObject.SetActive(true);
                this.NumText.gameObject.SetActive(false);
                this.curCount.text = ImageHelper.GetRequireStrOrNo(curCount.ToString() + " / " + count.ToString(), (curCount >= count), "367976", "d0726b");
            }
            else
            {
                this.curCount.gameObject.SetActive(false);
                this.NumText.gameObject.SetActive(true);
                this.NumText.text = count.ToString();
            }

            // With count 0 the plain amount is hidden even after the else branch showed it, so the
            // tile shows no number; in the curCount branch NumText is already hidden.
            if (count == 0)//银币为0
            {
                NumText.gameObject.SetActive(false);
            }

            this.icon.sprite = icon;
            this.name.text = name;
            this.rewardBg.gameObject.SetActive(isReward);
            this.name.gameObject.SetActive(isShowName);
        }

        //根据道具id
        public void SetDate(long itemId, int count, int curCount = -1, bool isReward = false, bool isShowName = true)
        {
            // Uses the same count display as SelfSetData, but the icon and name come from the
            // synthesis table entry whose lId equals itemId.
            this.curType = RewardType.物品;

            lId = itemId;
            if (curCount >= 0)
            {
                this.curCount.gameObject.SetActive(true);
                this.NumText.gameObject.SetActive(false);
                this.curCount.text = ImageHelper.GetRequireStrOrNo(curCount.ToString() + " / " + count.ToString(), (curCount >= count), "367976", "d0726b");
            }
            else
            {
                this.curCount.gameObject.SetActive(false);
                this.NumText.gameObject.SetActive(true);
                this.NumText.text = count.ToString();
            }

            // Id 0 is treated as prosperity: only the name is set, and the method returns before
            // the icon, reward background and name visibility are touched, so those keep their
            // previous state.
            if (itemId == 0)
            {
                name.text = "繁荣度";
                return;
            }

            // Find returns the first entry with a matching lId; the icon sprite is then looked up
            // by that entry's szIcon in the synthesis icon atlas.
            ClientProtocol.BaseSynthesis baseSynthesis = Cache.Instance.baseData.ListBaseSynthesis.Find(t => t.lId == lId);
            icon.sprite = AtlasCache.Instance.Get(AtlasType.Synthesis_Icon_tex).GetSprite(baseSynthesis.szIcon);
            name.text = baseSynthesis.szName;
            this.rewardBg.gameObject.SetActive(isReward);
            this.name.gameObject.SetActive(isShowName);
        }

        //繁荣度
        public void SetExpTypeDate(int count, int curCount = -1, bool isReward = false, bool isShowName = true)
        {
            this.curType = RewardType.繁荣度;

            name.text = "繁荣度";

            // Unlike the other methods, the requirement label shows only count, not "cur / count";
            // curCount feeds only the met flag, so curCount 8 and count 10 show "10" as not met.
            if (curCount >= 0)
            {
                this.curCount.gameObject.SetActive(true);
                this.NumText.gameObject.SetActive(false);
                this.curCount.text = ImageHelper.GetRequireStrOrNo(count.ToString(), (curCount >= count), "367976", "d0726b");
            }
            else
            {
                this.curCount.gameObject.SetActive(false);
                this.NumText.gameObject.SetActive(true);
                this.NumText.text = count.ToString();
            }

            this.rewardBg.gameObject.SetActive(isReward);
            this.name.gameObject.SetActive(isShowName);
        }

        //银币
        public void SetSilverDate(string count, bool isReward = false, bool isShowName = true)
        {
            this.curType = RewardType.银币;
            name.text = "银币";
            // Hides the generic icon and shows the silver icon in its place.
            icon.gameObject.SetActive(false);
            silverIcon.gameObject.SetActive(true);
            // Silver amounts arrive as strings and are formatted by LargeNumberTransformed. Here
            // the opposite of isReward picks the requirement view, while the int-based methods use
            // curCount >= 0 for that choice.
            if(!isReward)
            {
                curCount.gameObject.SetActive(true);
                this.NumText.gameObject.SetActive(false);
                // The met flag is true whenever CompareStringLarge, given the player's silver and
                // count, returns something other than count itself.
                curCount.text = ImageHelper.GetRequireStrOrNo(LargeNumberHelper.LargeNumberTransformed(count), (LargeNumberHelper.CompareStringLarge(Cache.Instance.userInfoCache.userInfo.nSilverCurrency, count) != count), "367976", "d0726b");
            }
            else
            {
                this.curCount.gameObject.SetActive(false);
                this.NumText.gameObject.SetActive(true);
                this.NumText.text = LargeNumberHelper.LargeNumberTransformed(count);//显示为万亿
            }
            this.rewardBg.gameObject.SetActive(isReward);
            this.name.gameObject.SetActive(isShowName);
        }

        //其他货币
        public void SetOtherCurrencyDate(ET.RewardType type, int count, bool isReward = true, bool isShowName = true)
        {
            this.curType = type;
            icon.gameObject.SetActive(false);

            // The player's count of the currency; the player data holds no gold, so 金币 keeps stars.
            int ownCount = Cache.Instance.userInfoCache.userInfo.stars;
            // A type outside these four cases gets no name or icon change and keeps stars as
            // ownCount.
            switch (type)
            {
                case RewardType.星星:
                    name.text = "星星";
                    starIcon.gameObject.SetActive(true);
                    break;
                case RewardType.金币:
                    name.text = "金币";
                    goldenIcon.gameObject.SetActive(true);
                    break;
                case RewardType.钻石:
                    name.text = "钻石";
                    seaShellIcon.gameObject.SetActive(true);
                    ownCount = Cache.Instance.userInfoCache.userInfo.nSeashellCurrency;
                    break;
                case RewardType.体力:
                    name.text = "体力";
                    staminaIcon.gameObject.SetActive(true);
                    ownCount = Cache.Instance.userInfoCache.userInfo.Stamina;
                    break;
            }

            // Here isReward alone picks between the requirement label and the plain amount, and it
            // defaults to true.
            if (!isReward)
            {
                this.curCount.gameObject.SetActive(true);
                this.NumText.gameObject.SetActive(false);
                // The requirement is met when the player holds at least count of that currency.
                this.curCount.text = ImageHelper.GetRequireStrOrNo(count.ToString(), (ownCount >= count), "367976", "d0726b");
            }
            else
            {
                this.curCount.gameObject.SetActive(false);
                this.NumText.gameObject.SetActive(true);
                NumText.text = count.ToString();
            }

            this.rewardBg.gameObject.SetActive(isReward);
            this.name.gameObject.SetActive(isShowName);
        }
    }

    public class UIBuildingUnlockRewardItemComponentAwakeSystem : AwakeSystem<UIBuildingUnlockRewardItemComponent>
    {
        private UIBuildingUnlockRewardItemComponent self;
        /// <summary>
        /// Order matters: FindComponent fills the fields that RegComponentEvent and InitState then
        /// read.
        /// </summary>
        public override void Awake(UIBuildingUnlockRewardItemComponent self)
        {
            this.self = self;
            FindComponent();
            RegComponentEvent();
            InitState();
        }

        void FindComponent()
        {
            // All lookups are paths relative to this root; if a child is missing, Transform.Find
            // returns null and the GetComponent call on it throws.
            self.transform = self.GetParent<UI>().GameObject.transform;

            self.icon = self.transform.Find("bg/icon").GetComponent<Image>();

            self.NumText = self.transform.Find("bg/Num").GetComponent<Text>();
            self.curCount = self.transform.Find("bg/curCount").GetComponent<Text>();

            self.name = self.transform.Find("bg/name").GetComponent<Text>();

            self.silverIcon = self.transform.Find("bg/silverIcon").GetComponent<Image>();
            self.starIcon = self.transform.Find("bg/starIcon").GetComponent<Image>();
            self.goldenIcon = self.transform.Find("bg/goldenIcon").GetComponent<Image>();
            self.seaShellIcon = self.transform.Find("bg/seaShellIcon").GetComponent<Image>();
            self.staminaIcon = self.transform.Find("bg/staminaIcon").GetComponent<Image>();

            self.rewardBg = self.transform.Find("bg/rewardBg").GetComponent<Image>();
        }

        /// <summary>
        /// Registers a handler through GetChildAllToTouchFunc that loads the "button" audio clip
        /// and plays it as a sound effect.
        /// </summary>
        void RegComponentEvent()
        {
            ///绑定事件
            self.transform.GetChildAllToTouchFunc(() =>
            {
                AudioClip clip = Game.Scene.GetBundle<AudioClip>("button");
                SingleInstance<MusicManager>.Instance.PlayEffect(clip, 1f, 1f);
            });
        }

        /// <summary>
        /// 初始化状态
        /// </summary>
        void InitState()
        {
            // Starts every currency icon hidden, so only later Set calls decide which icon shows.
            self.silverIcon.gameObject.SetActive(false);
            self.starIcon.gameObject.SetActive(false);
            self.goldenIcon.gameObject.SetActive(false);
            self.seaShellIcon.gameObject.SetActive(false);
            self.staminaIcon.gameObject.SetActive(false);
        }
    }
}
