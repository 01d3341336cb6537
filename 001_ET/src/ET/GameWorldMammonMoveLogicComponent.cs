/*
 * Drives a wandering role attached to a Player. Each frame it shows or hides the role's armature
 * depending on whether the role is on screen and the world view is open. It removes the role once
 * its lifetime runs out and starts a walk after a stretch of idling. Walking and running both
 * tween the Player's transform to the next point of the world's pig position list, then fall back
 * to idle on arrival. The awake system must set transform before Awake and Update run, since both
 * read it.
 */
using UnityEngine;
using DG.Tweening;
using System;
namespace ET
{
    /// <summary>
    /// 摩门的移动
    /// </summary>
    public class GameWorldMammonMoveLogicComponent : Entity
    {
        //移动位置
        public Transform transform;
        //组件
        GameWorldMammonComponent thiefComponent;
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
            // Awake reads the sibling GameWorldMammonComponent and its animation component's
            // armature, so these must already be on the same Player.
            thiefComponent = GetParent<Player>().GetComponent<GameWorldMammonComponent>();
            thief = thiefComponent.animComponent.armature.transform.gameObject;
        }
        public void Update()
        {
            // Viewport coordinates run from 0 to 1 while on screen, so any axis outside that range
            // means the role is off camera. SetActive is only called when the active state
            // actually changes.
            Vector2 pos = Camera.main.WorldToViewportPoint(transform.position);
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
            // createTime counts seconds of updates since the component started. Past 180 seconds
            // the world UI is asked to remove the role, with false as the second argument.
            createTime += Time.deltaTime;
            if (createTime > 180)
            {
                UIWorldComponent.Instance.RemoveSpecialRole(thiefComponent.curThiefId,false);
            }
            // Idle time only accumulates while standing and is reset in any other state, so a walk
            // starts after more than 10 continuous idle seconds.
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
        /// <summary>
        /// 待机
        /// </summary>
        void ThiefIdle()
        {
            moveType = MoveType.待机;
            PlayCurAnimation();
        }
        /// <summary>
        /// 走路
        /// </summary>
        void ThiefWalk()
        {
            // Speed divides the tween duration in FindPath, so walking at 1 takes the full
            // distance/80 seconds. DOKill stops any tween already running on the transform so two
            // moves never overlap, and arrival returns to idle.
            moveSpeed = 1F;
            moveType = MoveType.走路;
            PlayCurAnimation();
            transform.DOKill();
            FindPath(ThiefIdle);
        }
        /// <summary>
        /// 跑步
        /// </summary>
        public void ThiefRun()
        {
            // Running is ten times faster than walking. Like a walk, it covers only the next
            // waypoint and then idles.
            moveSpeed = 10F;
            moveType = MoveType.逃跑;
            PlayCurAnimation();
            transform.DOKill();
            FindPath(ThiefIdle);
        }
        /// <summary>
        /// 播放动画
        /// </summary>
        void PlayCurAnimation()
        {
            string curAnimationStr = string.Empty;
            // Maps the state to an animation clip name: running plays the 奔跑 clip, and any unknown
            // state plays the idle clip.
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
                        curAnimationStr = "奔跑";
                        break;
                    }
                default:
                    curAnimationStr = "待机";
                    break;
            }
            //动作
            thiefComponent.animComponent.PlayAnim(curAnimationStr);
        }
        public float moveSpeed = 1F;
        /// <summary>
        /// 找路
        /// </summary>
        void FindPath(Action moveEndAction)
        {                                         
            // posIn is advanced before use, so the first leg goes to index 1, and it wraps to 0
            // past the last point. With a single point, every leg targets index 0.
            posIn++;
            if (posIn > UIWorldComponent.Instance.pigPosList.Count-1)
            {
                posIn = 0;
            }
            // Duration is distance divided by 80 units per second, then divided by moveSpeed. For
            // example, a 400-unit leg takes 5 s walking and 0.5 s running.
            float currentTime = ToNextPointDistance(UIWorldComponent.Instance.pigPosList[posIn]) / 80;
            OnNextPoint(UIWorldComponent.Instance.pigPosList[posIn]);
            float time = currentTime / moveSpeed;
            transform.DOLocalMove(UIWorldComponent.Instance.pigPosList[posIn], time, false)
                .OnComplete(() =>
                {
                    moveEndAction?.Invoke();
                });
        }
        int posIn = 0;
        /// <summary>
        /// 真正移动
        /// </summary>
        public void OnNextPoint(Vector3 nextPos)
        {
            // Faces LEFT when the target lies left of the current local x, and RIGHT otherwise,
            // including when x is equal.
            if (nextPos.x < GetParent<Player>().GameObject.transform.localPosition.x)
            {
                thiefComponent.animComponent.SetAngle(GameWorldRoleAnimComponent.Angle.LEFT);
            }
            else
            {
                thiefComponent.animComponent.SetAngle(GameWorldRoleAnimComponent.Angle.RIGHT);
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
            // Measures in local space to match DOLocalMove.
            Vector3 _currentPos = GetParent<Player>().GameObject.transform.localPosition;
            return Vector3.Distance(_currentPos, nextPos);
        }
    }
}
