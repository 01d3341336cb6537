/*
 * Handles two tappable world characters attached to a Player: a boar (Mammon) and a thief. Each
 * awake system copies the player's GameObject transform into the component and then calls its
 * Awake, which adds animation and movement components to the same Player and hooks the child "Btn"
 * button to the click handler. Each tap plays a click effect at the character's position and makes
 * it run. After a configured number of taps the role is removed through UIWorldComponent and
 * silver is awarded at its position. The boar also shows a health bar and registers its click
 * handler as UIWorldComponent's guardAttackPig callback, which is cleared when it is beaten.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    [ObjectSystem]
    public class GameWorldThiefComponentAwake : AwakeSystem<GameWorldThiefComponent, long>
    {
        public override void Awake(GameWorldThiefComponent self, long thiefId)
        {
            // The transform must be set before Awake runs, because Awake finds child objects under
            // it.
            Player roleEntity = self.GetParent<Player>();
            self.transform = roleEntity.GameObject.transform;
            self.Awake<long>(thiefId);
        }
    }

    [ObjectSystem]
    public class GameWorldMammonComponentAwake : AwakeSystem<GameWorldMammonComponent, long>
    {
        public override void Awake(GameWorldMammonComponent self, long MammonId)
        {
            // Same order as the thief: the transform first, then Awake, which looks up "Btn" and
            // the health bar under it.
            Player roleEntity = self.GetParent<Player>();
            self.transform = roleEntity.GameObject.transform;
            self.Awake<long>(MammonId);
        }
    }

    public class GameWorldMammonComponent : Entity
    {
        public Transform transform;

        public GameWorldRoleAnimComponent animComponent;

        public GameWorldMammonMoveLogicComponent moveComponent;

        public Button selfBtn;

        /// <summary>
        /// Counts taps so far; it only grows, and the health bar and the defeat check are both
        /// derived from it.
        /// </summary>
        private int clickTime;

        public long curThiefId;

        private Image HpValue;

        public void Awake<T>(long MammonId)
        {
            curThiefId = MammonId;
            Player roleEntity = this.GetParent<Player>();
            animComponent = roleEntity.AddComponent<GameWorldRoleAnimComponent>();
            moveComponent = roleEntity.AddComponent<GameWorldMammonMoveLogicComponent>();
            // Reuses an existing CanvasGroup or adds one, then forces alpha to 1 so the boar
            // starts fully visible.
            CanvasGroup canvasGroup = transform.GetComponent<CanvasGroup>();
            if (canvasGroup == null)
            {
                canvasGroup = transform.gameObject.AddComponent<CanvasGroup>();
            }
            canvasGroup.alpha = 1f;
            selfBtn = transform.Find("Btn").GetComponent<Button>();
            selfBtn.onClick.AddListener(MammonClick);
            HpValue = transform.Find("role/Anim/Hp/value").GetComponent<Image>();
            HpValue.fillAmount = 1f;
            // Lets other code trigger a hit exactly as if the boar were tapped.
            UIWorldComponent.Instance.guardAttackPig = MammonClick;
        }

        public void MammonClick()
        {
            UIWorldComponent.Instance.SpecialRoleClickEffect(moveComponent.transform.position);
            moveComponent.ThiefRun();
            clickTime++;
            // The bar shows the fraction of taps left. For example, with WidePigClickTimes 5,
            // after 2 taps it is (5-2)/5 = 0.6. The subtraction is done in integers and the
            // division in floats.
            HpValue.fillAmount = (float)(SingleInstance<Cache>.Instance.baseData.Constant.WidePigClickTimes - clickTime) / (float)SingleInstance<Cache>.Instance.baseData.Constant.WidePigClickTimes;
            if (clickTime >= SingleInstance<Cache>.Instance.baseData.Constant.WidePigClickTimes)
            {
                // The callback is cleared on defeat so UIWorldComponent no longer calls into the
                // removed boar.
                UIWorldComponent.Instance.guardAttackPig = null;
                UIWorldComponent.Instance.RemoveSpecialRole(curThiefId, false);
                // The reward is eachMinSilver multiplied by WidePigAddSilver/60 passed as a
                // string. For example, with WidePigAddSilver 120 the multiplier is "2".
                UIWorldComponent.Instance.AddSilver(moveComponent.transform.position, LargeNumberHelper.StringPositiveMultiplication(SingleInstance<Cache>.Instance.userInfoCache.userInfo.eachMinSilver, (SingleInstance<Cache>.Instance.baseData.Constant.WidePigAddSilver / 60f).ToString()));
                PromotBox.Show("卖出野猪肉挽回一定的损失", 1.5f);
            }
        }
    }

    public class GameWorldThiefComponent : Entity
    {
        public Transform transform;

        public GameWorldRoleAnimComponent animComponent;

        public GameWorldThiefMoveLogicComponent moveComponent;

        private int clickTime;

        public long curThiefId;

        public void Awake<T>(long thiefId)
        {
            curThiefId = thiefId;
            Player roleEntity = this.GetParent<Player>();
            animComponent = roleEntity.AddComponent<GameWorldRoleAnimComponent>();
            moveComponent = roleEntity.AddComponent<GameWorldThiefMoveLogicComponent>();
            transform.Find("Btn").GetComponent<Button>().onClick.AddListener(ThiefClick);
        }

        /// <summary>
        /// Each tap makes the thief run; ThiefClickTimes taps drive it off and pay ThiefAddSilver/60
        /// minutes of earnings, as the boar pays.
        /// </summary>
        public void ThiefClick()
        {
            UIWorldComponent.Instance.SpecialRoleClickEffect(moveComponent.transform.position);
            moveComponent.ThiefRun();
            clickTime++;
            if (clickTime >= SingleInstance<Cache>.Instance.baseData.Constant.ThiefClickTimes)
            {
                // Stops any DOTween tweens targeting the thief's transform before the role is
                // removed.
                DG.Tweening.DOTween.Kill(moveComponent.transform);
                UIWorldComponent.Instance.RemoveSpecialRole(curThiefId, true);
                UIWorldComponent.Instance.AddSilver(moveComponent.transform.position, LargeNumberHelper.StringPositiveMultiplication(SingleInstance<Cache>.Instance.userInfoCache.userInfo.eachMinSilver, (SingleInstance<Cache>.Instance.baseData.Constant.ThiefAddSilver / 60f).ToString()));
            }
        }
    }
}
