/*
 * Implements a floating bubble over the synthesis lattices that drifts toward half its parent's
 * height, counts down to a disappear time and then destroys itself. The awake system caches the
 * icon, timer text, button and an EventDrag, adding the EventDrag if the prefab has none. It then
 * routes drags to OnDrag and clicks to BubblesAction. The update system forwards each frame to
 * Update, which does nothing until SetDate has stored the id, icon, target height and deadline.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ET
{
    public class CreateSynthesisBubblesItemUI
    {
        public static async ETTask<UISynthesisBubblesItemComponent> Create()
        {
            await ETTask.CompletedTask;
            return EX.CreateUI<UISynthesisBubblesItemComponent>(Game.Scene, "UISynthesisBubblesItem").GetComponent<UISynthesisBubblesItemComponent>();
        }
    }
    public class UISynthesisBubblesItemComponent : Entity
    {
        public Transform transform;
        public global::EventDrag eventDrag;
        public Image icon;
        public Text time;
        public Button selfBtn;
        public long curId;
        public long disappearTime;

        private bool isSetDate;
        private float maxHeight;
        public Action BubblesAction;
        public void SetDate(long lid, long disappearTime)
        {
            curId = lid;

            icon.sprite = AtlasCache.Instance.Get(AtlasType.Synthesis_Icon_tex).GetSprite(SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => t.lId == curId).szIcon);

            // The target height is half the parent's rect height; for example, a parent 800 units
            // tall gives 400.
            maxHeight= transform.parent.GetComponent<RectTransform>().rect.height / 2;

            this.disappearTime = disappearTime;

            // Set last, so Update only starts moving and timing once every value above is in
            // place.
            isSetDate = true;

        }

        public void OnSelfBtnClick()
        {
            BubblesAction?.Invoke();
        }

        public void Update()
        {
            // After RemoveSelf destroys the GameObject, Unity's null comparison makes this true
            // and stops further work.
            if (transform == null)
            {
                return;
            }
            if (isSetDate)
            {
                SelfMove();

                SetTime();
            }


        }

        private void SelfMove()
        {
            // Starts a new one-second, one-unit blendable tween toward maxHeight on every frame
            // the y differs. Blendable tweens add up rather than replace each other.
            if (transform.localPosition.y > maxHeight)
            {
                transform.DOBlendableLocalMoveBy(Vector3.down, 1);
            }
            else if (transform.localPosition.y < maxHeight)
            {
                transform.DOBlendableLocalMoveBy(Vector3.up, 1);
            }
            else
            {
                return;
            }
        }

        private void SetTime()
        {
            long cur=TimeFunc.ExecDateDiff2(disappearTime);

            // Integer division truncates toward zero. A difference of 4500 shows as 4, and -999
            // gives 0, so the bubble stays; removal first happens at -1000 or below.
            cur = cur / 1000;

            time.text = TimeFunc.MiaoToValue(cur);

            if(cur < 0)
            {
                RemoveSelf();
            }


        }

        public void OnDrag(PointerEventData eventData)
        {
            // Assigns the pointer's screen coordinates straight to the world position.
            transform.position = Input.mousePosition;
        }

        /// <summary>
        /// Unity defers Destroy to the end of the frame, while Dispose runs at once.
        /// </summary>
        public void RemoveSelf()
        {
            if (transform != null)
            {
                UnityEngine.Object.Destroy(transform.gameObject);
            }
            if (this != null)
            {
                this.Dispose();
            }
        }



    }

    public class UISynthesisBubblesItemComponentAwakeSystem : AwakeSystem<UISynthesisBubblesItemComponent>
    {
        private UISynthesisBubblesItemComponent self;
        public override void Awake(UISynthesisBubblesItemComponent self)
        {
            this.self = self;
            FindComponent();
            RegComponentEvent();
            InitState();
        }

        private void FindComponent()
        {
            self.transform = self.GetParent<UI>().GameObject.transform;
            self.eventDrag = self.transform.GetComponent<global::EventDrag>();
            // Adds EventDrag when the prefab lacks one, so InitState has a component to assign
            // DragAction on.
            if(self.eventDrag == null)
            {
                self.eventDrag = self.transform.gameObject.AddComponent<global::EventDrag>();
            }
            
            self.icon = self.transform.Find("bg/icon").GetComponent<Image>();
            self.time = self.transform.Find("bg/time").GetComponent<Text>();
            self.selfBtn = self.transform.GetComponent<Button>();
        }
        private void RegComponentEvent()
        {
            Game.GetChildAllToTouchFunc(self.transform, () =>
            {

                AudioClip item = EX.GetBundle<AudioClip>(Game.Scene,"button");
                SingleInstance<MusicManager>.Instance.PlayEffect(item, 1, 1);

            });
        }
        private void InitState()
        {
            self.eventDrag.DragAction = self.OnDrag;

            self.selfBtn.onClick.AddListener(self.OnSelfBtnClick);
        }
    }

    public class UISynthesisBubblesItemComponentUpdate : UpdateSystem<UISynthesisBubblesItemComponent>
    {
        public override void Update(UISynthesisBubblesItemComponent self)
        {
            self.Update();
        }
    }

}
