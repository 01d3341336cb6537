/*
 * Receives store-server messages routed by Handler but takes no action on them.
 */
using UnityEngine;

namespace ET 
{
    /// <summary>
    /// 商店处理类
    /// </summary>
    public class StoreHandler : HandlerAbs
    {
        public override void MessageReceive(SocketModel message)
        {

        }
    }
}
