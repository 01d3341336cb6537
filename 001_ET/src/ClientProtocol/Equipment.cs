/*
 * Equipment bonuses to hp, attack and defense, plus a quality.
 */
using System;
namespace ClientProtocol
{
    //装备
    [Serializable] public class Equipment
    {
        public int nAddHp;
        public int nAddAttack;
        public int nAddDefense;
        public int nQuality;
    }
}
