/*
 * Static helpers that open the UIWorld window once and instantiate prefabs from asset bundles.
 * Create awaits UIComponent.Create only when no UIWorld exists. Each Create* helper instantiates
 * synchronously and hands the new GameObject straight to the callback.
 */
using UnityEngine;

namespace ET
{
    public static class GameWorld
    {
        //创建
        public static async ETTask Create()
        {
            if (UIComponent.Instance.Get("UIWorld") == null)
            {
                await UIComponent.Instance.Create("UIWorld", true);
            }
        }

        public static void CreatePlayer(string bundleName, System.Action<GameObject> action)
        {
            var obj =  UnityEngine.Object.Instantiate(EX.GetBundle<GameObject>(Game.Scene, bundleName));
            action.Invoke(obj);
        }

        public static void CreateEffect(string bundleName, System.Action<GameObject> action)
        {
            var obj = UnityEngine.Object.Instantiate(EX.GetBundle<GameObject>(Game.Scene, bundleName));
            action.Invoke(obj);
        }

        /// <summary>
        /// Uses the fixed bundle name gameWorldGolden.
        /// </summary>
        public static void CreateGolden(System.Action<GameObject> action)
        {
            var obj = UnityEngine.Object.Instantiate(EX.GetBundle<GameObject>(Game.Scene, "gameWorldGolden"));
            action.Invoke(obj);
        }
    }
}
