/*
 * Enumerations whose members take values from 0 upward in declaration order, since none is given
 * an explicit value. Because values follow position, inserting or reordering a member shifts every
 * later value wherever those numbers are stored, compared or sent. Several enums end in MaxCount,
 * whose value equals the number of members before it, so it can size arrays or bound loops over
 * the real members.
 */
using System;

namespace ClientProtocol
{
    public enum AddSynthesisItemType
    {
        货架,
        背包,
        泡泡,
        去蜘蛛网,
    }

    public enum BuildingEnum
    {
        营地,
        狩猎,
        伐木,
        采矿,
        篝火,
        武器坊,
        工坊,
        木棚,
        商店,
    }

    public enum ChatType
    {
        公共,
        世界,
        系统,
        私聊,
    }

    public enum ConsumptionType
    {
        金币,
        钻石,
        体力,
        繁荣度,
        银币,
        星星,
        自动攻击次数,
        /// <summary>
        /// MaxCount is 7 here, so a loop from 0 while below MaxCount visits each of the seven
        /// members above it and never MaxCount itself.
        /// </summary>
        MaxCount,
    }

    public enum EDipmacyType
    {
        冷漠,
        中立,
        友善,
        友好,
        尊敬,
    }

    public enum EIdentityType
    {
        村民,
    }

    public enum ELEMENT
    {
        金,
        水,
        木,
        火,
        土,
        无,
        /// <summary>
        /// Value 6, the count of the six members above it.
        /// </summary>
        MaxCount,
    }

    public enum ESchoolLevel
    {
        啥都不是,
        开宗立派,
        籍籍无名,
        小有名气,
        家喻户晓,
        声名远播,
        洞天福地,
        天下第一,
        /// <summary>
        /// Value 7; the seven members before it run from 0 to 6.
        /// </summary>
        MaxCount,
    }

    public enum ESchoolUpCondition
    {
        生产加工x品质以上的物品y件,
        气运值x,
        角色最高角色境界达到xy,
        与外部门派的有x门派的外交达到y,
        建筑x等级达到y级,
        生产x件产品,
        加工x件产品,
    }

    public enum Einheit
    {
        整数,
        百分比,
        /// <summary>
        /// Value 2, counting the two members before it.
        /// </summary>
        MaxCount,
    }

    public enum EmailType
    {
        物品,
        文本,
    }

    public enum HERPSPECTYPE
    {
        炼药专家,
        炼药大师,
        炼器专家,
        炼器大师,
        炼阵专家,
        炼阵大师,
        炼符专家,
        炼符大师,
        灵农专家,
        灵农大师,
        灵植专家,
        灵植大师,
        灵厨专家,
        灵厨大师,
        勘地专家,
        勘地大师,
        灵兽专家,
        灵兽大师,
        战斗专家,
        战斗大师,
        暴击专家,
        暴击大师,
        闪避专家,
        闪避大师,
        半导体,
        绝缘体,
        先手专家,
        先手大师,
        后攻专家,
        后攻大师,
        /// <summary>
        /// Value 30, counting the thirty members listed above.
        /// </summary>
        MaxCount,
    }

    public enum IMMORTALITYSTATE
    {
        练气境,
        人道筑基境,
        地道筑基境,
        天道筑基境,
        融合境,
        心动境,
        金丹境,
        灵寂境,
        元婴境,
        璇照境,
        开光境,
        /// <summary>
        /// Value 11, one past the last of the eleven members above.
        /// </summary>
        MaxCount,
    }

    public enum ITEMCONSUME
    {
        减少体力,
        加饱食度,
        加药抗性,
        减少寿命,
        增加业力,
        减金币,
        减少灵石,
        /// <summary>
        /// Value 7, the same as ITEMEFFECT.MaxCount, so the two enums have equal member counts.
        /// </summary>
        MaxCount,
    }

    public enum ITEMEFFECT
    {
        增加体力,
        减饱食度,
        减药抗性,
        增加寿命,
        减少业力,
        加金币,
        增加灵石,
        MaxCount,
    }

    public enum LeaderboardType
    {
        分钟收益,
    }

    public enum MaxBuilding
    {
        金明坊市,
        元始宫,
        玉衡宗,
        通天宫,
        九瞑门,
        史皇宫,
        贪戒门,
        燧明山庄,
        伏羲城,
        斩棘门,
        非仙门,
        止刹门,
        明阳宫,
        含玉门,
        神农谷,
        降魔塔,
    }

    /// <summary>
    /// The Serializable attribute leaves the values as they are: the members are still 0, 1 and 2
    /// by position.
    /// </summary>
    [Serializable]
    public enum OperationBuildingUpGradeKind
    {
        利润,
        生产,
        出售,
    }

    public enum RecipeType
    {
        生产,
        加工,
        /// <summary>
        /// Value 2.
        /// </summary>
        MaxCount,
    }

    public enum SelectionResultType
    {
        角色,
        物品,
    }

    public enum SynthesisTaskType
    {
        建筑,
        村民,
        许愿,
        过时的许愿,
        完成的许愿,
    }

    public enum TaskType
    {
        获取食物,
        收集木材,
        收集矿石,
        神秘洞穴,
        制作装备,
        趁手的武器,
        制作烤肉,
        提升勇士,
        扩大产力,
        升级猎场,
        突破上限,
        天道酬勤,
        持之以恒,
        建造篝火,
        建造武器坊,
        狩猎,
        加工食物,
        制造武器,
        招募村民,
        交付委托,
        建造商店,
        升级科技,
        新手指引,
    }

    public enum VisitorType
    {
        有任务,
        无任务,
        许愿,
        经营购买,
        神秘商队,
        完成桌面任务,
        完成心愿单任务,
    }
}
