/*
 * Level-up result with the current level, experience and shelves. CurrencyTypeAndCount pairs a
 * consumption type with an int count and a string silver amount.
 */
using System;
using System.Collections.Generic;
namespace ClientProtocol
{
    //升级结果
    [Serializable] public class UserUpGradeResult
    {
        public int curLevel;
        public int curExperience;
        public List<ShelvesItem> curShelves;
    }
    //升级消耗货币类
    [Serializable] public class CurrencyTypeAndCount
    {
        public ConsumptionType type;
        public int nCount;
        public string silverCount;
    }
}
