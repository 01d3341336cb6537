using System;
using System.Collections.Generic;
namespace ClientProtocol
{
    // 世界异兽
    [Serializable] public class BaseWorldBeast
    {
        /// <summary>
        /// Row key. nBeastId separately identifies which beast it is.
        /// </summary>
        public long lId;
        public long nBeastId;
        public int level;
        public int nBasisHp;
        public int nBasisAttack;
        public int nBasisDefense;
        /// <summary>
        /// 战力评分
        /// </summary>
        public int FightGrade;
        /// <summary>
        /// 异兽名字
        /// </summary>
        public string szNick;
        /// <summary>
        /// 战斗结束消耗的食物值
        /// </summary>
        public int nFood;
        /// <summary>
        /// 战胜物品   
        /// </summary>
        public List<Goods> listWinGoods;
        /// <summary>
        /// 扣除基地扩张值
        /// </summary>
        public int nLoseHappiness;
        /// <summary>
        /// Free text shown to the player.
        /// </summary>
        public string szDetail;
    }
    // 仙魔镇
    //敌人
    [Serializable]
    public class XMTEnemy
    {
        /// <summary>
        /// Row key of the enemy entry.
        /// </summary>
        public long lId;
        /// <summary>
        /// 等级
        /// </summary>
        public int level;
        /// <summary>
        /// 是否仙魔状态
        /// </summary>
        public IMMORTALITYSTATE immortalitystate;
        /// <summary>
        /// 使用秘籍
        /// </summary>
        public UseSecret secret;
        /// <summary>
        /// 使用的专精技能
        /// </summary>
        public Professional.EProfessional eProfessional;
        /// <summary>
        /// 专家技能等级
        /// </summary>
        public int nProfessionalLevel;
    };
    //关卡信息
    [Serializable]
    public class BaseXMTCheckpoint
    {
        /// <summary>
        /// Row key of the checkpoint.
        /// </summary>
        public long lId;
        /// <summary>
        /// 关卡名
        /// </summary>
        public string szLevelNick;
        /// <summary>
        /// 战斗结束消耗的食物值
        /// </summary>
        public int nFood;
        /// <summary>
        /// 推荐等级
        /// </summary>
        public string szRecommendedLevel;
        /// <summary>
        /// 敌人信息
        /// </summary>
        public List<XMTEnemy> listEnemy;
        /// <summary>
        /// 战胜该关卡奖励物品
        /// </summary>
        public List<Goods> listWinGoods;
        /// <summary>
        /// 扣除基地扩张值
        /// </summary>
        public int nLoseHappiness;
        /// <summary>
        /// 刷新所需游戏内轮次
        /// </summary>
        public int nResetGameLevels;
        /// <summary>
        /// 仙魔镇 所需寿命
        /// </summary>
        public int nAge;
        /// <summary>
        /// Free text shown to the player.
        /// </summary>
        public string szDetail;
    }
}
