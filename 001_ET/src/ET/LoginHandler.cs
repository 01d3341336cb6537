/*
 * Fills the client's shared Cache with what the login side sends back: the game server list and
 * the base data tables (materials, heroes, buildings, tasks and the like) that the rest of the
 * game reads. Handler passes every message whose type is MsgType.Login into MessageReceive, from
 * both the login and the game connection. MessageReceive picks a branch by the message's command,
 * reads the payload as that command's wrapper type and hands the wrapped data to a setter on
 * Cache.baseData. Nothing is sent back or returned, so callers see the result only through the
 * Cache singleton, and the tables may arrive in any order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ET
{
    /// <summary>
    /// 登录服返回消息处理
    /// </summary>
    public class LoginHandler : HandlerAbs
    {
        /// <summary>
        /// Takes one message that Handler has already matched on its type byte, so only the command
        /// and the payload are used here. Every branch ends in break, so at most one branch runs
        /// per message.
        /// </summary>
        public override void MessageReceive(SocketModel message)
        {
            // The enum cast does not check the number. A command with no matching case label runs
            // no branch, because the switch has no default, and the message is dropped without a
            // log line.
            Protocol.LoginCmd Cmd = (Protocol.LoginCmd)message.command;
            switch (Cmd)
            {
                // The only branch that writes a Cache field itself instead of going through
                // baseData. Handler.ResetGame reconnects to
                // listAreaInfo[0].serverList[0].szAddress, so a reconnect needs this list to have
                // arrived with at least one area that holds at least one server.
                case Protocol.LoginCmd.Cmd_GameServerListResult:            //获取服务器列表
                    Debug.Log("服务器列表");
                    // Plain assignment: a second server-list message replaces the whole list
                    // reference rather than merging into it.
                    SingleInstance<Cache>.Instance.listAreaInfo = message.Get<List<ClientProtocol.AreaInfo>>();
                    break;
                // From here to the end, every branch follows one pattern: read the payload as the
                // wrapper type named for the command, take its single data member and pass it to
                // the matching baseData setter. The Debug.Log text is only a trace label and need
                // not match the case comment.
                case Protocol.LoginCmd.Cmd_BaseMaterialResult:              //基础材料
                    Debug.Log("基础材料");
                    // For example, a message with command Cmd_BaseMaterialResult is read as
                    // ClientProtocol.ListBaseMaterial, and its listBaseMaterial member goes to
                    // SetMaterial in one call.
                    SingleInstance<Cache>.Instance.baseData.SetMaterial(message.Get<ClientProtocol.ListBaseMaterial>().listBaseMaterial);
                    var materiallist = SingleInstance<Cache>.Instance.baseData.ListBaseMaterial;
                    break;
                case Protocol.LoginCmd.Cmd_BaseDanMedicineResult:              //基础丹药
                    Debug.Log("基础丹药");
                    SingleInstance<Cache>.Instance.baseData.SetDanMedicine(message.Get<ClientProtocol.ListBaseDanMedicine>().listBaseDanMedicine);
                    break;
                case Protocol.LoginCmd.Cmd_BaseRecipeResult:              //基础配方
                    Debug.Log("基础配方");
                    SingleInstance<Cache>.Instance.baseData.SetRecipe(message.Get<ClientProtocol.ListBaseRecipe>().listBaseRecipe);
                    break;
                case Protocol.LoginCmd.Cmd_BaseBuilderResult:              //基础建筑
                    Debug.Log("基础建筑");
                    SingleInstance<Cache>.Instance.baseData.SetBuilder(message.Get<ClientProtocol.ListBaseBuilder>().listBaseBuilder);
                    break;
                // Building upgrade and worker-unlock tables come as two separate commands, and the
                // base building table above is a third. None of the three branches waits for the
                // others.
                case Protocol.LoginCmd.Cmd_BaseBuilderUpGradeResult:              //建筑升级配置
                    Debug.Log("建筑系数");
                    SingleInstance<Cache>.Instance.baseData.SetBuilderUpGrade(message.Get<ClientProtocol.ListBaseBuilderUpGrade>().listBaseBuilderUpGrade);
                    break;
                case Protocol.LoginCmd.Cmd_BaseBuilderWorkersUnLockResult:              //建筑工人解锁配置
                    Debug.Log("工位配置");
                    SingleInstance<Cache>.Instance.baseData.SetBuilderWorkersUnLock(message.Get<ClientProtocol.ListBaseBuilderWorkersUnLock>().listBaseBuilderWorkersUnLock);
                    break;
                case Protocol.LoginCmd.Cmd_BaseBreakResult:              //基础突破
                    Debug.Log("升星突破");
                    SingleInstance<Cache>.Instance.baseData.SetBreak(message.Get<ClientProtocol.ListBaseBreak>().listBaseBreak);
                    break;
                // Hero base data, hero fight attributes, break data, skills and skill effects each
                // come as a separate command. This handler stores each one as it arrives and does
                // not cross-check them.
                case Protocol.LoginCmd.Cmd_BaseHeroResult:              //基础角色
                    Debug.Log("基础角色");
                    SingleInstance<Cache>.Instance.baseData.SetHero(message.Get<ClientProtocol.ListBaseHero>().listBaseHero);
                    break;
                // This wrapper exposes its data as a member named list rather than listBase…, as
                // ListBaseGameLevels and ListBaseWorldBeast do below. The member name has to be
                // kept per type when a branch is copied.
                case Protocol.LoginCmd.Cmd_BaseHeroFightAttributeResult:              //角色战斗属性
                    Debug.Log("基础角色战斗属性");
                    SingleInstance<Cache>.Instance.baseData.SetHeroFightAttribute(message.Get<ClientProtocol.ListBaseHeroFightAttribute>().list);
                    break;
                // BaseConst hands over its gConst member, not a list. Its command, wrapper and
                // setter differ from those of Cmd_BaseConstant at the end of the switch, which
                // passes baseConstant to SetBaseConstant, so the two are stored through separate
                // setters.
                case Protocol.LoginCmd.Cmd_BaseConstResult:              //基础配置
                    Debug.Log("基础配置");
                    SingleInstance<Cache>.Instance.baseData.SetConst(message.Get<ClientProtocol.BaseConst>().gConst);
                    break;
                case Protocol.LoginCmd.Cmd_BaseSolarResult:              //节气配置
                    Debug.Log("节气配置");
                    SingleInstance<Cache>.Instance.baseData.SetSolarConfig(message.Get<ClientProtocol.ListBaseSolarConfig>().listBaseSolarConfig);
                    break;
                case Protocol.LoginCmd.Cmd_BaseSecretBookGrowthConfigResult:              //秘籍成长
                    Debug.Log("秘籍成长");
                    SingleInstance<Cache>.Instance.baseData.SetSecretBookGrowthConfig(message.Get<ClientProtocol.ListSecretBookGrowthConfig>().listSecretBookGrowthConfig);
                    break;
                case Protocol.LoginCmd.Cmd_BaseSecretBookResult:              //秘籍配置
                    Debug.Log("秘籍配置");
                    SingleInstance<Cache>.Instance.baseData.SetSecretBook(message.Get<ClientProtocol.ListBaseSecretBook>().listBaseSecretBook);
                    break;
                case Protocol.LoginCmd.Cmd_BaseSkillEffectResult:              //基础主动
                    Debug.Log("主动效果");
                    SingleInstance<Cache>.Instance.baseData.SetBaseSkillEffect(message.Get<ClientProtocol.ListBaseSkillEffect>().listBaseSkillEffect);
                    break;
                case Protocol.LoginCmd.Cmd_BaseSkillResult:              //基础技能
                    Debug.Log("基础技能");
                    SingleInstance<Cache>.Instance.baseData.SetBaseSkill(message.Get<ClientProtocol.ListBaseSkill>().listBaseSkill);
                    break;
                case Protocol.LoginCmd.Cmd_BaseProductResult:              //基础商品
                    Debug.Log("基础商品");
                    SingleInstance<Cache>.Instance.baseData.SetProduct(message.Get<ClientProtocol.ListBaseProduct>().listBaseProduct);
                    break;
                case Protocol.LoginCmd.Cmd_BaseEquipmentResult:              //基础装备
                    Debug.Log("基础装备");
                    SingleInstance<Cache>.Instance.baseData.SetEquipment(message.Get<ClientProtocol.ListBaseEquipment>().listBaseEquipment);
                    break;
                case Protocol.LoginCmd.Cmd_BaseGameLevelsResult:              //关卡配置
                    Debug.Log("关卡配置");
                    SingleInstance<Cache>.Instance.baseData.SetGameLevels(message.Get<ClientProtocol.ListBaseGameLevels>().list);
                    break;
                // From this branch on, the command names drop the Result suffix, but each branch
                // is handled the same way: the payload is stored and no reply is sent.
                case Protocol.LoginCmd.Cmd_CreateRole:          //创建角色
                    Debug.Log("创建角色");
                    SingleInstance<Cache>.Instance.baseData.SetCreateRole(message.Get<ClientProtocol.ListCreateRole>().listCreateRole);
                    break;
                case Protocol.LoginCmd.Cmd_ExploreTask:         //探索任务
                    Debug.Log("探索任务");
                    SingleInstance<Cache>.Instance.baseData.SetBaseExplore(message.Get<ClientProtocol.ListBaseExploreTask>().listBaseExploreTask);
                    break;
                case Protocol.LoginCmd.Cmd_BaseSelection:       //基础甄选
                    Debug.Log("基础甄选");
                    SingleInstance<Cache>.Instance.baseData.SetBaseSelection(message.Get<ClientProtocol.ListBaseSelection>().listBaseSelection);
                    break;
                case Protocol.LoginCmd.Cmd_BaseSchool:          //基础宗门
                    Debug.Log("基础宗门");
                    SingleInstance<Cache>.Instance.baseData.SetBaseSchool(message.Get<ClientProtocol.ListBaseSchool>().listBaseSchool);
                    break;
                // Identifiers here must be written exactly as declared. For example, the wrapper
                // ListBaseSchoolUpConditon carries the member listBaseSchoolUpCondition, and an
                // identifier spelled any other way will not compile.
                case Protocol.LoginCmd.Cmd_BaseSchoolUpConditon:          //基础宗门升级条件
                    Debug.Log("基础宗门升级条件");
                    SingleInstance<Cache>.Instance.baseData.SetBaseSchoolUpConditon(message.Get<ClientProtocol.ListBaseSchoolUpConditon>().listBaseSchoolUpCondition);
                    break;
                case Protocol.LoginCmd.Cmd_BaseFavEvent:          //基础好感度事件
                    Debug.Log("基础好感度事件");
                    SingleInstance<Cache>.Instance.baseData.SetBaseFav(message.Get<ClientProtocol.ListBaseFavorabilityEvent>().listFavEvent);
                    break;
                case Protocol.LoginCmd.Cmd_BaseNPC:          //基础NPC
                    Debug.Log("基础NPC");
                    SingleInstance<Cache>.Instance.baseData.SetBaseNPC(message.Get<ClientProtocol.ListBaseNPC>().listBaseNPC);
                    break;
                case Protocol.LoginCmd.Cmd_BaseSignIn:          //签到  
                    Debug.Log("签到");
                    SingleInstance<Cache>.Instance.baseData.SetSignIn(message.Get<ClientProtocol.ListBaseSignIn>().listBaseSignIn);
                    break;
                case Protocol.LoginCmd.Cmd_BaseTaskRewardConfig:          //任务奖励配置
                    Debug.Log("任务奖励配置");
                    SingleInstance<Cache>.Instance.baseData.SetTaskrewardConfig(message.Get<ClientProtocol.ListBaseTaskRewardConfig>().listBaseTaskRewardConfig);
                    break;
                case Protocol.LoginCmd.Cmd_BaseEntrustedTaskEvent:          //委托任务配置
                    Debug.Log("委托任务配置");
                    SingleInstance<Cache>.Instance.baseData.SetBaseEntrusted(message.Get<ClientProtocol.ListBaseEntrustedTaskEvent>().listEntrustedTaskEvent);
                    break;
                case Protocol.LoginCmd.Cmd_BaseWorldBeast:          //世界野怪配置
                    Debug.Log("世界野怪配置");
                    SingleInstance<Cache>.Instance.baseData.SetBaseWorldBeast(message.Get<ClientProtocol.ListBaseWorldBeast>().list);
                    break;
                case Protocol.LoginCmd.Cmd_BaseScience:          //基础科技
                    Debug.Log("基础科技");
                    SingleInstance<Cache>.Instance.baseData.SetScience(message.Get<ClientProtocol.ListBaseScience>().listBaseScience);
                    break;
                case Protocol.LoginCmd.Cmd_BaseScienceUpGrade:          //科技升级
                    Debug.Log("科技升级");
                    SingleInstance<Cache>.Instance.baseData.SetScienceUpGrade(message.Get<ClientProtocol.ListBaseScienceUpGrade>().listBaseScienceUpGrade);
                    break;
                // The synthesis table, the synthesis task branches that follow (building,
                // villager, wish, bulletin board) and the synthesis commodity and initial board
                // branches each fill their own baseData setter. Nothing in this handler links
                // them.
                case Protocol.LoginCmd.Cmd_BaseSynthesis:          //物品合成
                    Debug.Log("物品合成");
                    SingleInstance<Cache>.Instance.baseData.SetSynthesis(message.Get<ClientProtocol.ListBaseSynthesis>().listBaseSynthesis);
                    break;
                case Protocol.LoginCmd.Cmd_BaseBuilderUnlock:          //建筑解锁配置
                    Debug.Log("建筑解锁配置");
                    SingleInstance<Cache>.Instance.baseData.SetBaseBuilderUnlock(message.Get<ClientProtocol.ListBaseBuilderUnlock>().listBaseBuilderUnlock);
                    break;
                case Protocol.LoginCmd.Cmd_BaseBuildingSynthesisTask:          //建筑合成任务配置
                    Debug.Log("基础建筑合成任务配置");
                    SingleInstance<Cache>.Instance.baseData.SetBaseBuildingSynthesisTaske(message.Get<ClientProtocol.ListBaseBuildingSynthesisTask>().listBaseBuildingSynthesisTask);
                    break;

                case Protocol.LoginCmd.Cmd_BaseVillagerSynthesisTask:          //村民合成任务配置
                    Debug.Log("基础村民合成任务配置");
                    SingleInstance<Cache>.Instance.baseData.SetBaseVillagerSynthesisTaske(message.Get<ClientProtocol.ListBaseVillagerSynthesisTask>().listBaseVillagerSynthesisTask);
                    break;
                case Protocol.LoginCmd.Cmd_BaseWishSynthesisTask:          //许愿任务配置
                    Debug.Log("许愿任务配置");
                    SingleInstance<Cache>.Instance.baseData.SetBaseWishSynthesisTask(message.Get<ClientProtocol.ListBaseWishSynthesisTask>().listBaseWishSynthesisTask);
                    break;
                case Protocol.LoginCmd.Cmd_BaseBulletinBoardTask:          //公告栏任务配置
                    Debug.Log("公告栏任务配置");
                    SingleInstance<Cache>.Instance.baseData.SetBaseBulletinBoardTask(message.Get<ClientProtocol.ListBaseBulletinBoardTask>().listBaseBulletinBoardTask);
                    break;
                case Protocol.LoginCmd.Cmd_BaseSynthesisCommdity:          //基础合成商品配置
                    Debug.Log("基础合成商品配置");
                    SingleInstance<Cache>.Instance.baseData.SetBaseSythesisCommodity(message.Get<ClientProtocol.ListBaseSynthesisCommodity>().listBaseSynthesisCommodity);
                    break;
                case Protocol.LoginCmd.Cmd_BaseSynthesisInitial:          //初始棋盘配置
                    Debug.Log("初始棋盘配置");
                    SingleInstance<Cache>.Instance.baseData.SetBaseSynthesisInitial(message.Get<ClientProtocol.ListBaseSynthesisInitial>().listBaseSynthesisInitial);
                    break;
                case Protocol.LoginCmd.Cmd_BaseUserUpGrade:          //村庄升级配置
                    Debug.Log("村庄升级配置");
                    SingleInstance<Cache>.Instance.baseData.SetBaseUserUpGrade(message.Get<ClientProtocol.ListBaseUserUpGrade>().listBaseUserUpGrade);
                    break;
                // Villager production config and the products villagers make are two commands.
                // SetBaseVillager and SetBaseVillagerProducts are called independently, in
                // whatever order the messages arrive.
                case Protocol.LoginCmd.Cmd_BaseVillager:          //村民生产配置
                    Debug.Log("生产村民配置");
                    SingleInstance<Cache>.Instance.baseData.SetBaseVillager(message.Get<ClientProtocol.ListBaseVillager>().listBaseVillager);
                    break;
                case Protocol.LoginCmd.Cmd_BaseVillagerProducts:          //村民生产物品配置
                    Debug.Log("村民生产物品配置");
                    SingleInstance<Cache>.Instance.baseData.SetBaseVillagerProducts(message.Get<ClientProtocol.ListBaseVillagerProducts>().listBaseVillagerProducts);
                    break;
                // The three operation branches (goods for sale, sell prices, upgrade costs) each
                // arrive alone. If one never arrives, this handler leaves its setter uncalled, and
                // nothing here checks that the set is complete.
                case Protocol.LoginCmd.Cmd_BaseOperationSellGoods:          //模拟经营售卖商品配置
                    Debug.Log("模拟经营售卖商品");
                    SingleInstance<Cache>.Instance.baseData.SetBaseOperationSellGoods(message.Get<ClientProtocol.ListBaseOperationSellGoods>().listBaseOperationSellGoods);
                    break;
                case Protocol.LoginCmd.Cmd_BaseOperationSellDate:          //模拟经营商品售价配置
                    Debug.Log("模拟经营商品售价");
                    SingleInstance<Cache>.Instance.baseData.SetBaseOperationSellDate(message.Get<ClientProtocol.ListBaseOperationSellDate>().listBaseOperationSellDate);
                    break;
                case Protocol.LoginCmd.Cmd_BaseOperationUpgradeDate:          //模拟经营升级消耗配置
                    Debug.Log("模拟经营升级消耗");
                    SingleInstance<Cache>.Instance.baseData.SetBaseOperationUpgradeDate(message.Get<ClientProtocol.ListBaseOperationUpgradeDate>().listBaseOperationUpgradeDate);
                    break;
                case Protocol.LoginCmd.Cmd_BaseActiveTasks:          //活动任务配置
                    Debug.Log("活动任务");
                    SingleInstance<Cache>.Instance.baseData.SetBaseActiveTasks(message.Get<ClientProtocol.ListBaseActiveTasks>().listBaseActiveTasks);
                    break;
                // The setter name is singular while the wrapper member is listBaseMainTasks; the
                // whole list is still passed in one call.
                case Protocol.LoginCmd.Cmd_BaseMainTasks:          //主线任务配置
                    Debug.Log("主线任务");
                    SingleInstance<Cache>.Instance.baseData.SetBaseMainTask(message.Get<ClientProtocol.ListBaseMainTasks>().listBaseMainTasks);
                    break;
                // Last branch. Supporting a new table takes a LoginCmd value, a wrapper type with
                // a data member, a baseData setter and a new case here. Without the case, the
                // message still reaches this method and is ignored.
                case Protocol.LoginCmd.Cmd_BaseConstant:          //常量配置
                    Debug.Log("基础常量数据");
                    SingleInstance<Cache>.Instance.baseData.SetBaseConstant(message.Get<ClientProtocol.ListBaseConstant>().baseConstant);
                    break;
            }
        }
    }
}
