using System;
using System.Collections.Generic;
namespace ClientProtocol
{
    /// <summary>
    /// 弟子数据
    /// </summary>
    [Serializable] public class HeroInfo : AbsHeroInfo
    {
        /// <summary>
        /// 年龄（时间戳）
        /// 寿命
        /// </summary>
        public int nAge;
        public int nLife;
        /// <summary>
        /// 好感度
        /// </summary>
        public int nHappiness;
        /// <summary>
        /// 抗药
        /// </summary>
        public int nDrugResistance;
        public int nKarma;

        /// <summary>
        /// 秘籍列表
        /// </summary>
        public List<long> listSpecId;
        /// <summary>
        /// 称号
        /// </summary>
        public List<long> listDesignationId;
        /// <summary>
        /// 标签
        /// </summary>
        public List<long> listLabelId;
        /// <summary>
        /// 当前使用的称号
        /// </summary>
        public long curHeroDesignationId;
        /// <summary>
        /// 装备列表
        /// </summary>
        public List<long> listArmorsId;
        /// <summary>
        /// 状态
        /// </summary>
        public CurState eState;
        /// <summary>
        /// 生产/采集状态
        /// </summary>
        public CurProduceState produceState;

        /// <summary>
        /// Defaults to 狩猎 when an instance is created without this field set.
        /// </summary>
        public BuildingEnum CurLocation = BuildingEnum.狩猎; //弟子工作的位置
        /// <summary>
        /// curBuilder and curRecipe record the building and recipe of the current work.
        /// </summary>
        public long curBuilder;// 当前弟子进行的工作记录 建筑
        public long curRecipe;// 当前弟子进行的工作记录 配方
        /// <summary>
        /// MaxCount is only a count marker. Ordinals follow the gather and hunt sequence.
        /// </summary>
        public enum CurProduceState
        {
            前往资源点,
            开始采集,
            采集中,
            采集完成,
            等待任务,
            返回营地,
            打野集结,
            集结完成,
            打野出发,
            打野到达目的地,
            打野结束,

            MaxCount,
        }
        /// <summary>
        /// MaxCount is only a count marker.
        /// </summary>
        public enum CurState
        {
            //停止工作 生产 等待
            空闲,
            //忙碌
            忙碌,
            //伐木
            伐木,
            //狩猎
            狩猎,
            //采矿
            采矿,
            打野,
            //待制作生产 待工作
            待加入,

            MaxCount,
        }
    }
    /// <summary>
    /// 弟子属性
    /// </summary>
    [Serializable] public class HeroNumerical
    {
        //变更后的数值
        public int nCurHappiness;
        public int nCurDrugResistance;
        public int nCurAge;
        public int nCurKarma;
        public int nCurStarCurrency;
        public int nCurStoneCurrency;
        public int nCurFood;

        //变更前的数值
        public int nSetHappiness;
        public int nSetDrugResistance;
        public int nSetAge;
        public int nSetKarma;
        public int nSetStarCurrency;
        public int nSetStoneCurrency;
        public int nSetFood;
    }
    //状态信息
    [Serializable] public class HeroState
    {
        /// <summary>
        /// Tells which production call a state change came from. 无 means none.
        /// </summary>
        public enum Interface
        {
            无,
            申请生产,
            生产完成列表,
            获取当前生产列表,
            取消生产,
            立即完成,
        }
        public long lId;
        public HeroInfo.CurState state;
        public Interface eInterface;
    }
}
