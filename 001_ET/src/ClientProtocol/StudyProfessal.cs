/*
 * Requests and results for learning or forgetting a hero's specialization. Both requests name a
 * hero and an EProfessional. Both results return the hero's full specialization list and the star
 * currency held and needed, and only the study result also carries the newly added entry.
 */
using System;
using System.Collections.Generic;

namespace ClientProtocol
{
    //专精
    [Serializable] public class StudyProfessalRequest
    {
        public long lHeroId;                //英雄Id
        public Professional.EProfessional eProfessal;//习得/遗忘专精技能
    }
    [Serializable] public class StudyProfessalResult
    {
        public long lHeroId;                //英雄Id
        //基础信息
        public List<Professional> listProfessional;     //专精技能列表

        public Professional addProfessional;//新增的专精技能
        //消耗信息
        public int nCurStarCurrency;        //当前星币数量
        public int nNeedStarCurrency;       //需要消耗星币数量
    }

    [Serializable] public class ForgetProfessalRequest
    {
        public long lHeroId;                       //英雄Id
        public Professional.EProfessional eProfessal; //习得/遗忘专精技能
    }
    [Serializable] public class ForgetProfessalResult
    {
        //基础信息
        public long lHeroId;                       //英雄Id
        public List<Professional> listProfessional; //专精技能列表
        //消耗信息
        public int nCurStarCurrency;        //当前星币数量
        public int nNeedStarCurrency;       //需要消耗星币数量
    }
}
