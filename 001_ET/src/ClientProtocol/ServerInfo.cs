/*
 * AreaInfo groups ServerInfo entries under an area id and name. Each server carries an address,
 * id, name and an open or shut state.
 */
using System;
using System.Collections.Generic;

namespace ClientProtocol
{
    [Serializable] public class AreaInfo
    {
        public int nAreaId;
        public string szAreaName;
        public List<ServerInfo> serverList;
    }

    [Serializable] public class ServerInfo
    {
        public enum State
        {
            open,
            shut,
        }
        public string szAddress;
        public int nServerId;
        public string szServerName;
        public State eState;
    }
}
