/*
 * Hooks both movers into the ET entity lifecycle. The awake systems point each component's
 * transform at the parent Player's GameObject before calling its Awake. The update systems forward
 * every frame to the component's Update.
 */
using UnityEngine;
namespace ET
{
    #region Thief
    [ObjectSystem]
    public class GameWorldThiefMoveLogicComponentAwake : AwakeSystem<GameWorldThiefMoveLogicComponent>
    {
        public override void Awake(GameWorldThiefMoveLogicComponent self)
        {
            // Assigned before Awake because Update's viewport check and the DOTween moves both
            // read transform.
            self.transform = self.GetParent<Player>().GameObject.transform;
            self.Awake();
        }
    }
    [ObjectSystem]
    public class GameWorldThiefMoveLogicComponentUpdate : UpdateSystem<GameWorldThiefMoveLogicComponent>
    {
        public override void Update(GameWorldThiefMoveLogicComponent self)
        {
            // The component itself checks viewport visibility, lifetime and idle time.
            self.Update();
        }
    }
    #endregion
    #region Mammon
    [ObjectSystem]
    public class GameWorldMammonMoveLogicComponentAwake : AwakeSystem<GameWorldMammonMoveLogicComponent>
    {
        public override void Awake(GameWorldMammonMoveLogicComponent self)
        {
            // Same order as the thief: the transform is set first, then Awake runs.
            self.transform = self.GetParent<Player>().GameObject.transform;
            self.Awake();
        }
    }
    [ObjectSystem]
    public class GameWorldMammonMoveLogicComponentUpdate : UpdateSystem<GameWorldMammonMoveLogicComponent>
    {
        public override void Update(GameWorldMammonMoveLogicComponent self)
        {
            self.Update();
        }
    }
    #endregion
}
