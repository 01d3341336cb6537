/*
 * Shared base for world buildings that can be unlocked. It holds the scene references, animation
 * helpers and per-building state that subclasses fill in, and reads the player's progress from
 * SingleInstance<Cache> to drive the building's display. A subclass finds its transforms and sets
 * lBaseUnlockBuildId and baseBuildingDate before calling BuildingUnlockSet. That method resets
 * sell tracking, toggles the unlocked and empty visuals, then calls the SelfBuildingUnlockSet
 * hook. The tip helpers compute unlockSellItemTip, needBuildingRating and upgrandeTipValue from
 * task, star and currency data, and OperationBuildingFabricate advances one timed production cycle
 * per call and sends queued visitors to buy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ClientProtocol;
using DG.Tweening;
using DragonBones;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using ServerProtocol;
using Debug = UnityEngine.Debug;
using Image = UnityEngine.UI.Image;
using Random = UnityEngine.Random;
using Transform = UnityEngine.Transform;
#pragma warning disable CS8321

namespace ET
{
	/// <summary>
	/// Subclasses supply the click handler and the extra unlock visuals; the shared methods here
	/// work only on the properties the subclass has assigned.
	/// </summary>
	public abstract class BaseUnlockBuilding : Entity
	{
		public CanvasGroup cg;

		public abstract void OnUnlockBuildingClick();

		public abstract void SelfBuildingUnlockSet();

		public long lBaseUnlockBuildId { get; set; }
		
		public Transform transform { get; set; }
		public Transform buildingTransform { get; set; }
		public Transform target { get; set; }

		public Action<BaseUnlockBuilding> onUnlockBuildingClick { get; set; }
		public Button selfButton { get; set; }
		public Image selfButtonImage { get; set; }
		public Transform buildingImg { get; set; }
		public Transform nullImg { get; set; }
		public Text unlockNeedUserLevel { get; set; }
		public Text unlockNeedBuilding { get; set; }

		public List<UnityArmatureComponent> childAnimList { get; set; }
		public UnityArmatureComponent worker { get; set; }
		public Transform rawOrSellPlace { get; set; }
		public Transform productsPlace { get; set; }
		public Transform curStage { get; set; }
		public Image stageValueImg { get; set; }
		public Text stageValueText { get; set; }
		public Transform fabricateTime { get; set; }
		public Image fabricateTimeValue { get; set; }
		public Button OperationBtn { get; set; }
		public bool isOperation { get; set; }
		/// <summary>
		/// Ids of visitors already sent to buy here; OperationBuildingFabricate compares its count
		/// with curSaleCount and skips ids already in it.
		/// </summary>
		public List<long> isOperationBuy { get; set; }
		/// <summary>
		/// Seconds accumulated in the current production cycle, scaled by world speed; set back to
		/// 0 whenever a new cycle starts.
		/// </summary>
		public float OperationTime { get; set; }
		public BaseBuilderUnlock baseBuildingDate { get; set; }

		public bool unlockSellItemTip { get; set; }
		public List<string> upgrandeTipValue { get; set; }

		public Transform statueTipAnim { get; set; }

		public long needBuildingRating { get; set; }
		public long startSellTime { get; set; }
		public Dictionary<long,long> realMinSellTimeDic { get; set; }
		public Dictionary<long,string> realMinSellDic { get; set; }
		public string realMinSell { get; set; }
		public string curSell { get; set; }

		/// <summary>
		/// Takes the rating from the first current main task tied to this building, or failing that
		/// from the last-listed finished task tied to it, scanning finishTasksId from its end;
		/// stays 0 when the building has no synthesis or no task matches.
		/// </summary>
		public void UpNeedBuilidngRatingData()
		{
			needBuildingRating = 0;
			if (!baseBuildingDate.isHaveSynthesis)
			{
				return;
			}

			bool succ = false;
			if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.mainTask.curMainTasksId.Count > 0)
			{
				foreach (var item in SingleInstance<Cache>.Instance.userInfoCache.userInfo.mainTask.curMainTasksId)
				{
					var baseMainTask = SingleInstance<Cache>.Instance.baseData.ListBaseMainTasks.Find(t => t.lId == item);
					if (baseMainTask != null && baseMainTask.buildingId == lBaseUnlockBuildId)
					{
						this.needBuildingRating = baseMainTask.buildingRating;
						succ = true;
						break;
					}
				}
			}

			if (succ == false)
			{
				if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.mainTask.finishTasksId.Count > 0)
				{
					var finish = SingleInstance<Cache>.Instance.userInfoCache.userInfo.mainTask.finishTasksId;
					for (int i = finish.Count-1; i >= 0; i--)
					{
						var baseFinishMainTask = SingleInstance<Cache>.Instance.baseData.ListBaseMainTasks.Find(t => t.lId == finish[i]);
						if (baseFinishMainTask != null && baseFinishMainTask.buildingId == lBaseUnlockBuildId)
						{
							this.needBuildingRating = baseFinishMainTask.buildingRating;
							return;
						}
					}	
				}	
			}
			
		}
		
		public void UpBuildingUnlockSellItenDate()
		{
			// True only when the player has enough stars for the next sell-goods level; the checks
			// are in GetBuildingStarNeed.
			unlockSellItemTip = GetBuildingStarNeed();
		}

		/// <summary>
		/// Returns false at the first missing piece: no user record for this building, no base
		/// entry, no synthesis, or no sell-goods entry for the next level. Otherwise it compares
		/// stars.
		/// </summary>
		private bool GetBuildingStarNeed()
		{
            var curUserBuilding = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t => t.lId == lBaseUnlockBuildId);
            if (curUserBuilding == null)
            {
                return false;
            }

            var baseBuilding =  SingleInstance<Cache>.Instance.baseData.ListBaseBuilderUnlock.Find(t => t.lId == lBaseUnlockBuildId);
            if (baseBuilding == null)
            {
	            return false;
            }

            if (!baseBuilding.isHaveSynthesis)
            {
	            return false;
            }
            
            // Find on ListBaseOperationSellGoods returns null when this building has no entry, and
            // in that case unlock is null as well.
            var unlock = SingleInstance<Cache>.Instance.baseData.ListBaseOperationSellGoods.Find(t => t.buildinId == lBaseUnlockBuildId)?.sellGoods.Find(t => t.nLevel == curUserBuilding.lockLevel + 1);
            if (unlock == null)
            {
	            return false;
            }

            // Example: lockLevel 2 looks up the nLevel 3 entry; if that entry has needStars 40,
            // then 39 stars gives false and 40 gives true.
            if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.stars < unlock.needStars)
            {
	            return false;
            }
            
            return true;
		}
		
		/// <summary>
		/// Rebuilds upgrandeTipValue from scratch, so the list is empty after any early return. It
		/// sums, as decimal strings through LargeNumberHelper, the upgrade cost of the next
		/// BadRatingOfBuildingUpgrandeLevel profit levels, each multiplied by the building's
		/// needMoreTimes.
		/// </summary>
		public void SetUpgrandeBuildingTipValue()
		{
			upgrandeTipValue = new List<string>();
            var curUserBuilding = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t => t.lId == lBaseUnlockBuildId);
            if (curUserBuilding == null)
            {
                return;
            }

            var baseBuilding =  SingleInstance<Cache>.Instance.baseData.ListBaseBuilderUnlock.Find(t => t.lId == lBaseUnlockBuildId);
            if (baseBuilding == null)
            {
	            return;
            }
            
            if (!baseBuilding.isHaveSynthesis)
            {
	            return;
            }

            string curNeedMoney = "0";
            // Example: profitLevel 3 with the constant at 5 covers levels 3 to 7; a missing level
            // ends the sum early, keeping only the levels found before it.
            for (int i = curUserBuilding.profitLevel ; i < curUserBuilding.profitLevel+SingleInstance<Cache>.Instance.baseData.Constant.BadRatingOfBuildingUpgrandeLevel; i++)
            {
                var upDate = SingleInstance<Cache>.Instance.baseData.ListBaseOperationUpgradeDate.Find(t => t.nLevel == i);
                if (upDate == null)
                {
	                break;
                }
                var needMoney = LargeNumberHelper.StringPositiveMultiplication(upDate.profitUpgradeNeed.ToString(), baseBuilding.needMoreTimes.ToString());
                curNeedMoney = LargeNumberHelper.StringIntAdd(curNeedMoney,needMoney);
            }

            // A total still at "0" means no level was found, so no tip is added.
            if (curNeedMoney != "0")
            {
                // The tip is added when CompareStringLarge, given the player's silver and the
                // total, does not return the total string itself.
                if (LargeNumberHelper.CompareStringLarge(SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency, curNeedMoney) != curNeedMoney)
                {
                    upgrandeTipValue.Add(baseBuilding.szName+"太简陋,该升级了");
                }
            }
		}

		public void SetUpgrandeTipValue()
		{
		}
		
		/// <summary>
		/// Callers must assign buildingImg, nullImg, rawOrSellPlace and productsPlace first. It
		/// restarts sell tracking at the current timestamp with empty dictionaries and "0" totals.
		/// It shows either the building or the empty image, and gives every raw/sell child, every
		/// product child and each product child's first child the same unlocked state before the
		/// subclass hook runs.
		/// </summary>
		public void BuildingUnlockSet(bool isUnlock = true)
		{
			startSellTime = TimeFunc.GetTimeStamp();
			realMinSellTimeDic = new Dictionary<long,long>();
			realMinSellDic = new Dictionary<long,string>();
			realMinSell = "0";
			curSell = "0";
			buildingImg.gameObject.SetActive(isUnlock);
			nullImg.gameObject.SetActive(!isUnlock);
			if (this.rawOrSellPlace.childCount > 0)
			{
				for (int i = 0; i < this.rawOrSellPlace.childCount; i++)
				{
					this.rawOrSellPlace.GetChild(i).gameObject.SetActive(isUnlock);
				}
			}
			if (this.productsPlace.childCount > 0)
			{
				for (int i = 0; i < this.productsPlace.childCount; i++)
				{
					this.productsPlace.GetChild(i).gameObject.SetActive(isUnlock);
					if (this.productsPlace.GetChild(i).childCount > 0)
					{
						this.productsPlace.GetChild(i).GetChild(0).gameObject.SetActive(isUnlock);
					}
				}
			}
			SelfBuildingUnlockSet();
		}

		/// <summary>
		/// Hides the armature when its position is outside the main camera's 0..1 viewport or the
		/// world view is inactive, and shows it otherwise. While an animation plays it returns
		/// false and changes nothing; otherwise it starts name only if that differs from the last
		/// animation and returns true, so an idle armature already on name is not restarted.
		/// </summary>
		public bool PlayAnim(UnityArmatureComponent anim, string name, int playTimes = -1, bool isDelay = false)
		{
			
			var pos = Camera.main.WorldToViewportPoint(anim.transform.position);
			if (pos.x < 0 || pos.x > 1 || pos.y < 0 || pos.y > 1 || !UIMainCompent.Instance.isInWorld)
			{
				if (anim.gameObject.activeSelf)
				{
					anim.gameObject.SetActive(false);
				}
			}
			else
			{
				if (!anim.gameObject.activeSelf)
				{
					anim.gameObject.SetActive(true);
				}
			}
			
			var isPlaying = anim.anim.isPlaying;
			if (isPlaying)
			{
				return !isPlaying;
			}
			
			if (anim.anim.lastAnimationName != name)
			{
				anim.anim.Play(name, playTimes);
			}
			return !isPlaying;
		}

		/// <summary>
		/// Same visibility handling as PlayAnim, but switches to name at once even while another
		/// animation plays, and returns whether the armature is idle after the switch.
		/// </summary>
		public bool PlayWorkerAnim(UnityArmatureComponent anim, string name, int playTimes = -1)
		{
			
			var pos = Camera.main.WorldToViewportPoint(anim.transform.position);
			if (pos.x < 0 || pos.x > 1 || pos.y < 0 || pos.y > 1 || !UIMainCompent.Instance.isInWorld)
			{
				if (anim.gameObject.activeSelf)
				{
					anim.gameObject.SetActive(false);
				}
			}
			else
			{
				if (!anim.gameObject.activeSelf)
				{
					anim.gameObject.SetActive(true);
				}
			}
			
			if (anim.anim.lastAnimationName != name)
			{
				anim.anim.Play(name, playTimes);
			}
			return !anim.anim.isPlaying;
		}
		
		/// <summary>
		/// Progress is shown only while the player has a current unlock record for this building.
		/// Example: curStage 3 with unlockNeed 10 gives a fill of 0.3 and the text "3 / 10".
		/// </summary>
		public void BuildingUnlockStageUpdtae()
		{
			var curUserStage = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userCurUnlockBuilder.Find(t => t.lId == lBaseUnlockBuildId);
			if (curUserStage != null)
			{
                curStage.gameObject.SetActive(true);
				var curBaseUnlockDate = SingleInstance<Cache>.Instance.baseData.ListBaseBuilderUnlock.Find(t => t.lId == lBaseUnlockBuildId);
				stageValueImg.fillAmount = (float)curUserStage.curStage / (float)curBaseUnlockDate.unlockNeed;
				stageValueText.text = curUserStage.curStage.ToString()+" / "+curBaseUnlockDate.unlockNeed.ToString();
			}
			else
			{
				curStage.gameObject.SetActive(false);
			}
		}
		
		//寻路 动画 目标位置 动作回调 速度
		public void FindPath(Transform movePlayer, UnityArmatureComponent armature, Vector3 targetPos, System.Action moveEndAction,float speed = 1.0f, bool nextSetFlipX = false)
		{
			// Passes every argument unchanged to UIWorldComponent.Instance.FindPath.
			UIWorldComponent.Instance.FindPath(movePlayer, armature, targetPos, moveEndAction, speed, nextSetFlipX);
		}

		
		//生产小物体
		/// <summary>
		/// 运营
		/// </summary>
		/// <param name="userBuilder"></param>
		public void OperationBuildingFabricate(UserBuilderUnlock userBuilder)
		{
			if (!baseBuildingDate.isHaveSynthesis)
			{
				return;
			}
            // A new cycle begins whenever none is running: timer at 0, bar shown and reset.
            if (!isOperation && baseBuildingDate.isHaveSynthesis)
			{
				isOperation = true;
				OperationTime = 0;
				fabricateTime.gameObject.SetActive(true);
				fabricateTimeValue.fillAmount = 0;
			}
			// No time accrues once curCount reaches 99999999.
			if (isOperation && userBuilder.curCount < 99999999)
			{
				// Each call adds deltaTime times wordSpeed, and fabricateTime is in milliseconds.
				// With 5000 and wordSpeed 1, after 2.5 s fabricateSpeed is 0.5 and the bar shows
				// 0.5, draining from 1 toward 0.
				this.OperationTime += Time.deltaTime * UIWorldComponent.Instance.wordSpeed;
				var fabricateSpeed = OperationTime /((float)userBuilder.fabricateTime/1000.0f);
				fabricateTimeValue.fillAmount = 1 - fabricateSpeed;
				// At completion the cycle ends, curCount grows by one, and an open
				// UIOperationBuilding window showing this building refreshes its count; the next
				// call starts a fresh cycle.
				if (fabricateSpeed >= 1.0f)
				{
					isOperation = false;
					fabricateTime.gameObject.SetActive(false);
					userBuilder.curCount++;
					var ui = UIComponent.Instance.Get("UIOperationBuilding");
					if (ui != null)
					{
						var operationBuildingCom = ui.GetComponent<UIOperationBuildingComponent>();
						if (operationBuildingCom != null && operationBuildingCom.curBuildingId == userBuilder.lId)
						{
							operationBuildingCom.CurCountUpdate();
						}	
					}
				}
			}

			// While fewer visitors are sent than curSaleCount, the first queued visitor id not yet
			// in isOperationBuy is told to come buy here. The return limits this to one visitor
			// per call.
			if (isOperationBuy.Count < userBuilder.curSaleCount)
			{
				if (UIWorldComponent.Instance.operationBuyQueue.TryGetValue(lBaseUnlockBuildId, out var playQueue))
				{
					if (playQueue.Count > 0)
					{
						for (int i = 0; i < playQueue.Count; i++)
						{
							if (!isOperationBuy.Contains(playQueue[i]))
							{
								PlayerComponent.Instance.Get(playQueue[i]).GetComponent<GameWorldVisitorComponent>().moveComponent.OperationBuySet(this.lBaseUnlockBuildId);
								return;
							}
						}
					}	
				}
				
			}
		}

		public void SellDataAdd(string addCount)
		{
		}

		public void UpSellData()
		{
		}
		#region 数据
		#endregion
	}
}
