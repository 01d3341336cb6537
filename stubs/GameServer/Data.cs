// Stand-in game server: its data file. Each key named like a LoginCmd holds the payload pushed
// under that command after a login (a config table); "UserInfo", "SignInInfo", "AllTaskRecord"
// and "GuideTaskState" hold a new player's state. The tables the rules use are also read here.
using System.Collections.Generic;
using System.IO;
using ClientProtocol;
using LitJson;

namespace GameServer
{
    public class Data
    {
        public readonly JsonData Json;
        public readonly List<BaseSynthesis> Synthesis;
        public readonly List<BaseBuilderUnlock> Buildings;
        public readonly List<BaseOperationSellGoods> SellGoods;
        public readonly List<BaseOperationSellDate> SellDates;
        public readonly List<BaseOperationUpgradeDate> Upgrades;
        public readonly List<BaseBuildingSynthesisTask> BuildingTasks;
        public readonly List<BaseVillagerSynthesisTask> VillagerTasks;
        public readonly List<BaseWishSynthesisTask> WishTasks;
        public readonly List<BaseBulletinBoardTask> BulletinTasks;
        public readonly List<BaseSynthesisCommodity> Commodities;
        public readonly List<BaseUserUpGrade> UserLevels;
        public readonly List<BaseActiveTasks> ActiveTasks;
        public readonly List<BaseMainTasks> MainTasks;
        public readonly List<BaseTaskRewardConfig> TaskRewards;
        public readonly BaseConstant Constant;

        public Data(string path)
        {
            Json = JsonMapper.ToObject(File.ReadAllText(path));
            Synthesis = Get<ListBaseSynthesis>("Cmd_BaseSynthesis").listBaseSynthesis;
            Buildings = Get<ListBaseBuilderUnlock>("Cmd_BaseBuilderUnlock").listBaseBuilderUnlock;
            SellGoods = Get<ListBaseOperationSellGoods>("Cmd_BaseOperationSellGoods").listBaseOperationSellGoods;
            SellDates = Get<ListBaseOperationSellDate>("Cmd_BaseOperationSellDate").listBaseOperationSellDate;
            Upgrades = Get<ListBaseOperationUpgradeDate>("Cmd_BaseOperationUpgradeDate").listBaseOperationUpgradeDate;
            BuildingTasks = Get<ListBaseBuildingSynthesisTask>("Cmd_BaseBuildingSynthesisTask").listBaseBuildingSynthesisTask;
            VillagerTasks = Get<ListBaseVillagerSynthesisTask>("Cmd_BaseVillagerSynthesisTask").listBaseVillagerSynthesisTask;
            WishTasks = Get<ListBaseWishSynthesisTask>("Cmd_BaseWishSynthesisTask").listBaseWishSynthesisTask;
            BulletinTasks = Get<ListBaseBulletinBoardTask>("Cmd_BaseBulletinBoardTask").listBaseBulletinBoardTask;
            Commodities = Get<ListBaseSynthesisCommodity>("Cmd_BaseSynthesisCommdity").listBaseSynthesisCommodity;
            UserLevels = Get<ListBaseUserUpGrade>("Cmd_BaseUserUpGrade").listBaseUserUpGrade;
            ActiveTasks = Get<ListBaseActiveTasks>("Cmd_BaseActiveTasks").listBaseActiveTasks;
            MainTasks = Get<ListBaseMainTasks>("Cmd_BaseMainTasks").listBaseMainTasks;
            TaskRewards = Get<ListBaseTaskRewardConfig>("Cmd_BaseTaskRewardConfig").listBaseTaskRewardConfig;
            Constant = Get<ListBaseConstant>("Cmd_BaseConstant").baseConstant;
        }

        /// <summary>
        /// A new copy of the value under key, as a T.
        /// </summary>
        public T Get<T>(string key)
        {
            return JsonMapper.ToObject<T>(Json[key].ToJson());
        }

        /// <summary>
        /// The sale price of a building's goods at a goods level and profit level.
        /// </summary>
        public string Price(long buildingId, int goodsLevel, int profitLevel)
        {
            return SellDates.Find(t => t.buildingId == buildingId).buidlingSellDates.Find(t => t.goodsLevel == goodsLevel).sellItemDateList.Find(t => t.profitLevel == profitLevel).price;
        }
    }
}
