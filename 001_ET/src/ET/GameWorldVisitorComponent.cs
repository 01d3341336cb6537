/*
 * Sets up a visitor Player. It adds animation, data (from caller data of any type) and move
 * components to the parent, ensures a CanvasGroup at full alpha, and makes a tap on the Btn child
 * snap the role child to y -33, then bob it up 25 units and back over 0.15 seconds each way.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace ET
{
	public class GameWorldVisitorComponent : Entity
	{
		public Transform transform;
		public GameWorldRoleAnimComponent animComponent;
		public GameWorldVisitorDateComponent dateComponent;
		public GameWorldVisitorMoveLogicComponent moveComponent;
		public Button selfBtn;
		public Transform role;

		public void Awake<T>(T data)
		{
			Player player = GetParent<Player>();
			animComponent = player.AddComponent<GameWorldRoleAnimComponent>(false);
			dateComponent = player.AddComponent<GameWorldVisitorDateComponent, T>(data,false);
			moveComponent = player.AddComponent<GameWorldVisitorMoveLogicComponent>(false);
			var canvasGroup = transform.GetComponent<CanvasGroup>();
			if (canvasGroup == null)
			{
				canvasGroup = transform.gameObject.AddComponent<CanvasGroup>();
			}
			canvasGroup.alpha = 1;
			selfBtn = transform.Find("Btn").GetComponent<Button>();
			role = transform.Find("role");
			selfBtn.onClick.AddListener(() =>
			{
				// Killing first lets repeated taps restart the bounce from the same base height.
				role.DOKill();
				role.localPosition =new Vector3(0, -33, 0);
				role.DOBlendableLocalMoveBy(new Vector3(0, 25, 0), 0.15f).OnComplete(() =>
				{
					role.DOBlendableLocalMoveBy(new Vector3(0, -25, 0), 0.15f);
				});
			});
		}
	}
}
