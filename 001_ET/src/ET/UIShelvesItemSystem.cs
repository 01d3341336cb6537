using UnityEngine.UI;

namespace ET
{
    public class UIShelvesItemComponentAwakeSystem : AwakeSystem<UIShelvesItemComponent>
    {
        private UIShelvesItemComponent self;
        /// <summary>
        /// FindComponent must run first, because RegComponentEvent reads selfBtn.
        /// </summary>
        public override void Awake(UIShelvesItemComponent self)
        {
            this.self = self;
            FindComponent();
            RegComponentEvent();
            InitState();
        }

        void FindComponent()
        {
            self.transform = self.GetParent<UI>().GameObject.transform;
            self.selfBtn = self.transform.GetComponent<Button>();
            self.icon = self.transform.Find("bg/Icon").GetComponent<Image>();
            // The prefab must contain bg and bg/Icon, or these lookups throw.
            self.bg = self.transform.Find("bg");
        }

        void RegComponentEvent()
        {
            self.selfBtn.onClick.AddListener(self.OnSelfBtnClick);
        }

        void InitState()
        {
        }
    }

    public class UIShelvesItemComponentUpdateSystem : UpdateSystem<UIShelvesItemComponent>
    {
        /// <summary>
        /// Drives the bounce timer every frame.
        /// </summary>
        public override void Update(UIShelvesItemComponent self)
        {
            self.Updtae();
        }
    }
}
