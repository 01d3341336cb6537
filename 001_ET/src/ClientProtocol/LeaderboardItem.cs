using System;

namespace ClientProtocol
{
    /// <summary>
    /// One row of the Cmd_LeaderboardInfo reply (a List of these, best first) for the
    /// LeaderboardType sent.
    /// </summary>
    [Serializable] public class LeaderboardItem
    {
        public string szName;
        public string value;
    }
}
