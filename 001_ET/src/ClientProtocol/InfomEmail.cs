using System;
using System.Collections.Generic;
namespace ClientProtocol
{
    [Serializable] public class Email
    {
        //消息接收者
        public long lTargetUserId;
        //消息类型
        public EmailType eType;
        //消息值
        public string szValue;
        //邮件物品
        public List<EmailGoods> listGoods;
    }

    [Serializable] public class EmailPush
    {
        /// <summary>
        /// Id used by DelEmail and TakeEmailGoodsRequest.
        /// </summary>
        public long lId;
        //消息类型
        public EmailType eType;
        //消息来源
        public Role cSource;
        //时间戳
        public long lTime;
        //到期删除的时间戳
        public long lExpirationTime;
        //是否已看
        public bool isLook;
        //是否已取附件
        public bool isTake;
        //消息值
        public string szValue;
        //邮件物品
        public List<EmailGoods> listGoods;
    };

    /// <summary>
    /// Same fields as Goods plus a source role.
    /// </summary>
    [Serializable] public class EmailGoods
    {
        //物品Id
        public long itemId;
        //物品类型
        public BackPack.ItemType eType;
        //物品数量
        public int nCount;
        //物品品质
        public int nQuality;
        //物体来源
        public Role cSource;
    };

    [Serializable] public class DelEmail
    {
        /// <summary>
        /// Several mails can be deleted at once.
        /// </summary>
        public List<long> listEmailId;
    };

    [Serializable] public class TakeEmailGoodsRequest
    {
        /// <summary>
        /// Attachments of several mails can be taken at once.
        /// </summary>
        public List<long> listEmailId;
    };

    [Serializable] public class TakeEmailGoodsResult
    {
        //获得的背包物品
        public List<BackPack> listAddItem;
        //当前背包物品信息
        public List<BackPack> listCurItem;
        /// <summary>
        /// 获得星币金额
        /// </summary>
        public int nAddStarCurrency;
        //获得贝壳金额
        public int nAddSeashellCurrency;
        /// <summary>
        /// 获得食物
        /// </summary>
        public int nAddFood;
        /// <summary>
        /// 获得木头
        /// </summary>
        public int nAddWood;
        /// <summary>
        /// 获得石头
        /// </summary>
        public int nAddStone;

        /// <summary>
        /// 当前星币金额
        /// </summary>
        public int nCurStarCurrency;
        //当前贝壳金额
        public int nCurSeashellCurrency;
        /// <summary>
        /// 当前食物
        /// </summary>
        public int nCurFood;
        /// <summary>
        /// 当前木头
        /// </summary>
        public int nCurWood;
        /// <summary>
        /// 当前石头
        /// </summary>
        public int nCurStone;
    }
}
