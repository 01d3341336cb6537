using System;
using System.Collections.Generic;
namespace ClientProtocol
{
    //建筑升级
    [Serializable] public class UpGradeBuilderNeed
    {
        /// <summary>
        /// Backpack slot id of the consumed item, not its definition id.
        /// </summary>
        public long lBackPackId;
        public int nCount;
        public int nQuality;
    }
    [Serializable] public class UpGradeBuilderResult
    {
        public long lBuilderId;
        /// <summary>
        /// Level after the upgrade.
        /// </summary>
        public int nLevel;
        /// <summary>
        /// 当前星币金额
        /// </summary>
        public int nCurStarCurrency;
        /// <summary>
        /// 扣除星币金额
        /// </summary>
        public int nSetStarCurrency;
        /// <summary>
        /// 当前贝壳金额
        /// </summary>
        public int nCurSeashellCurrency;
        /// <summary>
        /// 扣除贝壳金额
        /// </summary>
        public int nSetSeashellCurrency;
        /// <summary>
        /// 当前食物
        /// </summary>
        public int nCurFood;
        /// <summary>
        /// 扣除食物
        /// </summary>
        public int nSetFood;
        /// <summary>
        /// 当前木头
        /// </summary>
        public int nCurWood;
        /// <summary>
        /// 扣除木头
        /// </summary>
        public int nSetWood;
        /// <summary>
        /// 当前石头
        /// </summary>
        public int nCurStone;
        /// <summary>
        /// 扣除石头
        /// </summary>
        public int nSetStone;

        /// <summary>
        /// Backpack items consumed by the upgrade.
        /// </summary>
        public List<UpGradeBuilderNeed> listNeed;
    }
    /// <summary>
    /// Same shape as UpGradeBuilderNeed but kept as its own type.
    /// </summary>
    [Serializable] public class UnLockBuilderWorkersNeed
    {
        public long lBackPackId;
        public int nCount;
        public int nQuality;
    }
    [Serializable] public class UnLockBuilderWorkersResult
    {
        public long lBuilderId;
        //工作槽数量
        public int unLockNum;
        //当前星币金额
        public int nCurStarCurrency;
        //扣除星币金额
        public int nSetStarCurrency;
        // 当前贝壳金额
        public int nCurSeashellCurrency;
        // 扣除贝壳金额
        public int nSetSeashellCurrency;
        /// <summary>
        /// 当前食物
        /// </summary>
        public int nCurFood;
        /// <summary>
        /// 扣除食物
        /// </summary>
        public int nSetFood;
        /// <summary>
        /// 当前木头
        /// </summary>
        public int nCurWood;
        /// <summary>
        /// 扣除木头
        /// </summary>
        public int nSetWood;
        /// <summary>
        /// 当前石头
        /// </summary>
        public int nCurStone;
        /// <summary>
        /// 扣除石头
        /// </summary>
        public int nSetStone;
        /// <summary>
        /// Backpack items consumed by the unlock.
        /// </summary>
        public List<UnLockBuilderWorkersNeed> listNeed;
    }
}
