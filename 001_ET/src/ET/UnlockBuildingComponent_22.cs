/*
 * Building 22 is a guard tower whose guard, a DragonBones armature under "guard", runs a
 * self-driving loop of tweens, FindPath callbacks and timers. Once the building is unlocked,
 * Archery walks the guard to archeryPos, and Reales idles or shoots there until guardAttackTimes
 * is positive. The guard then patrols guardPosList through FindSelfMovePos and SelfMove. When the
 * mammonId player exists, SelfMove sets isGuardFindPig and stops, and Update polls that player
 * about once a second to start GuardStartAction, which chases and attacks. Each attack asks the
 * server through GuardAttackOnce to spend one attack count.
 */
using System;
using ClientProtocol;
using DG.Tweening;
using DragonBones;
using UnityEngine;
using UnityEngine.UI;


namespace ET
{
	public class UnlockBuildingComponent_22 : BaseUnlockBuilding
	{
		
		/// <summary>
		/// Parent of the guard's Armature; every guard tween and path moves this transform.
		/// </summary>
		private UnityEngine.Transform guardTransform;
		private Vector3   archeryPos;

		/// <summary>
		/// 是否正在发起攻击
		/// </summary>
		private bool isAttackPig = false;

		//守卫是否发现猪
		private bool isGuardFindPig = false;

		/// <summary>
		/// Last player fetched by mammonId in Update; GuardStartAction treats null or a destroyed
		/// GameObject as no target.
		/// </summary>
		private Player curWidePig;
		
		public void Awake(Action<BaseUnlockBuilding> callback)
		{
			onUnlockBuildingClick = callback;
			FindComponent();
			RegComponentEvent();
		}

		

		void FindComponent()
		{
		    //基础建筑表的ID
		    lBaseUnlockBuildId = 22;

		    transform = GetParent<World>().GameObject.transform;
		    buildingTransform = transform.Find("UnlockBuilding");
		    target = transform.Find("target");


		    rawOrSellPlace = transform.Find("rawOrSellPlace");
		    productsPlace = transform.Find("productsPlace");


		    selfButton = transform.Find("UnlockBuilding/buildingCanvas/Button").GetComponent<ToMinButton>();
		    buildingImg = transform.Find("UnlockBuilding/buildingCanvas/buildingIcon");

		    nullImg = selfButton.transform.Find("nullImg");
		    curStage = nullImg.transform.Find("curStage");
		    stageValueImg = curStage.Find("Canva/stageIcon/stageBg/stageValueImg").GetComponent<Image>();
		    stageValueText = curStage.Find("Canva/stageIcon/stageBg/stageValueText").GetComponent<Text>();

		    baseBuildingDate = SingleInstance<Cache>.Instance.baseData.ListBaseBuilderUnlock.Find(t => t.lId == lBaseUnlockBuildId);
		   
		    fabricateTime = buildingImg.transform.Find("fabricateTime");
		    fabricateTimeValue = fabricateTime.Find("value").GetComponent<Image>();

		    OperationBtn = buildingImg.GetComponent<Button>();

		    isOperation = false;

		    unlockNeedUserLevel = nullImg.transform.Find("lockNeed/userLevel").GetComponent<Text>();
		    unlockNeedBuilding = nullImg.transform.Find("lockNeed/building").GetComponent<Text>();

		    unlockNeedUserLevel.text = baseBuildingDate.unlockUserLevel + "级";
		    unlockNeedBuilding.text = baseBuildingDate.unlockLastBuildingLevel.ToString();
			
			
			
			// The guard references are resolved before the unlock check below.
			// SelfBuildingUnlockSet in this class dereferences guardTransform, so any path from
			// BuildingUnlockSet into it needs them assigned first.
			worker = transform.Find("guard/Armature").GetComponent<UnityArmatureComponent>();
			guardTransform = worker.transform.parent;
			archeryPos = transform.Find("archeryPos").localPosition;

			var userBuildUnlock = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t => t.lId == lBaseUnlockBuildId);
			BuildingUnlockSet(userBuildUnlock != null);
		}
		
		/// <summary>
		/// Starts a clip only when its name differs from the last one played, so repeated "走路"
		/// calls don't restart the walk. The same name with a new times count is not replayed
		/// either.
		/// </summary>
		private void PlayAnim(string name, int times = -1)
		{
			if (worker.anim.lastAnimationName != name)
			{
				worker.anim.Play(name, times);
			}
		}
		
