/*
 * Builds the UICollectionPartItem UI under Game.Scene through EX.CreateUI and returns its
 * UICollectionPartItemComponent; the awaited task is already complete.
 */
using ClientProtocol;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    public class CreateCollectionPartItemUI
    {
        public static async ETTask<UICollectionPartItemComponent> Create()
        {
            await ETTask.CompletedTask;
            return EX.CreateUI<UICollectionPartItemComponent>(Game.Scene, "UICollectionPartItem").GetComponent<UICollectionPartItemComponent>();
        }
    }
}
