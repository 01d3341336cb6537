using System;
namespace ClientProtocol
{
    //随机生成英雄（弟子）请求协议
    [Serializable] public class GenerateHero
    {
        //基础属性
        public long lId;
        /// <summary>
        /// 元素
        /// </summary>
        public ELEMENT eElement;
        /// <summary>
        /// 昵称
        /// </summary>
        public string szName;
        /// <summary>
        /// 品质
        /// </summary>
        public int nQuality;
        /// <summary>
        /// 性别
        /// </summary>
        public BaseHero.Gender eGender;
        /// <summary>
        /// 年龄
        /// </summary>
        public int nAge;
        /// <summary>
        /// 生命
        /// </summary>
        public int nLife;
        /// <summary>
        /// 好感度
        /// </summary>
        public int nHappiness;
        /// <summary>
        /// 抗药
        /// </summary>
        public int nDrugResistance;
        /// <summary>
        /// Int counterpart of nKarma on HeroInfo.
        /// </summary>
        public int nKarma;
        /// <summary>
        /// 先天六维
        /// </summary>
        public SixDimension cInnateSixDimension;
        /// <summary>
        /// Free text shown to the player.
        /// </summary>
        public string szDetail;
    }
}