		//建筑的自定义设置
	    public override void SelfBuildingUnlockSet()
	    {
		    var userBuildUnlock = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t => t.lId == lBaseUnlockBuildId);
			
		    if (userBuildUnlock != null)
		    {
			    guardTransform.gameObject.SetActive(true);
			   Archery();

		    }
		    else
		    {
			    guardTransform.gameObject.SetActive(false);
		    }
	    }

	    /// <summary>
	    /// 守卫箭塔射箭
	    /// </summary>
	    private void Archery()
	    {
		    // Clears any tween left on the guard, so an earlier move can't finish later and fire
		    // its own callback.
		    guardTransform.DOKill();
			    
			    PlayAnim("走路");
				// FindPath first brings the guard to target. The callback then faces archeryPos
				// and tweens there over distance/100 seconds, e.g. 250 units take 2.5 s, before
				// Reales starts.
				FindPath(guardTransform, worker, target.localPosition, () =>
				{
					if (guardTransform.localPosition.x < archeryPos.x)
					{
						worker.SetFlipX(false);
					}
					else
					{
						worker.SetFlipX(true);
					}
                                    
					  guardTransform.DOKill();
                    
					  guardTransform.DOLocalMove(archeryPos,  Vector3.Distance(guardTransform.localPosition,archeryPos) /100 ).OnComplete(() =>
					  {

						  Reales();
					  });
				});
		       
                
	    }

	    
	    /// <summary>
	    /// Index into guardPosList of the next patrol point. FindSelfMovePos sets it to one past
	    /// the nearest point, and SelfMove wraps it to 0.
	    /// </summary>
	    private int nextPos = 1;
	   
	    /// <summary>
	    /// 箭塔守卫放松自己
	    /// </summary>
		private async void Reales()
		{
			int releaseTimes = RandomHelper.Rand(10, 20);
			int animType = RandomHelper.Rand(0, 1);
			
			worker.SetFlipX(false);
			
			//1 播放待机动画
			if (animType == 0)
			{
				PlayAnim("待机");
                
				await TimerComponent.Instance.WaitAsync(5000);
				
			}
			else
			{
				PlayAnim("射箭", releaseTimes);
				// totalTime is in seconds, so a 1.2 s clip becomes a 1200 ms wait.
				await TimerComponent.Instance.WaitAsync((long)(worker.anim.Play("射箭", releaseTimes).totalTime * 1000));
			}

			// The guard leaves the tower only once attack counts exist; otherwise it calls itself
			// again. Each round awaits first, so these calls don't pile up on the stack.
			if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.guardAttackTimes > 0)
			{
				FindSelfMovePos();
			}
			else
				Reales();
			
		}
		
		/// <summary>
		/// 开始守卫行动
		/// </summary>
		private void GuardStartAction()
		{
			if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.guardAttackTimes <= 0)
			{ //没有防御次数，返回箭塔固定动作
				isGuardFindPig = false;
				FindSelfMovePos();
				return;
			}

			if (curWidePig == null || curWidePig.GameObject == null)
			{
				//没有财神 返回箭塔
				isGuardFindPig = false;
				FindSelfMovePos();
				return;
			}
				
			// Kept true during the chase so that Update can re-enter here; DOKill below drops the
			// running tween before the new path starts.
			isGuardFindPig = true;
				
			// Aims 50 units below the target. A gap over 100 means chase; otherwise the guard
			// attacks at once.
			var PigPos = curWidePig.GameObject.transform.localPosition + new Vector3(0,-50,0);

			if (Vector3.Distance(PigPos, guardTransform.localPosition) > 100)
			{ //没有跟到猪进行追赶
				 PlayAnim("走路");
				guardTransform.DOKill();
				// The callback compares against PigPos captured when the chase began. If the guard
				// is still more than 100 away it retries, within 100 it attacks, and if the target
				// has vanished it returns to patrol.
				FindPath(guardTransform,worker,PigPos,() =>
				{
					if (curWidePig != null && curWidePig.GameObject != null)
					{
						if (Vector3.Distance(PigPos, guardTransform.localPosition) > 100)
						{
							GuardStartAction();
							return;
						}
						else
						{
							//gongji
							isGuardFindPig = false;
							GuardAttackAction();
						}
					}
					else
					{   //追赶失败，返回箭塔
						isGuardFindPig = false;
						FindSelfMovePos();
						return;
					}
				},2f);
			}
			else
			{//追上猪 攻击
				isGuardFindPig = false;
				GuardAttackAction();
			}
		}

		/// <summary>
		/// 守卫攻击一次
		/// </summary>
		private void GuardAttackAction()
		{

			var widePig = PlayerComponent.Instance.Get(UIMainCompent.Instance.mammonId);

			if (widePig == null || widePig.GameObject == null)
			{
				FindSelfMovePos();
				return;
			}
				
			var PigPos = widePig.GameObject.transform.localPosition;

			// Stands 50 units beside the target on the guard's side and 50 below: a guard left of
			// a target at x 300 heads for x 250.
			if (guardTransform.localPosition.x < PigPos.x)
			{
				PigPos = PigPos + new Vector3(-50, -50, 0);
				worker.SetFlipX(false);
			}
			else
			{
				PigPos = PigPos + new Vector3(50, -50, 0);
				worker.SetFlipX(true);
			}

			// The attack clip's length is split: half for the approach tween, half as a wait after
			// it.
			var attasktTime = worker.anim.Play("攻击", 1).totalTime;

			guardTransform.DOKill();
			guardTransform.DOLocalMove(PigPos, attasktTime / 2).OnComplete(async () =>
			{
				if (widePig != null && widePig.GameObject != null)
				{
					//计算猪坐标
					PigPos = widePig.GameObject.transform.localPosition;

					if (guardTransform.localPosition.x < PigPos.x)
					{
						PigPos = PigPos + new Vector3(-50, -50, 0);
					}
					else
					{
						PigPos = PigPos + new Vector3(50, -50, 0);
					}

					// Snaps to the target's new spot, since the target may have moved during the
					// approach.
					guardTransform.localPosition = PigPos;
				}

				//请求攻击
				await TimerComponent.Instance.WaitAsync((long) (attasktTime * 1000 / 2));
				UIWorldComponent.Instance.guardAttackPig?.Invoke();
				GuardAttackOnce();
				//播放待机动画
				var time = worker.anim.Play("待机", 1).totalTime;
				 
				await TimerComponent.Instance.WaitAsync((long) ( time * 1000));
				 
				// The attack loop repeats through GuardStartAction, which stops once the counts or
				// the target are gone.
				GuardStartAction();
			});

		}

		void GuardAttackOnce()
		{
			// guardAttackTimes is lowered only when a 200 reply arrives, by the reply's nCount, so
			// checks made before then still see the old count.
			CurrencyTypeAndCount CTAC = new CurrencyTypeAndCount();
			CTAC.type = ConsumptionType.自动攻击次数;
			CTAC.nCount = 1;
			SingleInstance<Handler>.Instance.GameRequest(Protocol.GameCmd.Cmd_UseCurrency, CTAC, message => 
			{
				if (message.code == 400)
				{ //400 代表请求错误
					// On a 400 reply the text it carries is shown for 1.5 s; codes other than 200
					// and 400 are ignored.
					PromotBox.Show(message.Get<string>(), 1.5f);
					return;
				}
				else if(message.code == 200)
				{
					CurrencyTypeAndCount currencyTypeAndCount = message.Get<CurrencyTypeAndCount>();
					if (currencyTypeAndCount.type == ConsumptionType.自动攻击次数)
					{
						SingleInstance<Cache>.Instance.userInfoCache.userInfo.guardAttackTimes -= currencyTypeAndCount.nCount;
					}
				}
			});
		}
		
		/// <summary>
		/// 守卫塔定点移动
		/// </summary>
		private void SelfMove()
		{
			// Past the last point the patrol wraps to 0; with no counts left, the guard returns to
			// the tower through Archery.
			if (nextPos >= UIWorldComponent.Instance.guardPosList.Count)
			{
				nextPos = 0;

				if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.guardAttackTimes <= 0)
				{
					Archery();
					return;
				}

			}


			guardTransform.DOKill();
			
			// With a target present and counts left, the patrol stops with no tween running, and
			// polling passes to Update.
			if (PlayerComponent.Instance.Get(UIMainCompent.Instance.mammonId) != null && SingleInstance<Cache>.Instance.userInfoCache.userInfo.guardAttackTimes > 0)
			{
				isGuardFindPig = true;
				return;
			}

		   Vector3 targetV3 = UIWorldComponent.Instance.guardPosList[nextPos];
		
			
			if (guardTransform.localPosition.x < targetV3.x)
			{
				worker.SetFlipX(false);
			}
			else
			{
				worker.SetFlipX(true);
			}
			
			PlayAnim("走路",-1);
			
			// The tween lasts distance times 0.005 seconds, e.g. 400 units take 2 s; on arrival
			// the index advances and the next leg starts.
			guardTransform.DOLocalMove(targetV3,Vector3.Distance(guardTransform.localPosition,targetV3) * 0.005f).OnComplete(() =>
			{
				
				nextPos += 1;
				SelfMove();
			});

		}

		/// <summary>
		/// 获取距离防守者塔最近的点
		/// </summary>
		private void FindSelfMovePos()
		{

			guardTransform.DOKill();
			
			var pos = guardTransform.localPosition;//当前位置
			
			var posList = UIWorldComponent.Instance.guardPosList;//位置列表

			int posIndex = 0;

			// Nearest-point scan seeded with index 0, so the list must be non-empty. On a tie the
			// lower index wins, since only a strictly smaller distance replaces it.
			Vector3 findPos = posList[0];//查找到的距离最近的位置
			var distance  = Vector3.Distance(pos, posList[0]);
			
			for (int i = 1; i < posList.Count; i++)
			{

				float currentDis = Vector3.Distance(pos, posList[i]);

				if (currentDis < distance)
				{
					posIndex = i;
					distance = currentDis;
					findPos = posList[i];
				}
				
			}
			 
			
				
			nextPos = posIndex + 1;
			
			if (guardTransform.localPosition.x < findPos.x)
			{
				worker.SetFlipX(false);
			}
			else
			{
				worker.SetFlipX(true);
			}
			
			PlayAnim("走路");
			

			FindPath(guardTransform, worker, findPos, () =>
			{
				SelfMove();
			},1);
			
			

		}

		//初始化设置
		void InitSet()
		{
			if (rawOrSellPlace.childCount > 0)
			{
				for (int i = 0; i < rawOrSellPlace.childCount; i++)
				{
					rawOrSellPlace.GetChild(i).gameObject.SetActive(false);
				}
			}

			if (productsPlace.childCount > 0)
			{
				for (int i = 0; i < productsPlace.childCount; i++)
				{
					productsPlace.GetChild(i).gameObject.SetActive(false);
				}
			}
		}

		void RegComponentEvent()
		{
			selfButton.onClick.AddListener(OnUnlockBuildingClick);
			OperationBtn.onClick.AddListener(OnUnlockBuildingClick);
		}

		public override void OnUnlockBuildingClick()
		{
			onUnlockBuildingClick?.Invoke(this);
		}
		
		/// <summary>
		/// -1 means no reading yet, so the next check counts as a first sighting.
		/// </summary>
		private float lastDis = -1;
		
		/// <summary>
		/// Seconds since the last check; the first polling frame pushes it past 1 and checks at
		/// once.
		/// </summary>
		private float fTime = 1;
	
      public void Update()
      {
	      //守卫检测财神状态
	      if (isGuardFindPig)
	      {
		      fTime += Time.deltaTime;
		      if (fTime > 1)
		      {
			      fTime = 0;
			      curWidePig = PlayerComponent.Instance.Get(UIMainCompent.Instance.mammonId);
			      
			      if (curWidePig == null || curWidePig.GameObject == null)
			      {
				      lastDis = -1;
				      isGuardFindPig = false;
				      return;
			      }
			      
			      //求距离
			      var currDis = Vector3.Distance(guardTransform.localPosition, curWidePig.GameObject.transform.localPosition);

			      // The first reading always starts GuardStartAction. Later readings restart it
			      // only when the target moved away while still within 1000 units: 300 then 450
			      // triggers, 450 then 300 does not.
			      if (lastDis < 0)
			      {
				      //第一次找到财神赋值
				      lastDis = currDis;
				      GuardStartAction();
			      }else if (lastDis < currDis && currDis < 1000)
			      {  //发起攻击
				      
				      GuardStartAction();
			      }

			      lastDis = currDis;
		      }
	      }
	      else
	      {
		      // While no pig is sought, the next search checks at once and takes a fresh distance.
		      fTime = 2f;
		      lastDis = -1;
	      }
      }
	}
	
	


}
