/*
 * Runs one villager's work loop each frame. Update hides or shows the role, nick and state label
 * by whether the villager's position is inside the main camera viewport and the world view is
 * open, then VillagerMove steps a state machine kept in workingState. For villagers whose data has
 * lBaseId 1, a waiting villager whose product buildings are unlocked goes through MapHelper
 * pathfinding to the first active item under productsPlace. It then tweens through the active
 * items, hiding each and counting it in handlingCount, and next walks to the first sellPlace
 * child, where coins appear and the state returns to 等待中. DOTween callbacks on transform move the
 * state between these steps, and the move methods kill earlier tweens before starting new ones.
 */
using System;
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using ClientProtocol;

namespace ET
{
	public class GameWorldVillagerMoveLogicComponent : Entity
	{
		/// <summary>
		/// Set by the awake system to the parent Player's GameObject transform before Awake runs;
		/// Awake, the viewport check and every tween use it.
		/// </summary>
		public Transform transform;
		/// <summary>
		/// Animation category that PlayCurAnimation reads to pick the clip name.
		/// </summary>
		private StateType curRunType;
		private GameWorldVillagerComponent roleComponent;
		private GameObject role;
		private GameObject nick;
		public Transform productsPlace;
		public Transform rawPlace;//工作台
		public Transform sellPlace;//货架，出货口
		public Transform productsPlaceRaw;
		/// <summary>
		/// Product record from cached base data; its three place ids gate work in CheackWillWork
		/// and choose carry clips.
		/// </summary>
		private BaseVillagerProducts curProducts = new BaseVillagerProducts();
		/// <summary>
		/// Local-position waypoints of items to collect, paired index for index with
		/// handlingTransforms and measured by ListPathDistance.
		/// </summary>
		private List<Vector3> path = new List<Vector3>();
		/// <summary>
		/// Item transforms matching the path entries, or empty shelf slots to fill in the unload
		/// methods.
		/// </summary>
		private List<Transform> handlingTransforms = new List<Transform>();
		public enum WorkingState
		{
			初始化, 等待中, 获取产品, 开始获取产品, 获取产品中, 获取产品完成, 运送产品, 货架已满, 获取原材料, 开始获取原材料, 获取原材料中, 获取原材料完成, 运送原材料, 原材料已满,摸鱼,打瞌睡
		}
		/// <summary>
		/// Current step of the work loop; VillagerMove reads it each frame and tween callbacks
		/// advance it.
		/// </summary>
		public WorkingState workingState;
		private TextMesh state;

