/*
 * Creates the UICollectionPartName UI through the game scene and returns its name component,
 * without any real wait.
 */
using UnityEngine;

namespace ET
{
	public class CreateCollectionPartNameUI 
	{
        public static async ETTask<UICollectionPartNameComponent> Create()
        {
			await ETTask.CompletedTask;
			var ui = Game.Scene.CreateUI<UICollectionPartNameComponent>("UICollectionPartName");
           return ui.GetComponent<UICollectionPartNameComponent>();
        }
	}

}
