using System;
using System.Collections.Generic;
namespace ClientProtocol
{
    [Serializable]
    public class ActiveTasksUpDateInfoResult
    {
        public UserActiveTasksSingnIn userSingnIn;
        public UserActiveTasksOnlineTime userOnlineTime;
        public List<UserActiveTasksReceiveCurrency> userReceiveCurrency;
        public UserActiveTasksWatchVideo userWatchVideo;
        public List<ShelvesItem> userListShelvesItem;
        public int userStamina;
        public int userSeashell;
        /// <summary>
        /// Silver gained, which the client adds.
        /// </summary>
        public string addSilver;
        /// <summary>
        /// Whether a reward was given.
        /// </summary>
        public bool isFinish;
    }

    [Serializable]
    public class MainTasksFinishResult
    {
        /// <summary>
        /// Silver gained, which the client adds.
        /// </summary>
        public string addSilver;
        public UserMainTasks userMainTasks;
    }

    // 雕像许愿任务
    [Serializable]
    public class UserStatueWishTask
    {
        /// <summary>
        /// BaseWishSynthesisTask ids on offer.
        /// </summary>
        public List<long> taskBaseId;
        public long updateTime;
    }

    [Serializable]
    public class WishTaskFinishResult
    {
        public List<SynthesisTask> synthesisTasks;
        public List<long> statueWishTaskId;
        public List<ShelvesItem> curShelves;
        public int userSeashell;
    }

    // 告示栏任务
    [Serializable]
    public class UserBulletinBoardTask
    {
        public BaseSynthesis.SynthesisKind synthesisKind;
        /// <summary>
        /// Sort of the current BaseBulletinBoardTaskItem; receiveSort lists the sorts claimed.
        /// </summary>
        public int taskSort;
        public List<int> receiveSort;
        public long curUserTimes;
    }

    [Serializable]
    public class SignInInfo
    {
    }

    // 任务进度
    [Serializable]
    public class AllTaskRecord
    {
        /// <summary>
        /// Id of the current BaseTaskRewardConfig task.
        /// </summary>
        public long lTaskId;
        public List<TaskRecord> listTaskRecord;
    }

    [Serializable]
    public class TaskRecord
    {
        public TaskType eType;
        public int nCount;
    }

    [Serializable]
    public class GuideTaskState
    {
        /// <summary>
        /// Tasks whose beginner-guide flag is still set.
        /// </summary>
        public List<long> listTaskId;
    }

    // 任务奖励配置
    [Serializable]
    public class BaseTaskRewardConfig
    {
        public long lId;
        public TaskType eType;
        public string szName;
        /// <summary>
        /// Count of eType needed to finish the task.
        /// </summary>
        public int nConditions;
    }

    [Serializable]
    public class ListBaseTaskRewardConfig
    {
        public List<BaseTaskRewardConfig> listBaseTaskRewardConfig;
        public string version;
    }
}
