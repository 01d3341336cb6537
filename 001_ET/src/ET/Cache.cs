using System.Collections.Generic;
using ClientProtocol;
using Protocol;

namespace ET
{
    /// <summary>
    /// The client's data store: the account, the server list, the config tables and the player.
    /// </summary>
    public class Cache : SingleInstance<Cache>
    {
        /// <summary>
        /// Set once the account has logged in; a dropped link then logs in again with AccountInfo.
        /// </summary>
        public bool IsLoginAccount;
        public AccountInfo AccountInfo;
        public List<AreaInfo> listAreaInfo;
        public BaseDataStruct baseData = new BaseDataStruct();
        public UserInfoCache userInfoCache = new UserInfoCache();
        public List<ShopMarket> listShopMarket;
        public List<GenerateHero> listGenerateHero;
    }

    /// <summary>
    /// The player's state and the task records pushed by the game server.
    /// </summary>
    public class UserInfoCache
    {
        public UserInfo userInfo;
        public SignInInfo signInInfo;
        public AllTaskRecord taskRecord;
        public GuideTaskState guideTaskState;
        public List<BackPack> listBackPack = new List<BackPack>();

        /// <summary>
        /// Gives the current task (taskRecord.lTaskId, -1 when there is none or it has no config row)
        /// and whether its progress, the record of the task's type, has reached nConditions.
        /// </summary>
        public bool IsOkTask(out int taskId)
        {
            taskId = -1;
            if (taskRecord == null)
            {
                return false;
            }
            BaseTaskRewardConfig config = Cache.Instance.baseData.ListTaskRewardConfig.Find(t => t.lId == taskRecord.lTaskId);
            if (config == null)
            {
                return false;
            }
            taskId = (int)config.lId;
            TaskRecord record = taskRecord.listTaskRecord.Find(t => t.eType == config.eType);
            return record != null && record.nCount >= config.nConditions;
        }

        /// <summary>
        /// True while the beginner-guide flag of the task is still set.
        /// </summary>
        public bool IsOkNewTaskRewardConfig(long taskId)
        {
            return guideTaskState != null && guideTaskState.listTaskId.Contains(taskId);
        }

        /// <summary>
        /// Puts the given backpack entries in, replacing an entry with the same lId.
        /// </summary>
        public void InsertBackPack(List<BackPack> items)
        {
            foreach (BackPack item in items)
            {
                listBackPack.RemoveAll(t => t.lId == item.lId);
                listBackPack.Add(item);
            }
        }
    }
}
