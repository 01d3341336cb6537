/*
 * Game-side enumerations numbered from 0 in declaration order; LotState ends with MaxCount, which
 * equals the count of its real states.
 */
namespace ET
{
    public enum CurUserIn
    {
        地图,
        合成,
    }

    public enum LotState
    {
        空闲,
        忙碌,
        /// <summary>
        /// Value 2, counting the two states above it.
        /// </summary>
        MaxCount,
    }

    public enum MessageType
    {
        商品研发,
        建筑解锁,
        获得奖励,
    }

    public enum MotionType
    {
        None,
        Idle,
        Run,
    }

    public enum OperationBuildingShowActionType
    {
        无,
        研发,
        利润升级,
        生产升级,
        出售升级,
    }

    public enum RewardType
    {
        物品,
        繁荣度,
        银币,
        星星,
        金币,
        钻石,
        体力,
        其他,
    }

    public enum StateType
    {
        Idle,
        Walking,
        Buy,
        Sit,
        Eat,
        Carrying,
        Taking,
        Lazy,
        Dozing,
    }
}
