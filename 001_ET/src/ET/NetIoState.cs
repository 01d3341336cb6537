/*
 * Connection states numbered 0 to 2 in declaration order.
 */
using Protocol;
using System.Net.Sockets;
using UnityEngine;

namespace ET
{
    public enum NetIoState
    {
        linkState,
        disconnect,
        connect,
    }
}
