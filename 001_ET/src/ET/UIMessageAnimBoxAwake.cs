/*
 * Sets the component's transform from its parent UI before calling its Awake, which needs that
 * transform to find child nodes.
 */
using UnityEngine;

namespace ET
{
    [ObjectSystem]
    public class UIMessageAnimBoxAwake : AwakeSystem<UIMessageAnimBoxComponent>
    {
        public override void Awake(UIMessageAnimBoxComponent self)
        {
            self.transform = self.GetParent<UI>().GameObject.transform;
            self.Awake();
        }
    }
}
