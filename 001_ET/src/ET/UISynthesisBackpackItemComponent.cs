/*
 * Drives one slot of a synthesis backpack grid. The creator spawns the UISynthesisBackpackItem UI
 * and returns its component. The awake system caches the slot's button and two images and hooks a
 * sound callback. SetDate then picks one of three looks for the slot; for a real item it also
 * wires the click that passes ItemId to backpackItemAction.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace ET
{
    public class CreateSynthesisBackpackItemUI
    {
        /// <summary>
        /// Awaits an already completed task, so the UI is created synchronously within this call.
        /// </summary>
        public static async ETTask<UISynthesisBackpackItemComponent> Create()
        {
            await ETTask.CompletedTask;
            return EX.CreateUI<UISynthesisBackpackItemComponent>(Game.Scene, "UISynthesisBackpackItem").GetComponent<UISynthesisBackpackItemComponent>();
        }
    }
    public class UISynthesisBackpackItemComponent : Entity
    {
        public Transform transform;
        public Button selfBtn;
        public Image Icon;
        public Image addImg;

        public int ItemId;
        public Action<int> backpackItemAction;
        public void SetDate(int itemId)
        {
            // Clearing first keeps repeated SetDate calls from stacking listeners. The -1 and 0
            // branches return before a listener is re-added, so those slots do not react to
            // clicks.
            selfBtn.onClick.RemoveAllListeners();

            // -1 shows only the add image and 0 shows neither image. In both cases ItemId keeps
            // its previous value.
            if (itemId == -1)
            {
                Icon.gameObject.SetActive(false);
                addImg.gameObject.SetActive(true);
                return;
            }
            else if (itemId == 0)
            {
                Icon.gameObject.SetActive(false);
                addImg.gameObject.SetActive(false);

                return;
            }
            else
            {
                addImg.gameObject.SetActive(false);
                Icon.gameObject.SetActive(true);

                ItemId = itemId;

                // ItemId is matched against each backpack entry's lattice. That entry's lId
                // selects the synthesis record whose szIcon names the sprite, so SetDate(3) shows
                // the icon of whatever sits in lattice 3.
                long lId = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBackpackItems.Find(t => t.lattice == ItemId).lId;
                Icon.sprite = AtlasCache.Instance.Get(AtlasType.Synthesis_Icon_tex).GetSprite(SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => t.lId == lId).szIcon);

            }

            selfBtn.onClick.AddListener(OnSelfBtnClick);


        }

        public void OnSelfBtnClick()
        {
            backpackItemAction?.Invoke(ItemId);

        }






    }

    public class UISynthesisBackpackItemComponentAwakeSystem : AwakeSystem<UISynthesisBackpackItemComponent>
    {
        private UISynthesisBackpackItemComponent self;
        public override void Awake(UISynthesisBackpackItemComponent self)
        {
            // The helper methods read this.self, so it must be set before they run.
            this.self = self;
            FindComponent();
            RegComponentEvent();
            InitState();
        }
        private void FindComponent()
        {
            self.transform = self.GetParent<UI>().GameObject.transform;
            self.selfBtn = self.transform.GetComponent<Button>();
            self.Icon = self.transform.Find("icon").GetComponent<Image>();
            self.addImg = self.transform.Find("addImg").GetComponent<Image>();
        }
        private void RegComponentEvent()
        {
            Game.GetChildAllToTouchFunc(self.transform, () =>
            {

                AudioClip item = EX.GetBundle<AudioClip>(Game.Scene, "button");
                SingleInstance<MusicManager>.Instance.PlayEffect(item, 1, 1);

            });
        }
        private void InitState()
        {
        }
    }


}
