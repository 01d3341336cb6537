/*
 * Assigns heroes by id to a builder under one specialization.
 */
using System;
using System.Collections.Generic;
namespace ClientProtocol
{
    //工作计划类
    [Serializable] public class WorkPlan
    {
        public long lBuilderId;//计划Id
        public Professional.EProfessional eProfessional;//工作专业
        public List<long> listPlanHeroId;//计划的弟子Id
    }
}
