/*
 * Links HerbalGardenItem to the entity lifecycle. Awake caches the parent UI GameObject's
 * transform before the item's own Awake searches it, and Update is passed through each frame.
 */
using System;
using UnityEngine;

namespace ET
{
    public class HerbalGardenItemAwake : AwakeSystem<HerbalGardenItem, int, Action<int>>
    {
        public override void Awake(HerbalGardenItem self, int index, Action<int> action)
        {
            self.transform = self.GetParent<UI>().GameObject.transform;
            self.Awake(index, action);
        }
    }

    public class HerbalGardenItemUpdate : UpdateSystem<HerbalGardenItem>
    {
        public override void Update(HerbalGardenItem self)
        {
            self.Update();
        }
    }
}
