/*
 * Production flow records. ProductionRequest asks a hero to produce nCount of a formula, and
 * ProductionResult returns the hero's changed numbers with a ManufacturingResult.
 * ListProductionResult pairs each request with its result. ProductionObtainRequest collects by
 * hero id and gets back a BackPack list. Cancelling returns only HeroNumerical, and instant
 * completion reports seashell totals along with the produced items.
 */
using System;
using System.Collections.Generic;
namespace ClientProtocol
{
    [Serializable] public class ProductionRequest
    {
        //弟子ID
        public long lHeroId;
        //合成目标物品的ID(物品ID)
        public long lFormulaId;
        //合成数量
        public int nCount;
    }
    //响应
    [Serializable] public class ProductionResult
    {
        //弟子属性
        public HeroNumerical heroNumerical;
        public ManufacturingResult value;
    }
    //响应列表
    [Serializable] public class ListProductionResult
    {
        public List<CurAndEndProductionInfo> value;
    }

    [Serializable] public class CurAndEndProductionInfo
    {
        //生产申请
        public ProductionRequest request;
        public ManufacturingResult result;
    }

    [Serializable] public class ProductionObtainRequest
    {
        //弟子id
        public long lHeroId;
    }

    [Serializable] public class ProductionResultResult
    {
        public List<BackPack> value;
    }

    //取消生产
    [Serializable] public class CancelProductionResult
    {
        //弟子属性
        public HeroNumerical heroNumerical;
    }

    //立即完成
    [Serializable] public class RightNowProductionResult
    {
        //当前贝壳金额
        public int nCurSeashellCurrency;
        //扣除贝壳金额
        public int nSetSeashellCurrency;
        //这里列表是为以后的扩展的，一般只有一个
        public List<BackPack> value;
    }
}
