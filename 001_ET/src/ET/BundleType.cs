/*
 * Collects string keys for resources as compile-time constants, each equal to its own identifier,
 * and mirrors them in a static list for code that needs to enumerate them. The constants fall into
 * three commented groups: interface entries, world prefabs and effects. The static constructor
 * builds the list once, in a fixed order that differs slightly from declaration order. The result
 * is a shared, writable List that any caller can change.
 */
using System.Collections.Generic;

namespace ET
{
    /// <summary>
    /// 资源类型
    /// </summary>
    public static class BundleType
    {
        //UI
        public const string MessageBox = "MessageBox";//确认弹出框
        /// <summary>
        /// Values are plain strings compared by exact text, so the value, not the constant name, is
        /// what a lookup sees; changing a value while keeping its name changes the key every caller
        /// sends.
        /// </summary>
        public const string UIGuide = "UIGuide";
        public const string UILogin = "UILogin";//登录界面
        public const string UIAddCurrency = "UIAddCurrency";//新增货币
        public const string UIOfflineEarnings = "UIOfflineEarnings";//离线收益
        public const string UIPromotBox = "UIPromotBox";
        public const string UIResLoding = "UIResLoding";//资源加载
        public const string UISystemMessage = "UISystemMessage";//系统通知
        public const string UIWait = "UIWait";
        public const string UIActiveTask = "UIActiveTask";
        public const string UIActiveTaskItem = "UIActiveTaskItem";
        public const string UIAdVideoTimesItem = "UIAdVideoTimesItem";
        public const string MessageAnimBox = "MessageAnimBox";//通知界面
        public const string UIBulletinBoard = "UIBulletinBoard";//公告板
        public const string UIBulletinBoardItem = "UIBulletinBoardItem";
        public const string UIOperationBuilding= "UIOperationBuilding";
        public const string UIOperationBuildingManage= "UIOperationBuildingManage";
        public const string UIShootingRange= "UIShootingRange";
        public const string UIOperationManageItem= "UIOperationManageItem";
        public const string UIOperationSellItem= "UIOperationSellItem";
        public const string UIStatueWishTaskItem= "UIStatueWishTaskItem";
        public const string UIBuilderUnlock = "UIBuilderUnlock";// 建筑解锁
        public const string UIBuildingUnlcokRewardItem = "UIBuildingUnlcokRewardItem";
        public const string UIEmaiItem = "UIEmaiItem";
        public const string UIEmail = "UIEmail";//邮箱
        public const string UIEmailGoods = "UIEmailGoods";//部分领取
        public const string UITakeEmail = "UITakeEmail";//一键领取
        public const string UIShieldInput = "UIShieldInput";
        public const string UIWorld = "UIWorld";//游戏场景
        /// <summary>
        /// MusicManager passes this key to EX.CreatePrefab for every music and sound-effect object
        /// it spawns, so each clip played gets its own instance of this resource.
        /// </summary>
        public const string MusicPrefab = "MusicPrefab";//音频预设体
        public const string UILeaderboard= "UILeaderboard";//排行榜界面
        public const string UILeaderboardItem= "UILeaderboardItem";//排行榜界面Item
        public const string UIMainTask = "UIMainTask";//主线任务
        public const string UIMainTaskItem = "UIMainTaskItem";
        public const string UISignIn = "UISignIn";//签到
        public const string UISynthesis = "UISynthesis";//合成玩法
        public const string UICollection = "UICollection";
        public const string UICollectionPart = "UICollectionPart";
        public const string UICollectionDistrictItem = "UICollectionDistrictItem";
        public const string UICollectionPartItem = "UICollectionPartItem";
        public const string UICollectionPartName = "UICollectionPartName";
        public const string UISynthesisDetailPlane = "UISynthesisDetailPlane";
        public const string UISynthesisDetailPlaneItem = "UISynthesisDetailPlaneItem";
        public const string UISynthesisBackpackItem = "UISynthesisBackpackItem";
        public const string UISynthesisBubblesItem = "UISynthesisBubblesItem";
        public const string UISynthesisItem = "UISynthesisItem";
        public const string UISynthesisShelvesItem = "UISynthesisShelvesItem";
        public const string UISynthesisTaskItem = "UISynthesisTaskItem";
        public const string UISynthesisStore = "UISynthesisStore";
        public const string UISynthesisCommodity = "UISynthesisCommodity";
        public const string UISynthesisStoreItem = "UISynthesisStoreItem";
        public const string UIBuildingStats = "UIBuildingStats";//数据统计
        public const string UIBuildingStatsItem = "UIBuildingStatsItem";//数据统计项
        public const string UIHandoff = "UIHandoff";//交接班
        public const string UIMain = "UIMain";
        public const string UIRating = "UIRating";//评分
        public const string UIRatingItem = "UIRatingItem";
        public const string UIStatusBar = "UIStatusBar";//自定义状态栏
        public const string ReceiveExperience = "ReceiveExperience";
        public const string ReceiveGolden = "ReceiveGolden";
        public const string ReceiveSeashell = "ReceiveSeashell";
        public const string ReceiveSilver = "ReceiveSilver";
        public const string ReceiveStamina = "ReceiveStamina";
        public const string ReceiveStar = "ReceiveStar";
        public const string ReceiveSynthesis = "ReceiveSynthesis";
        public const string UIUserLevelInfo = "UIUserLevelInfo";//玩家等级信息
        /// <summary>
        /// Last key of the interface group; in listType it follows UIUserLevelInfo and comes just
        /// before the world prefab keys.
        /// </summary>
        public const string Unit = "Unit";//预设体单位
        //预设体
        public const string gameWorldGolden = "gameWorldGolden";//摇钱树对应货币
        public const string gameWorldRole_Mammon = "gameWorldRole_Mammon";//财神爷
        public const string gameWorldRole_Thief = "gameWorldRole_Thief";//盗贼
        public const string gameWorldRole_Visitor = "gameWorldRole_Visitor";//访客

