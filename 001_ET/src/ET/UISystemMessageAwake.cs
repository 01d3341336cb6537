/*
 * Stores the parent UI's transform before Awake runs, because Awake looks up a child under it.
 */
namespace ET
{
    [ObjectSystem]
    public class UISystemMessageAwake : AwakeSystem<UISystemMessageComponent>
    {
        public override void Awake(UISystemMessageComponent self)
        {
            self.transform = self.GetParent<UI>().GameObject.transform;
            self.Awake();
        }
    }
}
