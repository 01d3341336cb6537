/*
 * The player's state as the game server sends it: the Cmd_EnterGame reply is read as this type and
 * published in EnterGameFinish. Currencies, stamina and timers sit beside the board, backpack,
 * shelf, tasks, buildings and visitors. Result messages such as SynthesisTaskFinishResult return
 * new values for some of these parts rather than the whole object.
 */
using System;
using System.Collections.Generic;
namespace ClientProtocol
{
    // 玩家数据: answers EnterGame and Cmd_AdminSet
    [Serializable]
    public class UserInfo
    {
        public long _id;
        public int userLevel;
        public int userExperience;
        public int stars;
        public int Stamina;
        /// <summary>
        /// Diamonds.
        /// </summary>
        public int nSeashellCurrency;
        /// <summary>
        /// Silver amounts are decimal strings, so they can go beyond the long range.
        /// </summary>
        public string nSilverCurrency;
        public string eachMinSilver;
        public string OfflineEarnings;
        public int guideStep;
        public long buildingRating;
        public int attractVisitorsBaseNum;
        public int attractVisitorsLevel;
        public int popularity;
        public int offlineEarningsLevel;
        public int guardAttackTimes;
        /// <summary>
        /// Timestamps are Unix milliseconds.
        /// </summary>
        public long lLaseLineTmmeStamp;
        /// <summary>
        /// CheckStaminaResult answers with a new starRestoreStaminaTime and curStamina;
        /// UsePropsResult answers with curUnUseStaminaTime.
        /// </summary>
        public long starRestoreStaminaTime;
        public long unUseStaminaTime;
        public long worldHastenSaveTime;
        /// <summary>
        /// Board items; lattice here is the board cell named by SynthesisRequest,
        /// SynthesisSellRequest and UsePropsRequest.
        /// </summary>
        public List<UserSynthesis> listUserSyntheses;
        public int userBackpackCount;
        /// <summary>
        /// SynthesisBackpackUnlockLattice answers with the new userUnlockBackpackCount.
        /// </summary>
        public int userUnlockBackpackCount;
        /// <summary>
        /// Backpack items; lattice is the backpack slot.
        /// </summary>
        public List<UserSynthesis> userBackpackItems;
        public List<SynthesisTask> listSynthesisTasks;
        /// <summary>
        /// The whole shelf comes back as curShelves or curListShelvesItem after tasks, wishes and
        /// store purchases.
        /// </summary>
        public List<ShelvesItem> listShelvesItem;
        public List<long> unlockSynthesisList;
        /// <summary>
        /// GetSynthesisUnlcokRewardResult returns this list after a claim.
        /// </summary>
        public List<long> getenUnlockSynthesisRewardList;
        public List<UserBuilderUnlock> userBuilderUnlocks;
        public List<UserCurUnlockBuilder> userCurUnlockBuilder;
        public List<long> userUnlockBuildingSellGoods;
        public List<UserSynthesisStore> userSynthesisStore;
        public List<UserVisitor> userVisitors;
        public List<UserVisitor> userCaravanseraiVisitors;
        public List<UserVillager> userVillagers;
        public MysteriousCaravanserai mysteriousCaravanserai;
        public UserMainTasks mainTask;
        public UserActiveTasksSingnIn activeTasksSingnIn;
        public UserActiveTasksOnlineTime activeTasksOnlineTime;
        public List<UserActiveTasksReceiveCurrency> activeTaskReceiveCurrency;
        public UserActiveTasksWatchVideo activeTaskWatchVideo;
        /// <summary>
        /// WishTaskFinishResult returns statueWishTaskId after a wish task.
        /// </summary>
        public UserStatueWishTask userStatueWishTask;
        public List<UserBulletinBoardTask> userBulletinBoardTasks;
        public List<HeroInfo> listHero;
    }
}
