using System;
using System.Collections.Generic;
namespace ClientProtocol
{
    // 神秘暗巷村民
    [Serializable]
    public class BaseVillager
    {
        /// <summary>
        /// Key of the villager definition.
        /// </summary>
        public long lId;
        /// <summary>
        /// 对应的建筑
        /// </summary>
        public long lBaseId;
        /// <summary>
        /// 村民头像
        /// </summary>
        public string villagerIcon;
        /// <summary>
        /// 村民名字
        /// </summary>
        public string villagerName;
        /// <summary>
        /// 生产物id
        /// </summary>
        public long productsId;
        /// <summary>
        /// 解锁条件
        /// </summary>
        public int unLockNeed;
        /// <summary>
        /// Free text shown to the player.
        /// </summary>
        public string detail;
        /// <summary>
        /// 升级条件
        /// </summary>
        public int upGradeNeed;
        /// <summary>
        /// 初始生产速度
        /// </summary>
        public int initialSpeed;
        /// <summary>
        /// 初始生产量
        /// </summary>
        public int initialVolume;
        /// <summary>
        /// 生产增量
        /// </summary>
        public int addSpeed;
        /// <summary>
        /// Volume increase per level, paired with addSpeed for speed.
        /// </summary>
        public int addVolume;
        /// <summary>
        /// 最大等级
        /// </summary>
        public int maxLevel;
    }
    // 神秘暗巷村民生产物类型
    [Serializable]
    public class BaseVillagerProducts
    {
        /// <summary>
        /// Key of the product definition.
        /// </summary>
        public long lId;
        /// <summary>
        /// 生产物名字
        /// </summary>
        public string productsName;
        /// <summary>
        /// 生产物Icon
        /// </summary>
        public string productsIcon;
        /// <summary>
        /// 村民id
        /// </summary>
        public long villagerId;
        /// <summary>
        /// 生产物种类 生产, 加工
        /// </summary>
        public ProductsType szType;
        // 原材料
        public long rawPlace;
        // 生产物
        public long productsPlace;
        /// <summary>
        /// Place id where the product is sold, next to rawPlace and productsPlace.
        /// </summary>
        public long sellPlace;
        /// <summary>
        /// 生产物消耗原材料数量
        /// </summary>
        public int needRawCount;
        /// <summary>
        /// 生产物价格
        /// </summary>
        public int price;
        /// <summary>
        /// 生产物评价
        /// </summary>
        public List<string> appraise;
        /// <summary>
        /// 生产 is 0 and 加工 is 1.
        /// </summary>
        public enum ProductsType
        {
            生产,
            加工,
        };
    }
}
