/*==========================================================
    Summary： 事件类型
    Time：    2021.07.12
 * ========================================================*/

namespace ET
{
    /// <summary>
    /// Holds string keys for EventCenter events. Each constant's value equals its name, so a
    /// Broadcast and its listeners must use the same constant to meet.
    /// </summary>
    public class EType
    {
        public const string UserInfoCurrency = "UserInfoCurrency";                          //更新用户货币
        public const string UpdateFightHeroAngerUI = "UpdateFightHeroAngerUI";              //更新才我方英雄怒气
        public const string UpdateFightEnemyAngerUI = "UpdateFightEnemyAngerUI";            //更新敌方怒气
        public const string UpdateFightHeroHpUI = "UpdateFightHeroHpUI";                    //更新我方英雄Hp
        public const string UpdateFightEnemyHpUI = "UpdateFightEnemyHpUI";                  //更新敌方Hp
        public const string UpdateFightAnimMultiple = "UpdateFightAnimMultiple";            //更新动画倍率
        public const string UpdateFightHeroInfo = "UpdateFightHeroInfo";                    //更新战斗英雄信息
        public const string FightHeroDeath = "FightHeroDeath";                              //战斗角色死亡
        public const string UpdateUserBackPack = "UpdateUserBackPack";                      //更新玩家背包
        /// <summary>
        /// GameHandler broadcasts this key with no arguments after it stores task records, so
        /// listeners must register through the parameterless AddListener.
        /// </summary>
        public const string UpdateStartTaskProgress = "UpdateStartTaskProgress";            //更新前期任务进度
    }
}
