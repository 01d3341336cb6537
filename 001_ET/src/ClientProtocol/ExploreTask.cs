/*
 * Records for map exploration. ExploreTask stores one expedition with its heroes and creation
 * timestamp, and ListExploreTask wraps a list of them. The request and response pairs send heroes
 * out and collect the results, matched only by lExploreId. TakeExploreTaskRespone returns the
 * award as one BackPack together with food, stone, star values and the hero list.
 */
using System;
using System.Collections.Generic;
namespace ClientProtocol
{
    //地图探索更多地方
    [Serializable] public class ExploreTask
    {
        public long lExploreId;
        public long lBaseExploreId;
        public long lCreateTimeStamp;
        public List<long> listHeroId;
    }
    //地图数据
    [Serializable] public class ListExploreTask
    {
        public List<ExploreTask> listExploreTask;
    }

    //发送探险队
    [Serializable] public class GetExploreTaskRequest
    {
        public long lExploreId;
        public List<long> listHeroId;
    }
    [Serializable] public class GetExploreTaskRespone
    {
        public long lExploreId;
    }

    //领取探险队收获
    [Serializable] public class TakeExploreTaskRequest
    {
        public long lExploreId;
    }
    [Serializable] public class TakeExploreTaskRespone
    {
        public long lExploreId;
        public BackPack awardBack;
        public int curFood;
        public int curStone;
        public int CurStar;
        //英雄信息
        public List<HeroInfo> listHero;
    }
}