		private Transform taking;
		/// <summary>
		/// Awake shifts this by AddPos, up to 200 in x and 100 in y.
		/// </summary>
		private Vector3 initPos = new Vector3(-710, -1174, 0);
		/// <summary>
		/// Seconds spent in 摸鱼 or 打瞌睡; it is reset to 0 once it passes 30.
		/// </summary>
		private float fLazyTime;
		private bool isStop=false;
		/// <summary>
		/// Items currently carried; it sets the carry clip suffix and the number of coins made at
		/// the sell place.
		/// </summary>
		private int handlingCount;
		private Action FindPathAction;
		/// <summary>
		/// Local units per second: tween duration is path length / 80, so a 400-unit route takes 5
		/// seconds.
		/// </summary>
		private const float velocity = 80f;
		public void Awake()
		{
			// The parent must be a Player whose GameWorldVillagerComponent already has its anim
			// component and data set.
			roleComponent = GetParent<Player>().GetComponent<GameWorldVillagerComponent>();
			role = roleComponent.animComponent.armature.transform.gameObject;
			nick = transform.Find("role/nick").gameObject;
			state = transform.Find("role/state").GetComponent<TextMesh>();

			workingState = WorkingState.初始化;
			initPos += AddPos();
			// Needs roleComponent, so it must come after the lookup above.
			SetVillagetMoveDate();
			
		}
		private void SetVillagetMoveDate()
		{
			// productsId must match a record in ListBaseVillagerProducts; with no match Find gives
			// null, and the sellPlace lookup below reads from it.
			curProducts=SingleInstance<Cache>.Instance.baseData.ListBaseVillagerProducts.Find(t => t.lId == roleComponent.dateComponent.Data.productsId);
			// Only lBaseId 1 gets productsPlace here, which is also the only case VillagerMove
			// acts on.
			if (roleComponent.dateComponent.Data.lBaseId == 1)
			{
				productsPlace = UIWorldComponent.Instance.twigsParent;
			}
			
			// Uses the rawOrSellPlace transform of the unlocked building whose id equals the
			// product's sellPlace id.
			sellPlace = UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == curProducts.sellPlace).rawOrSellPlace;
		}
		/// <summary>
		/// A place id of 0 needs no building, and each non-zero id must be in userBuilderUnlocks.
		/// For example, productsPlace 1, rawPlace 0 and sellPlace 3 need unlocks 1 and 3.
		/// </summary>
		private bool CheackWillWork()
		{
			if(curProducts.productsPlace != 0&& SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t => t.lId == curProducts.productsPlace)==null)
			{
				return false;
			}
			if (curProducts.rawPlace != 0 && SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t => t.lId == curProducts.rawPlace) == null)
			{
				return false;
			}
			if (curProducts.sellPlace != 0 && SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t => t.lId == curProducts.sellPlace) == null)
			{
				return false;
			}
			return true;
		}
		public void Update()
		{
			// Viewport coordinates run 0 to 1 across the view; outside that on x or y, or outside
			// the world view, the visuals are hidden, and the activeSelf checks stop SetActive
			// being called every frame.
			Vector3 viewPos = Camera.main.WorldToViewportPoint(transform.position);
			if (viewPos.x < 0f || viewPos.x > 1f || viewPos.y < 0f || viewPos.y > 1f||UIMainCompent.Instance.isInWorld==false)
			{
				if (role.activeSelf)
					role.SetActive(false);
				if (nick.activeSelf)
					nick.SetActive(false);
				if (state.gameObject.activeSelf)
					state.gameObject.SetActive(false);
			}
			else
			{
				if (!role.activeSelf)
					role.SetActive(true);
				if (!nick.activeSelf)
					nick.SetActive(true);
				if (!state.gameObject.activeSelf)
					state.gameObject.SetActive(true);
			}

			// Runs even while hidden, so villagers keep working off screen.
			VillagerMove();
		}
		private void VillagerMove()
		{
			// Stops any tween and idles; work starts from 等待中 on a later frame.
			if (workingState == WorkingState.初始化)
			{
				DOTween.Kill(transform);
				curRunType = StateType.Idle;
				PlayCurAnimation();
				workingState = WorkingState.等待中;
				return;
			}
			if (workingState == WorkingState.摸鱼 || workingState == WorkingState.打瞌睡)
			{
				// Killing tweens every frame keeps the villager still; after more than 30 seconds
				// it goes back to waiting.
				fLazyTime += Time.deltaTime;
				DOTween.Kill(transform);
				if (fLazyTime > 30)
				{
					fLazyTime = 0;
					workingState = WorkingState.等待中;
				}
				return;
			}
			// Only 等待中 (while the product's places are unlocked) and 获取产品完成 start a move. Other
			// states wait for a tween callback, so a move is never restarted each frame.
			if (roleComponent.dateComponent.Data.lBaseId == 1)
			{
				if (workingState == WorkingState.等待中 && CheackWillWork())
				{
					MoveToStart();
				}
				else if (workingState == WorkingState.获取产品完成)
				{
					MoveToEnd();
				}
			}
		}
		/// <summary>
		/// A full shelf means every sellPlace slot is active. Then a Rand(1,100) roll of at most 60
		/// gives 摸鱼; otherwise a roll of at most 20 gives 摸鱼 or 打瞌睡 by Rand(0,1). It returns true
		/// only when a lazy state is entered.
		/// </summary>
		private bool IsSlackOff()
		{
			bool isSlackOff = true;
			for (int i = 0; i < sellPlace.childCount; i++)
			{
				if (!sellPlace.GetChild(i).gameObject.activeInHierarchy)
				{
					isSlackOff = false;
				}
			}
			if (isSlackOff)
			{
				if (RandomHelper.Rand(1, 100) <= 60)
				{
					workingState = WorkingState.摸鱼;
					curRunType = StateType.Lazy;
					PlayCurAnimation();
					return true;
				}
			}
			else
			{
				if (RandomHelper.Rand(1, 100) <= 20)
				{
					if (RandomHelper.Rand(0, 1) == 1)
					{
						workingState = WorkingState.摸鱼;
						curRunType = StateType.Lazy;
						PlayCurAnimation();
						return true;
					}
					else
					{
						workingState = WorkingState.打瞌睡;
						curRunType = StateType.Dozing;
						PlayCurAnimation();
						return true;
					}
				}
			}
			return false;
		}
		private void MoveToProductsPlace()
		{
			DOTween.Kill(transform);
			if (productsPlace == null)
			{
				return;
			}
			curRunType = StateType.Walking;
			PlayCurAnimation();
			workingState = WorkingState.获取产品;
			DOTween.Kill(transform);
			// Arrival sets 开始获取产品 through MoveToProductsPlaceEnd.
			FindPath(productsPlace.GetChild(0).localPosition, MoveToProductsPlaceEnd);
		}
		private void MoveToProductsPlaceEnd()
		{
			workingState = WorkingState.开始获取产品;
		}
		/// <summary>
		/// Plays the carry clip with count 3 for the productsPlace id and marks pickup done without
		/// moving.
		/// </summary>
		private void GetingProducts()
		{
			DOTween.Kill(transform);
			curRunType = StateType.Carrying;
			PlayCurAnimation(3, curProducts.productsPlace);
			workingState = WorkingState.获取产品完成;
		}
		/// <summary>
		/// Does not move; it drops the carried count and idles back to 等待中.
		/// </summary>
		private void MoveToSellPlace()
		{
			DOTween.Kill(transform);
			if (sellPlace == null)
			{
				return;
			}
			curRunType = StateType.Idle;
			PlayCurAnimation();
			handlingCount = 0;
			workingState = WorkingState.等待中;
		}
		/// <summary>
		/// Fills empty (inactive) shelf slots from the carried items. Carrying 3 with 2 empty slots
		/// shows both, leaves handlingCount 1 and sets 货架已满 with the Taking clip; with 3 or more
		/// empty slots the count reaches 0 and the state becomes 等待中.
		/// </summary>
		private void MoveToSellPlaceEnd()
		{
			handlingTransforms.Clear();
			for (int i = 0; i < sellPlace.childCount; i++)
			{
				if (!sellPlace.GetChild(i).gameObject.activeInHierarchy)
				{
					handlingTransforms.Add(sellPlace.GetChild(i));
				}
			}
			if (handlingTransforms.Count < 1)
			{
				workingState = WorkingState.货架已满;
				return;
			}
			// Caps the loop at the number of empty slots so it stays within handlingTransforms.
			int handlCount = handlingCount;
			if(handlingTransforms.Count< handlingCount)
			{
				handlCount = handlingTransforms.Count;
			}
			for (int i = 0; i < handlCount; i++)
			{
				handlingTransforms[i].gameObject.SetActive(true);
				handlingCount--;
				PlayCurAnimation(handlingCount, curProducts.productsPlace);
			}
			if (handlingCount <= 0)
			{
				curRunType = StateType.Idle;
				PlayCurAnimation();
				handlingCount = 0;
				workingState = WorkingState.等待中;
			}
			else
			{
				workingState = WorkingState.货架已满;
				curRunType = StateType.Taking;
				PlayCurAnimation(handlingCount, curProducts.productsPlace);
			}
			
		}
		private void MoveToRawPlace()
		{
			DOTween.Kill(transform);
			if (rawPlace == null)
			{
				return;
			}
			curRunType = StateType.Walking;
			PlayCurAnimation();
			workingState = WorkingState.获取原材料;

			// Arrival sets 开始获取原材料 through MoveToRawPlaceEnd.
			FindPath(rawPlace.GetChild(0).localPosition, MoveToRawPlaceEnd);
		}
		private void MoveToRawPlaceEnd()
		{
			workingState = WorkingState.开始获取原材料;
		}
		/// <summary>
		/// Collects the active items under rawPlace. With none it idles and keeps its state. With
		/// one, it faces the item and takes it at once without moving. With more, it tweens through
		/// them and takes each as it is reached.
		/// </summary>
		private void GetingRaw()
		{
			DOTween.Kill(transform);
			if (rawPlace == null)
			{
				return;
			}
			path.Clear();
			handlingTransforms.Clear();
			for(int i = 0; i < rawPlace.childCount; i++)
			{
				if (rawPlace.GetChild(i).gameObject.activeInHierarchy)
				{
					handlingTransforms.Add(rawPlace.GetChild(i));
					path.Add(rawPlace.GetChild(i).localPosition);
				}
			}
			if (path.Count<1)
			{
				curRunType = StateType.Idle;
				PlayCurAnimation();
				return;
			}else if (path.Count == 1)
			{
				curRunType = StateType.Walking;
				PlayCurAnimation();
				workingState = WorkingState.获取原材料中;

				OnNextPoint(path[0]);

				if (handlingTransforms[0].gameObject.activeInHierarchy)
				{
					curRunType = StateType.Carrying;
					// For rawPlace id 2, GetHandling also hides the item's first child.
					if (curProducts.rawPlace == 2)
					{
						GetHandling(handlingTransforms, 0);
					}
					else
					{
						handlingTransforms[0].gameObject.SetActive(false);
					}
					handlingCount++;
					PlayCurAnimation(handlingCount, curProducts.rawPlace);
					if (handlingCount >= 3)
					{
						DOTween.Kill(transform);
						workingState = WorkingState.获取原材料完成;
					}
				}
				if (handlingCount >= 1)
				{
					DOTween.Kill(transform);
					workingState = WorkingState.获取原材料完成;
				}
				else
				{
					workingState = WorkingState.开始获取原材料;
				}
				return;
			}
			else
			{
				curRunType = StateType.Walking;
				PlayCurAnimation();
				workingState = WorkingState.获取原材料中;
				// For example, 100 units to the first item plus 60 between items gives 160 / 80 =
				// 2 seconds.
				float allDistance = ListPathDistance(path) / velocity;
				OnNextPoint(path[0]);
				transform.DOLocalPath(path.ToArray(), allDistance, PathType.CatmullRom, PathMode.TopDown2D).OnWaypointChange((index) =>
				{
					// DOTween counts the start position as waypoint 0, so reaching path[k] reports
					// index k+1 and index-1 is the matching item.
					if (handlingTransforms[index-1].gameObject.activeInHierarchy)
					{
						curRunType = StateType.Carrying;
						if (curProducts.rawPlace == 2)
						{
							handlingTransforms[index - 1].gameObject.SetActive(false);
							if(handlingTransforms[index - 1].childCount > 0)
								handlingTransforms[index - 1].GetChild(0).gameObject.SetActive(false);
						}
						else
						{
							handlingTransforms[index - 1].gameObject.SetActive(false);
						}
						handlingCount++;
						PlayCurAnimation(handlingCount, curProducts.rawPlace);
						if (index < path.Count)
							OnNextPoint(path[index]);
						// Killing the tween at three items skips OnComplete, and the items not
						// reached stay in place.
						if (handlingCount >= 3)
						{
							DOTween.Kill(transform);
							workingState = WorkingState.获取原材料完成;
						}
					}
				}).OnComplete(() =>
				{
					// Reached only with fewer than three items; with none it returns to 开始获取原材料 to
					// try again.
					if (handlingCount >= 1)
					{
						DOTween.Kill(transform);
						workingState = WorkingState.获取原材料完成;
					}
					else
					{
						workingState = WorkingState.开始获取原材料;
					}
				});
			}
			
		}
		/// <summary>
		/// Does not move; it drops the carried count and idles in 等待中.
		/// </summary>
		private void MoveToProductsPlaceRaw()
		{
			DOTween.Kill(transform);
			if (productsPlaceRaw == null)
			{
				return;
			}
			curRunType = StateType.Idle;
			PlayCurAnimation();
			handlingCount = 0;
			workingState = WorkingState.等待中;
		}
		/// <summary>
		/// Works like MoveToSellPlaceEnd but on productsPlaceRaw. When no slot is free and every
		/// productsPlace slot is active, the carried raw items are dropped and the villager idles.
		/// </summary>
		private void MoveToProductsPlaceRawEnd()
		{
			handlingTransforms.Clear();
			for(int i = 0; i < productsPlaceRaw.childCount; i++)
			{
				if (!productsPlaceRaw.GetChild(i).gameObject.activeInHierarchy)
				{
					handlingTransforms.Add(productsPlaceRaw.GetChild(i));
				}
			}
			if (handlingTransforms.Count < 1)
			{
				workingState = WorkingState.原材料已满;
				bool rawCan = true;
				for (int j = 0; j < productsPlace.childCount; j++)
				{
					if (!productsPlace.GetChild(j).gameObject.activeInHierarchy)
					{
						rawCan = false;
						break;
					}
				}
				if (rawCan)
				{
					handlingCount = 0;
				}
				
			}
			else
			{
				int handlCount = handlingCount;
				if (handlingTransforms.Count < handlingCount)
				{
					handlCount = handlingTransforms.Count;
				}
				for (int i = 0; i < handlCount; i++)
				{
					handlingTransforms[i].gameObject.SetActive(true);
					handlingCount--;
					PlayCurAnimation(handlingCount, curProducts.rawPlace);
				}
			}
			if (handlingCount <= 0)
			{
				curRunType = StateType.Idle;
				PlayCurAnimation();
				handlingCount = 0;
				workingState = WorkingState.等待中;
			}
			else
			{
				workingState = WorkingState.原材料已满;
				curRunType = StateType.Taking;
				PlayCurAnimation(handlingCount, curProducts.productsPlace);
			}
			
		}
		/// <summary>
		/// Fetches raw material while productsPlaceRaw or productsPlace has no active item.
		/// Otherwise it stands still when every shelf slot is active, and fetches products when the
		/// shelf has room.
		/// </summary>
		private void MoveChoose()
		{
			bool raw = false;
			bool products = false;
			bool isFull = true;
			for (int i = 0; i < productsPlaceRaw.childCount; i++)
			{
				if (productsPlaceRaw.GetChild(i).gameObject.activeInHierarchy)
				{
					raw = true;
					break;
				}
			}
			for (int i = 0; i < productsPlace.childCount; i++)
			{
				if (productsPlace.GetChild(i).gameObject.activeInHierarchy)
				{
					products = true;
					break;
				}
			}
			for (int i = 0; i < sellPlace.childCount; i++)
			{
				if (!sellPlace.GetChild(i).gameObject.activeInHierarchy)
				{
					isFull = false;
					break;
				}
			}
			if (!raw || !products)
			{
				MoveToRawPlace();
			}
			else
			{
				if (isFull)
				{
					return;
				}
				if (products)
				{
					MoveToProductsPlace();
				}else
				{
					MoveToRawPlace();
				}
			}
		}
		/// <summary>
		/// Takes the active productsPlace items in child order as the pickup route. With none it
		/// idles in 等待中 and tries again next frame; otherwise it paths to the first item and
		/// MoveToStartEnd continues from there.
		/// </summary>
		private void MoveToStart()
		{
			DOTween.Kill(transform);
			path.Clear();
			handlingTransforms.Clear();
			for(int i = 0; i < productsPlace.childCount; i++)
			{
				if (productsPlace.GetChild(i).gameObject.activeInHierarchy)
				{
					handlingTransforms.Add(productsPlace.GetChild(i));
					path.Add(productsPlace.GetChild(i).localPosition);
				}
			}
			if (path.Count < 1)
			{
				curRunType = StateType.Idle;
				PlayCurAnimation();
				return;
			}else
			{
				curRunType = StateType.Walking;
				PlayCurAnimation();
				workingState = WorkingState.获取产品;
				DOTween.Kill(transform);
				FindPath(path[0], MoveToStartEnd);
			}
		}
		/// <summary>
		/// Starts the pickup tween from about path[0], so the first leg is short. One item uses a
		/// plain move and is taken on completion. The carry clip always uses building id 1.
		/// </summary>
		private void MoveToStartEnd()
		{
			DOTween.Kill(transform);
			float fDistance = ListPathDistance(path) / velocity;
			OnNextPoint(path[0]);
			if (path.Count == 1)
			{
				transform.DOLocalMove(path[0], fDistance, false).OnComplete(() =>
				{
					curRunType = StateType.Carrying;
					handlingTransforms[0].gameObject.SetActive(false);
					handlingCount++;
					PlayCurAnimation(handlingCount, 1);
					workingState = WorkingState.获取产品完成;
				});
			}
			else
			{
				transform.DOLocalPath(path.ToArray(), fDistance, PathType.CatmullRom, PathMode.TopDown2D).OnWaypointChange((index) =>
				{
					curRunType = StateType.Carrying;
					handlingTransforms[index - 1].gameObject.SetActive(false);
					handlingCount++;
					PlayCurAnimation(handlingCount, 1);
					if (index < path.Count)
						OnNextPoint(path[index]);
					// At three items the tween is killed, so later items stay active and
					// OnComplete does not run.
					if (handlingCount >= 3)
					{
						DOTween.Kill(transform);
						workingState = WorkingState.获取产品完成;
					}
				}).OnComplete(() =>
				{
					// Runs only when fewer than three items were taken.
					workingState = WorkingState.获取产品完成;
				});
			}
			
		}
		private void MoveToEnd()
		{
			DOTween.Kill(transform);
			curRunType = StateType.Carrying;
			PlayCurAnimation(handlingCount, 1);
			workingState = WorkingState.运送产品;

			DOTween.Kill(transform);
			// Arrival at the first shelf slot runs MoveToEndEnd.
			FindPath(sellPlace.GetChild(0).localPosition, MoveToEndEnd);
		}
		/// <summary>
		/// Makes one coin per carried item and a "100" silver popup at the first shelf slot; for
		/// example, carrying 2 makes two CreateGolden calls. It then resets the count and waits.
		/// </summary>
		private void MoveToEndEnd()
		{
			curRunType = StateType.Idle;
			PlayCurAnimation();
			for(int i = 0; i < handlingCount; i++)
			{
				UIWorldComponent.Instance.CreateGolden(sellPlace.GetChild(0),1);
			}
			UIWorldComponent.Instance.AddSilver(sellPlace.GetChild(0).position, "100");
			handlingCount = 0;
			workingState = WorkingState.等待中;
		}
		/// <summary>
		/// The -1 defaults only matter for Carrying and Taking, which build the clip name from
		/// count and building id; every other state plays the same idle clip.
		/// </summary>
		private void PlayCurAnimation(int count = -1, float buildingId = -1)
		{
			string strAnim = string.Empty;
			switch (curRunType)
			{
				case StateType.Walking:
					strAnim = "行走";
					break;
				case StateType.Carrying:
					strAnim = GetCarryingAnim(count, buildingId);
					break;
				case StateType.Taking:
					strAnim = GetCarryingAnim(count, buildingId);
					break;
				case StateType.Lazy:
					strAnim = "待机";
					break;
				case StateType.Dozing:
					strAnim = "待机";
					break;
				default:
					strAnim = "待机";
					break;
			}
			roleComponent.animComponent.PlayAnim(strAnim);
		}

		/// <summary>
		/// The building id picks a prefix and the count is added after it, so id 2 with count 3
		/// gives "运稻3". Id 8 has no suffix, and any other id, including -1, falls back to "待机".
		/// </summary>
		private string GetCarryingAnim(int count,float buildingId)
		{
			if (buildingId == 1)
			{
				return "运木" + count;
			}
			if (buildingId == 2)
			{
				return "运稻" + count;
			}
			if (buildingId == 4)
			{
				return "运蛋" + count;
			}
			if (buildingId == 6)
			{
				return "运饭" + count;
			}
			if (buildingId == 8)
			{
				return "运猪" ;
			}
			if (buildingId == 10)
			{
				return "运皮" + count;
			}
			if (buildingId == 12)
			{
				return "运衣" + count;
			}

			return "待机";
		}
		#region 寻路
		/// <summary>
		/// Maps the current and target local positions to grid nodes, asks MapHelper for a route
		/// and tweens along it for distance × 0.01 seconds, so a distance of 500 takes 5 seconds.
		/// An empty route is logged, and the villager moves straight to the target at velocity.
		/// moveEndAction runs only if the tween completes, not if it is killed.
		/// </summary>
		private void FindPath(Vector3 targetPos, Action moveEndAction)
		{
			NodeItem nodeItem = SingleInstance<MapHelper>.Instance.LocalObjectToNode(transform.localPosition);
			NodeItem targetItem = SingleInstance<MapHelper>.Instance.LocalObjectToNode(targetPos);
			RolePath pathDat = SingleInstance<MapHelper>.Instance.FindPath(new Vector2Int(nodeItem.x, nodeItem.y), new Vector2Int(targetItem.x, targetItem.y));
			List<Vector3> pathList = new List<Vector3>();
			foreach (var pathItem in pathDat.path)
			{
				pathList.Add(new Vector3(pathItem.x, pathItem.y, 0));
			}

			if (pathList.Count > 0)
			{
				OnNextPoint(pathList[0]);
				transform.DOLocalPath(pathList.ToArray(), pathDat.distance * 0.01f, PathType.CatmullRom, PathMode.TopDown2D).OnWaypointChange((index) =>
				{
					// index points at the next route point, so the villager turns to face the leg
					// ahead.
					if (index < pathDat.path.Length)
						OnNextPoint(pathDat.path[index]);
				}).OnComplete(() =>
				{
					moveEndAction?.Invoke();
				});
			}
			else
			{
				Debug.Log(curProducts.productsName + "寻路错误");
				float fDistance = ToNextPointDistance(targetPos) / velocity;
				OnNextPoint(targetPos);
				transform.DOLocalMove(targetPos, fDistance, false).OnComplete(() =>
				{
					moveEndAction?.Invoke();
				});
			}
		}
		/// <summary>
		/// Sets the item and its first child to show, which defaults to hidden.
		/// </summary>
		void GetHandling(List<Transform> transforms,int intcom,bool show=false)
		{
			transforms[intcom].gameObject.SetActive(show);
			if (transforms[intcom].childCount > 0)
				transforms[intcom].GetChild(0).gameObject.SetActive(show);
		}
		private Vector3 GetCurPos()
		{
			return GetParent<Player>().GameObject.transform.localPosition;
		}
		/// <summary>
		/// 切换角色朝向
		/// </summary>
		/// <param name="nextPos"></param>
		public void OnNextPoint(Vector3 nextPos)
		{
			// A target left of the current x faces RIGHT; all others, including an equal x, face
			// LEFT.
			if (nextPos.x < GetParent<Player>().GameObject.transform.localPosition.x)
				roleComponent.animComponent.SetAngle(GameWorldRoleAnimComponent.Angle.RIGHT);
			else
				roleComponent.animComponent.SetAngle(GameWorldRoleAnimComponent.Angle.LEFT);
		}
		/// <summary>
		/// 角色与目标点距离
		/// </summary>
		/// <param name="nextPos"></param>
		/// <returns></returns>
		private float ToNextPointDistance(Vector3 nextPos)
		{
			return Vector3.Distance(GetParent<Player>().GameObject.transform.localPosition, nextPos);
		}
		/// <summary>
		/// Planar length, ignoring z, from the current position to list[0] plus each later leg.
		/// From (0,0) through (30,40) and (30,100) it gives 50 + 60 = 110. The list must not be
		/// empty.
		/// </summary>
		private float ListPathDistance(List<Vector3> list)
		{
			float fDistance = 0;
			fDistance = (float)Math.Sqrt((GetParent<Player>().GameObject.transform.localPosition.x - list[0].x) *
								(GetParent<Player>().GameObject.transform.localPosition.x - list[0].x) +
								(GetParent<Player>().GameObject.transform.localPosition.y - list[0].y) *
								(GetParent<Player>().GameObject.transform.localPosition.y - list[0].y));
			if (list.Count>1)
			{
				for(int i = 0; i < list.Count-1; i++)
				{
					fDistance+= (float)Math.Sqrt((list[i].x - list[i+1].x) *
								(list[i].x - list[i+1].x) +
								(list[i].y - list[i+1].y) *
								(list[i].y - list[i+1].y));
				}
			}

			return fDistance;
		}
		#endregion
		private Vector3 AddPos()
		{
			return new Vector3(RandomHelper.Rand(-200,200),
				RandomHelper.Rand(-100, 100),0);
		}
	}
	[ObjectSystem]
	public class GameWorldVillagerMoveLogicComponentAwake : AwakeSystem<GameWorldVillagerMoveLogicComponent>
	{
		public override void Awake(GameWorldVillagerMoveLogicComponent self)
		{
			// Awake uses transform for its Find calls, so it must be set first.
			self.transform = self.GetParent<Player>().GameObject.transform;
			self.Awake();
		}
	}
	[ObjectSystem]
	public class GameWorldVillagerMoveLogicComponentUpdate : UpdateSystem<GameWorldVillagerMoveLogicComponent>
	{
		public override void Update(GameWorldVillagerMoveLogicComponent self)
		{
			self.Update();
		}
	}
}
