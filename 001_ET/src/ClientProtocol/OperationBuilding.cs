/*
 * Request and result records for operating buildings: upgrading, unlocking, unlocking a sell item
 * and raising the sale count. Results carry levels, times and amounts as plain fields, and several
 * of them return lists of unlocks or shelves.
 */
using System;
using System.Collections.Generic;

namespace ClientProtocol
{
    [Serializable] public class OperationBuildingUpGradeRequest
    {
        public long lid;
        public OperationBuildingUpGradeKind upGradeKind;
    }

    [Serializable] public class OperationBuildingUpGradeResult
    {
        public long lid;
        public int curBuildingLevel;
        /// <summary>
        /// Stored as a long, while the level fields beside it are ints.
        /// </summary>
        public long curExperiece;
        public int sellLevel;
        public int profitLevel;
        public int productivityLevel;
        public int salespersonLevel;
        public long fabricateTime;
        public long sellTime;
        /// <summary>
        /// Typed as a string, unlike the int currency fields elsewhere; this class does not fix the
        /// number format inside it.
        /// </summary>
        public string spendSilver;
        public long buildingRating;
        public int attractVisitorsBaseNum;
        public int offlineEarningsLevel;
    }

    [Serializable] public class OperationBuildingUnlockResult
    {
        public string needSilver;
        public List<UserBuilderUnlock> userBuildingUnlockList;
        /// <summary>
        /// Sell-goods entries are bare long ids, not full item records.
        /// </summary>
        public List<long> userUnlockBuildingSellGoods;
        public List<ShelvesItem> curShelvesList;
    }

    [Serializable] public class OperationBuildingSellItemUnlockRequest
    {
        public long buildingId;
        public long sellItemId;
    }

    [Serializable] public class OperationBuildingSellItemUnlockResult
    {
        public List<long> unlockSellItem;
        public int curBuildingLockLevel;
        public int userStars;
        public int userExperience;
    }

    [Serializable] public class OperationBuildingManageAddSaleCountResult
    {
        public int curBuildingSaleCount;
        public int curUserSeashell;
    }
}
