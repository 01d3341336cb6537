/*
 * Creates one management row UI under the game scene and returns its component. The awaited task
 * is already complete, so the method finishes synchronously.
 */
using System;
namespace ET
{
    using UnityEngine;

    public class CreateOperationManageItemUI
    {
        public static async ETTask<UIOperationManageItemComponent> Create()
        {
            await ETTask.CompletedTask;
            return EX.CreateUI<UIOperationManageItemComponent>(Game.Scene, "UIOperationManageItem").GetComponent<UIOperationManageItemComponent>();
        }
    }
}
