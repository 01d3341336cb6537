/*
 * Each visitor lists its needed products as id and count pairs, plus target building ids.
 * VisitorUpdateResult returns a visitor list, and CaravanseraiResult pairs a
 * MysteriousCaravanserai with its own visitors.
 */
using System;
using System.Collections.Generic;
namespace ClientProtocol
{
    [Serializable]
    public class UserVisitor
    {
        public long lId;
        public VisitorType visitorType;
        public string visitorName;
        public List<VisitorNeed> needProducts;
        public List<long> targetBuilding;
    }
    [Serializable]
    public class VisitorNeed
    {
        public long lId;
        public int count;
    }

    [Serializable]
    public class VisitorUpdateResult
    {
        public List<UserVisitor> userVisitors;
    }

    [Serializable]
    public class CaravanseraiResult
    {
        public MysteriousCaravanserai userCaravanserai;
        public List<UserVisitor> userCaravanseraiVisitors;
    }
}
