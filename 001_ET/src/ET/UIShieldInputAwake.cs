using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
namespace ET
{
    [ObjectSystem]
    public class UIShieldInputAwake : AwakeSystem<UIShieldInputComponent>
    {
        public override void Awake(UIShieldInputComponent self)
        {
            self.transform = self.GetParent<UI>().GameObject.transform;
        }
    }
}
