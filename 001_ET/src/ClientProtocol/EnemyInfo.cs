/*
 * Extends AbsHeroInfo with only the enemy's current location point.
 */
using System;
namespace ClientProtocol
{
    [Serializable] public class EnemyInfo : AbsHeroInfo
    {
        public Point curLocationPoint; //敌人怪物工作的位置
    }
}
