/*
 * Results for unlocking a builder, plus a request and result for setting its icon. The icon result
 * echoes the id and icon together with the current golden and seashell totals.
 */
using System;
using System.Collections.Generic;
namespace ClientProtocol
{
    [Serializable] public class SetBuilderUnlockResult
    {
        //基础信息//
        public UserBuilderUnlock curUnlock;//基础信息
        //消耗信息//
        public int curStars;
        public int curExperience;
        public List<ShelvesItem> curShelves;
    }

    [Serializable] public class SetBuilderIconRequest
    {
        //选择头像
        public long lId;
        public string icon;
    }

    [Serializable] public class SetBuilderIconResult
    {
        //选择头像
        public long lId;
        public string icon;
        public int curGolden;
        public int curSeaShel;
    }
}
