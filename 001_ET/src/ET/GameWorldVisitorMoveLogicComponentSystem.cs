/*
 * Wires GameWorldVisitorMoveLogicComponent into the entity lifecycle, passing per-frame updates
 * straight to it.
 */
using DG.Tweening;
using UnityEngine;

namespace ET
{
    [ObjectSystem]
    public class GameWorldVisitorMoveLogicComponentAwake : AwakeSystem<GameWorldVisitorMoveLogicComponent>
    {
        public override void Awake(GameWorldVisitorMoveLogicComponent self)
        {
            // The parent Player's transform is cached before Awake runs, so the component's own
            // Awake can already use it.
            self.transform = self.GetParent<Player>().GameObject.transform;
            self.Awake();
        }
    }
    [ObjectSystem]
    public class GameWorldVisitorMoveLogicComponentUpdate : UpdateSystem<GameWorldVisitorMoveLogicComponent>
    {
        public override void Update(GameWorldVisitorMoveLogicComponent self)
        {
            self.Update();
        }
    }
}
