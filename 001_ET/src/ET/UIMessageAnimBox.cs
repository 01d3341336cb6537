/*
 * Creates a fresh message box on each call. It instantiates the MessageAnimBox prefab, wraps it in
 * a UI entity under the scene, parents it to the UIMax layer and shows it. Nothing is reused; each
 * box destroys itself when closed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    public class UIMessageAnimBox
    {
        public static void Show(MessageType type, Sprite iconSprite, string lockName, string value, Action okAction = null, int count= 1, string centerValue = null)
        {
            //预设体加载
            GameObject prefab = EX.CreatePrefab(Game.Scene, "MessageAnimBox");
       
            UI ui = Game.Scene.AddChild<UI, GameObject>(prefab, false);

            //父节点挂载
            ui.GameObject.transform.SetParent(UIEventComponent.Instance.UILayers[UILayer.UIMax], false);
            // Adding the component runs UIMessageAnimBoxAwake, which finds the child references
            // before Show is called.
            ui.AddComponent<UIMessageAnimBoxComponent>(false).Show(type, iconSprite, lockName, value, okAction, count, centerValue);
        }
    }
}
