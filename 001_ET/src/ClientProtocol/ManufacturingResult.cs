using System;
namespace ClientProtocol
{
    //响应
    [Serializable] public class ManufacturingResult
    {
        public long lBuilderId; // 建筑id
        //生产ID 当前的时间戳
        public long lManufacturingId;
        /// <summary>
        /// 当前的建筑的工作场景位置
        /// </summary>
        public int nIndex;
        //英雄生产弟子ID
        public long lHeroId;
        /// <summary>
        /// 个性文字
        /// </summary>
        public string szValue;
        /// <summary>
        /// 生产开始的时间戳 服务器时间
        /// </summary>
        public long createTime;
        /// <summary>
        /// 生产完成时间戳 服务器时间
        /// </summary>
        public long endTime;
    }
}
