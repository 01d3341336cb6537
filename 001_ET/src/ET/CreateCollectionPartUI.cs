/*
 * Builds the UICollectionPart UI under Game.Scene through EX.CreateUI and returns its
 * UICollectionPartComponent; the awaited task is already complete.
 */
using System;
using ClientProtocol;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    public class CreateCollectionPartUI
    {
        public static async ETTask<UICollectionPartComponent> Create()
        {
            await ETTask.CompletedTask;
            return EX.CreateUI<UICollectionPartComponent>(Game.Scene, "UICollectionPart").GetComponent<UICollectionPartComponent>();
        }
    }
}
