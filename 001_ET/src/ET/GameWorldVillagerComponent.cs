/*
 * Builds a villager or NPC on a Player. Awake attaches the animation, data and movement
 * components, makes the role fully opaque, and wires its child button to interrupt an idle
 * villager. Two awake systems accept BaseNPC or BaseVillager data. Both set the transform before
 * the generic Awake, which reads it.
 */
using UnityEngine;
using UnityEngine.UI;
namespace ET
{
    /// <summary>
    /// 村民的组件
    /// </summary>
    public class GameWorldVillagerComponent : Entity
    {
        //变换组件
        public Transform transform;
        //动画管理组件
        public GameWorldRoleAnimComponent animComponent;
        //数据组件
        public GameWorldVillagerDateComponent dateComponent;
        //Logic组件
        public GameWorldVillagerMoveLogicComponent moveComponent;
        public Button selfBtn;
        public void Awake<T>(T data)
        {
            Player thisPlayer = GetParent<Player>();
            // The three sibling components are added to the parent Player, not to this component,
            // each with false as the extra argument. The data component is passed the awake data
            // of type T.
            animComponent = thisPlayer.AddComponent<GameWorldRoleAnimComponent>(false);
            dateComponent = thisPlayer.AddComponent<GameWorldVillagerDateComponent,T>(data, false);
            moveComponent = thisPlayer.AddComponent<GameWorldVillagerMoveLogicComponent>(false);
            // A CanvasGroup is added only if the object has none, and alpha is set to 1 either
            // way.
            CanvasGroup canvasGroup = transform.GetComponent<CanvasGroup>();
            if (canvasGroup == null)
            {
                canvasGroup = transform.gameObject.AddComponent<CanvasGroup>();
            }
            canvasGroup.alpha = 1;
            // Expects a child named Btn that carries a Button component.
            selfBtn = transform.Find("Btn").GetComponent<Button>();
            // A click moves a villager in 打瞌睡 or 摸鱼 into 等待中; any other working state is left
            // unchanged.
            selfBtn.onClick.AddListener(() => {
                if (moveComponent.workingState == GameWorldVillagerMoveLogicComponent.WorkingState.打瞌睡)
                {
                    moveComponent.workingState = GameWorldVillagerMoveLogicComponent.WorkingState.等待中;
                    return;
                }
                if (moveComponent.workingState == GameWorldVillagerMoveLogicComponent.WorkingState.摸鱼)
                {
                    moveComponent.workingState = GameWorldVillagerMoveLogicComponent.WorkingState.等待中;
                }
            });
        }
    }


    [ObjectSystem]
    public class GameWorldNPCComponentAwack : AwakeSystem<GameWorldVillagerComponent, ClientProtocol.BaseNPC>
    {
        /// <summary>
        /// Same setup as the BaseVillager system below, but for NPC data.
        /// </summary>
        public override void Awake(GameWorldVillagerComponent self, ClientProtocol.BaseNPC data)
        {
            Player curCharacter = self.GetParent<Player>();
            self.transform = curCharacter.GameObject.transform;
            self.Awake(data);
        }
    }

    [ObjectSystem]
    public class GameWorldVillagerComponentAwack : AwakeSystem<GameWorldVillagerComponent, ClientProtocol.BaseVillager>
    {
        public override void Awake(GameWorldVillagerComponent self, ClientProtocol.BaseVillager data)
        {
            Player curCharacter = self.GetParent<Player>();
            self.transform = curCharacter.GameObject.transform;
            self.Awake(data);
        }
    }

}
