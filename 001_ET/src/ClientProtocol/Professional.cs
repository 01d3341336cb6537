/*
 * Defines a hero specialization (EProfessional plus a level), six float attributes and the state
 * of a secret in use. Only the constructors do anything: SixDimension is built from six values or
 * left at zeros, and UseSecret starts at proficiency 0 and skill level 1.
 */
using System;
namespace ClientProtocol
{
    //专精
    [Serializable] public class Professional
    {
        public enum EProfessional
        {
            金石,
            庖厨,
            田猎,
            伐樵,
            铸器,

            /// <summary>
            /// MaxCount equals 5, one past 铸器, so it matches the number of real specializations.
            /// </summary>
            MaxCount,
        }
        public Professional.EProfessional eProfessional;
        public int nLevel;
    }
    //六维属性
    [Serializable] public class SixDimension
    {
        public float fUnderstanding;
        public float fCharm;
        public float fChance;
        public float fSpiritRoot;
        public float fBone;
        public float fSpirit;

        /// <summary>
        /// Arguments map by position in field order (understanding, charm, chance, spirit root,
        /// bone, spirit), so swapping two arguments silently swaps those stats.
        /// </summary>
        public SixDimension(float fUnderstanding, float fCharm, float fChance, float fSpiritRoot, float fBone, float fSpirit)
        {
            this.fUnderstanding = fUnderstanding;
            this.fCharm = fCharm;
            this.fChance = fChance;
            this.fSpiritRoot = fSpiritRoot;
            this.fBone = fBone;
            this.fSpirit = fSpirit;
        }

        public SixDimension()
        {
            fUnderstanding = 0;
            fCharm = 0;
            fChance = 0;
            fSpiritRoot = 0;
            fBone = 0;
            fSpirit = 0;
        }
    }
    //使用秘籍
    [Serializable] public class UseSecret
    {
        public long lBaseId;
        public float fProficiency;
        public int nCurrentSkillLevel;

        public UseSecret()
        {
            fProficiency = 0;
            // Skill level starts at 1, not 0, so a newly created secret already counts as level
            // one.
            nCurrentSkillLevel = 1;
        }
    }
}