        //特效
        public const string builderUpGrade_effect = "builderUpGrade_effect";//建造物升级特效
        public const string cleaningLitter_effect = "cleaningLitter_effect";//清除垃圾对应货币获取特效
        public const string specialRoleClick_effect = "specialRoleClick_effect";//特殊角色点击特效
        /// <summary>
        /// The static constructor fills this with every constant declared above, one entry each, 74
        /// in total. It is public and mutable, so an Add or Remove made anywhere is seen by all
        /// later readers, and nothing stops duplicate entries.
        /// </summary>
        public static List<string> listType = new List<string>();
        /// <summary>
        /// A static constructor runs once, before the first access to listType; reading a const
        /// such as BundleType.UIMain does not trigger it, because const values are inlined where
        /// they are used.
        /// </summary>
        static BundleType()
        {
            // Order starts MessageBox, UIAddCurrency, UIGuide, UILogin, then mostly follows
            // declaration order; code that reads listType by position depends on this exact
            // sequence, so new keys are best added at the end.
            listType.Add(MessageBox);
            listType.Add(UIAddCurrency);
            listType.Add(UIGuide);
            listType.Add(UILogin);
            listType.Add(UIOfflineEarnings);
            listType.Add(UIPromotBox);
            listType.Add(UIResLoding);
            listType.Add(UISystemMessage);
            listType.Add(UIWait);
            listType.Add(UIActiveTask);
            listType.Add(UIActiveTaskItem);
            listType.Add(UIAdVideoTimesItem);
            listType.Add(MessageAnimBox);
            listType.Add(UIBulletinBoard);
            listType.Add(UIBulletinBoardItem);
            listType.Add(UIOperationBuilding);
            listType.Add(UIOperationBuildingManage);
            listType.Add(UIShootingRange);
            listType.Add(UIOperationManageItem);
            listType.Add(UIOperationSellItem);
            listType.Add(UIStatueWishTaskItem);
            listType.Add(UIBuilderUnlock);
            listType.Add(UIBuildingUnlcokRewardItem);
            listType.Add(UIEmaiItem);
            listType.Add(UIEmail);
            listType.Add(UIEmailGoods);
            listType.Add(UITakeEmail);
            listType.Add(UIShieldInput);
            listType.Add(UIWorld);
            listType.Add(MusicPrefab);
            listType.Add(UILeaderboard);
            listType.Add(UILeaderboardItem);
            listType.Add(UIMainTask);
            listType.Add(UIMainTaskItem);
            listType.Add(UISignIn);
            listType.Add(UISynthesis);
            listType.Add(UICollection);
            listType.Add(UICollectionPart);
            listType.Add(UICollectionDistrictItem);
            listType.Add(UICollectionPartItem);
            listType.Add(UICollectionPartName);
            listType.Add(UISynthesisDetailPlane);
            listType.Add(UISynthesisDetailPlaneItem);
            listType.Add(UISynthesisBackpackItem);
            listType.Add(UISynthesisBubblesItem);
            listType.Add(UISynthesisItem);
            listType.Add(UISynthesisShelvesItem);
            listType.Add(UISynthesisTaskItem);
            listType.Add(UISynthesisStore);
            listType.Add(UISynthesisCommodity);
            listType.Add(UISynthesisStoreItem);
            listType.Add(UIBuildingStats);
            listType.Add(UIBuildingStatsItem);
            listType.Add(UIHandoff);
            listType.Add(UIMain);
            listType.Add(UIRating);
            listType.Add(UIRatingItem);
            listType.Add(UIStatusBar);
            listType.Add(ReceiveExperience);
            listType.Add(ReceiveGolden);
            listType.Add(ReceiveSeashell);
            listType.Add(ReceiveSilver);
            listType.Add(ReceiveStamina);
            listType.Add(ReceiveStar);
            listType.Add(ReceiveSynthesis);
            listType.Add(UIUserLevelInfo);
            listType.Add(Unit);
            // World prefab keys follow the interface keys, and the three effect keys close the
            // list, so listType[0] is MessageBox and listType[73] is specialRoleClick_effect.
            listType.Add(gameWorldGolden);
            listType.Add(gameWorldRole_Mammon);
            listType.Add(gameWorldRole_Thief);
            listType.Add(gameWorldRole_Visitor);
            listType.Add(builderUpGrade_effect);
            listType.Add(cleaningLitter_effect);
            listType.Add(specialRoleClick_effect);
        }
    }
}
