/*
 * Creates one statue wish task entry UI under Game.Scene and returns its component once built.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace ET
{
    public class CreateStatueWishTaskItemUI
    {
        public static async ETTask<UIStatueWishTaskItemComponent> Create()
        {
            await ETTask.CompletedTask;
            return EX.CreateUI<UIStatueWishTaskItemComponent>(Game.Scene, "UIStatueWishTaskItem").GetComponent<UIStatueWishTaskItemComponent>();
        }
    }
}
