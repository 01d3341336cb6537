/*
 * Two enums for a menu view: RatingType has explicit values 0 and 1, and ReceiveAnimType is
 * numbered 0 and 1 by position.
 */
using UnityEngine;
using UnityEngine.UI;
using ClientProtocol;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using ET.EventType;
using DG.Tweening;

namespace ET
{
    /// <summary>
    /// 评价类型
    /// </summary>
    public enum RatingType
    {
        好评 = 0,
        差评 = 1
    }

    /// <summary>
    /// 接收物品动画
    /// </summary>
    public enum ReceiveAnimType
    {
        中心散开,
        右下散开,
    }

}
