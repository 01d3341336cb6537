/*
 * Drives a thief role on a Player over the world's thief position list. It toggles the armature's
 * visibility by camera viewport and world state, removes the role after 600 seconds, and starts a
 * walk after more than 10 idle seconds. Each leg is a DOTween move from the current local position
 * to the current waypoint, and the waypoint index advances only when a leg completes. A walk
 * covers one leg and then idles. A run covers two legs at speed 20, then drops back to speed 1 and
 * idles.
 */
using UnityEngine;
using DG.Tweening;
using System;
namespace ET
{
    /// <summary>
    /// 小偷的移动
    /// </summary>
    public class GameWorldThiefMoveLogicComponent : Entity
    {
        //移动位置
        public Transform transform;
        //组件
        GameWorldThiefComponent thiefComponent;
        //小偷
        GameObject thief;
        public MoveType moveType; //移动状态
        /// <summary>
        /// 休息时间
        /// </summary>
        float idleTime;
        /// <summary>
        /// 生成时间
        /// </summary>
        float createTime;
        public void Awake()
        {
            // Awake expects GameWorldThiefComponent and its armature to be on the parent Player
            // already.
            thiefComponent = GetParent<Player>().GetComponent<GameWorldThiefComponent>();
            thief = thiefComponent.animComponent.armature.transform.gameObject;
        }
        public void Update()
        {
            Vector2 pos =Camera.main.WorldToViewportPoint(transform.position);
            if (pos.x < 0 || pos.x > 1 || pos.y < 0 || pos.y > 1 || !UIMainCompent.Instance.isInWorld)
            {
                if (thief.activeSelf) 
                {
                    thief.SetActive(false);
                }
            }
            else 
            {
                if (!thief.activeSelf) 
                {
                    thief.SetActive(true);
                }
            }
            createTime += Time.deltaTime;
            // After 600 seconds the world UI is asked to remove this thief, passing true as the
            // second argument.
            if (createTime > 600)
            {
                UIWorldComponent.Instance.RemoveSpecialRole(thiefComponent.curThiefId,true);
            }
            if (moveType == MoveType.待机)
            {
                idleTime += Time.deltaTime;
                if (idleTime > 10)
                {
                    idleTime = 0;
                    ThiefWalk();
                }
            }
            else 
            {
                idleTime = 0;
            }
        }
        void ThiefIdle()
        {
            moveType = MoveType.待机;
            PlayCurAnimation();
        }
        void ThiefWalk()
        {
            moveSpeed = 1F;
            moveType = MoveType.走路;
            PlayCurAnimation();
            transform.DOKill();
            FindPath(ThiefIdle);
        }
        public void ThiefRun()
        {
            // ThiefRun passes no arrival callback, so the state stays 逃跑 through the first leg.
            // FindPath's completion then sees moveSpeed above 1 and chains a second leg, whose
            // callback resets the speed to 1 and idles.
            moveSpeed = 20F;
            moveType = MoveType.逃跑;
            PlayCurAnimation();
            transform.DOKill();
            FindPath(null);
        }
        void PlayCurAnimation()
        {
            string curAnimationStr = string.Empty;
            switch (moveType)
            {
                case MoveType.待机:
                    {
                        curAnimationStr = "待机";
                        break;
                    }
                case MoveType.走路:
                    {
                        curAnimationStr = "走路";
                        break;
                    }
                case MoveType.逃跑:
                    {
                        // Running reuses the 走路 clip; the faster motion comes from the playback
                        // speed set below.
                        curAnimationStr = "走路";
                        break;
                    }
                default:
                    curAnimationStr = "待机";
                    break;
            }
            //动作
            thiefComponent.animComponent.SetAnimSpeed(0.5f * moveSpeed * UIWorldComponent.Instance.wordSpeed);
            thiefComponent.animComponent.PlayAnim(curAnimationStr);
        }
        public float moveSpeed = 1F;
        /// <summary>
        /// 找路
        /// </summary>
        void FindPath(Action moveEndAction)
        {
            // curTarget is read as it stands and advanced only after arrival, so the first leg
            // heads to index 1 and the list must hold at least two points. Duration is distance /
            // 80 / moveSpeed; for example, 400 units takes 5 s walking and 0.25 s running.
            float currentTime = ToNextPointDistance(UIWorldComponent.Instance.thiefPosList[curTarget]) / 80;
            OnNextPoint(UIWorldComponent.Instance.thiefPosList[curTarget]);
            float time = currentTime / moveSpeed;
            transform.DOLocalMove(UIWorldComponent.Instance.thiefPosList[curTarget], time, false)
                .OnComplete(() =>
                {
                    // The callback runs before curTarget advances and before the speed check. On
                    // the chained run leg, it has already set moveSpeed to 1, so no third leg
                    // starts.
                    moveEndAction?.Invoke();
                    curTarget++;
                    if (curTarget >= (UIWorldComponent.Instance.thiefPosList.Count))
                    {
                        curTarget = 0;
                    }
                    // Only a run leaves moveSpeed above 1 here, because a walk keeps the speed at
                    // 1.
                    if (moveSpeed > 1)
                    {
                        FindPath(()=> {
                            moveSpeed = 1;
                            ThiefIdle();
                        });
                    }
                });
        }
        //寻路相关
        private int curTarget = 1;
        /// <summary>
        /// 真正移动
        /// </summary>
        public void OnNextPoint(Vector3 nextPos)
        {
            // Facing is the reverse of the Mammon mover: a target to the left sets RIGHT, and
            // otherwise LEFT.
            if (nextPos.x < GetParent<Player>().GameObject.transform.localPosition.x)
            {
                thiefComponent.animComponent.SetAngle(GameWorldRoleAnimComponent.Angle.RIGHT);
            }
            else
            {
                thiefComponent.animComponent.SetAngle(GameWorldRoleAnimComponent.Angle.LEFT);
            }
        }
        /// <summary>
        /// 移动状态
        /// </summary>
        public enum MoveType
        {
            待机 = 0,
            走路 = 1,
            逃跑 = 2,
        }
        private float ToNextPointDistance(Vector3 nextPos)
        {
            Vector3 _currentPos = GetParent<Player>().GameObject.transform.localPosition;
            return Vector3.Distance(_currentPos, nextPos);
        }
    }
}
