using System;
using System.Collections.Generic;
namespace ClientProtocol
{
    // 玩家的订单(建筑、村民、许愿)
    [Serializable]
    public class SynthesisTask
    {
        public long taskId;
        /// <summary>
        /// Id of the Base*SynthesisTask row of its taskType.
        /// </summary>
        public long lBaseId;
        public SynthesisTaskType taskType;
        public List<SynthesisTaskNeed> needList;
        public List<BaseSynthesisTaskReward> rewards;
        public int taskStars;
        public int finishCount;
        /// <summary>
        /// Deadline, a millisecond timestamp.
        /// </summary>
        public long LimitTime;
    }

    // 货架上待放入棋盘的物品
    [Serializable]
    public class ShelvesItem
    {
        /// <summary>
        /// Instance id; lId is the BaseSynthesis id.
        /// </summary>
        public long itemId;
        public long lId;
        public bool isUsed;
    }

    [Serializable]
    public class SynthesisRequest
    {
        /// <summary>
        /// The container at lastLattice produces an item into targetLattice.
        /// </summary>
        public long lId;
        public int lastLattice;
        public int targetLattice;
    }

    [Serializable]
    public class SynthesisTaskFinish
    {
        public long taskId;
        /// <summary>
        /// Board cells whose items are handed in.
        /// </summary>
        public List<int> lattices;
    }

    [Serializable]
    public class SynthesisTaskFinishResult
    {
        public List<UserSynthesis> userSyntheses;
        public List<SynthesisTask> synthesisTasks;
        public List<UserBuilderUnlock> userBuilderUnlocks;
        public List<UserCurUnlockBuilder> userCurUnlockBuilder;
        /// <summary>
        /// The star total after the task.
        /// </summary>
        public int curStart;
        /// <summary>
        /// Silver spent, which the client subtracts.
        /// </summary>
        public long needSilver;
        public List<ShelvesItem> curShelves;
        public int curExperience;
    }

    [Serializable]
    public class SynthesisSellRequest
    {
        public long lId;
        public int lattice;
    }

    [Serializable]
    public class SynthesisSellResult
    {
        public List<UserSynthesis> userSyntheses;
    }

    [Serializable]
    public class AddSynthesisItemRequest
    {
        /// <summary>
        /// Shelf item id, backpack slot, bubble item id or, to remove a cobweb, the cell.
        /// </summary>
        public long lId;
        public int targetLattice;
        public AddSynthesisItemType addType;
        /// <summary>
        /// Diamonds to pay.
        /// </summary>
        public int addNeed;
    }

    [Serializable]
    public class AddSynthesisItemResult
    {
        public List<UserSynthesis> listUserSyntheses;
        public int curSeashell;
    }

    [Serializable]
    public class UsePropsRequest
    {
        public BaseSynthesis.SynthesisKind propsKind;
        public int lattice;
        public int targetLattice;
    }

    [Serializable]
    public class UsePropsResult
    {
        public List<UserSynthesis> curUserSynthesis;
        public BaseSynthesis.SynthesisKind propsKind;
        public long curUnUseStaminaTime;
    }

    [Serializable]
    public class SynthesisHastenResult
    {
        public List<UserSynthesis> curUserSynthesis;
        public int curSeashell;
    }

    /// <summary>
    /// Sent with the price paid (curGolden, curSeashell) and answered with the balances after it.
    /// </summary>
    [Serializable]
    public class SynthesisBackpackUnlockLattice
    {
        public int curGolden;
        public int curSeashell;
        public int userUnlockBackpackCount;
        public int curLatticeCount;
    }

    [Serializable]
    public class SynthesisStoreBuyResult
    {
        public int curStamina;
        public int curSeashell;
        public List<ShelvesItem> curListShelvesItem;
        public UserSynthesisCommodity curUserCommodity;
    }

    [Serializable]
    public class GetSynthesisUnlcokRewardResult
    {
        public int curSeashell;
        public List<long> getenUnlockSynthesisRewardList;
    }

    [Serializable]
    public class CheckStaminaResult
    {
        public long starRestoreStaminaTime;
        public int curStamina;
    }
}
