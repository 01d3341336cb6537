/*
 * Calls each wish-task row's Update on every frame tick, which drives its countdown.
 */
using UnityEngine.UI;
using UnityEngine;

namespace ET
{
    public class UIStatuWishTaskItemComponentUpdateSystem: UpdateSystem<UIStatueWishTaskItemComponent>
    {
        public override void Update(UIStatueWishTaskItemComponent self)
        {
            self.Update();
        }
    }
}
