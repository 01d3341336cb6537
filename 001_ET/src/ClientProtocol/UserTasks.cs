using System;
using System.Collections.Generic;
namespace ClientProtocol
{
    // 主线任务数据
    [Serializable]
    public class UserMainTasks
    {
        /// <summary>
        /// 当前进行中的任务列表
        /// </summary>
        public List<long> curMainTasksId;
        /// <summary>
        /// 已完成的任务列表
        /// </summary>
        public List<long> finishTasksId;
        /// <summary>
        /// 下一个任务
        /// </summary>
        public long nextMainTasksId;
    }

    // 每日任务
    [Serializable]
    public class UserActiveTasksSingnIn
    {
        /// <summary>
        /// 当前进行中的任务ID
        /// </summary>
        public long curTaskId;
        /// <summary>
        /// 上次的签到时间
        /// </summary>
        public long lastSignInTime;
        /// <summary>
        /// 已的签到次数
        /// </summary>
        public int signInTimes;
        /// <summary>
        /// 已领取奖励任务列表
        /// </summary>
        public List<long> receiveTasks;
    }

    // 每日任务 在线领钻 (最多两个任务在线领钻)
    [Serializable]
    public class UserActiveTasksOnlineTime
    {
        /// <summary>
        /// 当前进行中的任务ID
        /// </summary>
        public long curTaskId;
        /// <summary>
        /// 本次在线时间(每次退出游戏时需要重置)
        /// </summary>
        public long startTime;
        //在线时间统计
        public long onlineTime;
        /// <summary>
        /// 已领取奖励任务列表
        /// </summary>
        public List<long> receiveTasks;
    }

    //获得X货币
    [Serializable]
    public class UserActiveTasksReceiveCurrency
    {
        /// <summary>
        /// Which active task type this counter tracks.
        /// </summary>
        public BaseActiveTasks.TaskType taskType;
        /// <summary>
        /// 当前进行中的任务ID
        /// </summary>
        public long curTaskId;
        /// <summary>
        /// 本次获得货币开始时间(每次退出游戏时需要重置)
        /// </summary>
        public long startTime;
        // 达成次数
        public int finishTimes;
        /// <summary>
        /// 已领取奖励任务列表
        /// </summary>
        public List<long> receiveTasks;
    }

    // 每日任务 观看视频
    [Serializable]
    public class UserActiveTasksWatchVideo
    {
        /// <summary>
        /// 上次时间
        /// </summary>
        public long startTime;
        /// <summary>
        /// 观看次数
        /// </summary>
        public int watchTimes;
        /// <summary>
        /// 已领取奖励任务列表
        /// </summary>
        public List<long> receiveTasks;
    }
}
