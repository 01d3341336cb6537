/*
 * Caches the owning UI's root transform on the UIGuideComponent before running the component's own
 * Awake.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    [ObjectSystem]
    public class UIGuideAwake : AwakeSystem<UIGuideComponent>
    {
        public override void Awake(UIGuideComponent self)
        {
            self.transform = self.GetParent<UI>().GameObject.transform;
            self.Awake();
        }
    }
}
