/*
 * Drives one building's management panel and picks its layout in Show from the cached base record
 * and the user's record for that building id. The layouts are a locked unlock screen, a goods shop
 * with profit, production and sell upgrades and a goods carousel, a statue wish-task list for id
 * 16, or a plain level/progress view. Every server action (upgrade, building unlock, goods
 * research, wish tasks) goes through Handler.GameRequest. Code 400 shows the returned message, and
 * code 200 writes the result into the shared Cache before the matching refresh method redraws the
 * UI. RegComponentEvent wires the fixed buttons and Show sets the current building, so both must
 * run before any refresh. Afterwards Update moves the goods carousel toward its selected item each
 * frame and repeats an upgrade click while one of those buttons stays pressed.
 */
using System.Collections.Generic;
using ClientProtocol;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
	/// <summary>
	/// Entity holding the panel's widget references and the state of the building on display; no
	/// widget field is assigned in this class, so all must be set before RegComponentEvent or Show
	/// runs.
	/// </summary>
	public class UIOperationBuildingComponent : Entity
	{
		public Transform transform;
		public CanvasGroup cg;
		public RectTransform content;

		/// <summary>
		/// Root objects of the three non-statue layouts; UpdateInfo, LockContentUpdateInfo and
		/// UnsellContentUpdateInfo each set their own root active.
		/// </summary>
		public Transform unlockContent;
		public Transform lockContent;
		public Transform unsellConten;

		public Text titleTex;
		public Text sellName;

		public Text curCount;
		public Text curPrice;

		public Text sellDetail;

		public Image sellIcon;
		public Text sellBuildingLevel;
		/// <summary>
		/// Fill amount is curExperiece divided by the experience of the building's current level
		/// row, and sellExpProgressEffect slides across 150 units, from -75 at empty to 75 at full.
		/// </summary>
		public Image sellBuildingExpProgress;
		public Transform sellExpProgressEffect;
		public DragonBones.UnityArmatureComponent sellEffectAnim;

		/// <summary>
		/// Profit group: level label, silver cost label, button, and a floating "+price" text whose
		/// CanvasGroup fades after a successful upgrade.
		/// </summary>
		public Text profitLevel;
		public Text profitUpNeed;
		public Button profitUpBtn;
		public CanvasGroup profitUpgrandeEffect;
		public Text profitUpValue;
		public DragonBones.UnityArmatureComponent profitUpgrandeBgAnimEffect;
		public DragonBones.UnityArmatureComponent profitUpgrandeAnimEffect;

		/// <summary>
		/// Production group; productivityTime shows fabricateTime converted from milliseconds to
		/// seconds.
		/// </summary>
		public Text productivityLevel;
		public Text productivityTime;
		public Text productivityUpNeed;
		public Text productivityProgressValue;
		public Image productivityProgress;
		public Button productivityUpBtn;
		public CanvasGroup productivityUpgrandeEffect;
		public Text productivityUpValue;
		public DragonBones.UnityArmatureComponent productiviUpgrandeBgAnimEffect;
		public DragonBones.UnityArmatureComponent productiviUpgrandeAnimEffect;

		/// <summary>
		/// Sell group; sellTime shows the record's sellTime converted from milliseconds to seconds.
		/// </summary>
		public Text sellLevel;
		public Text sellTime;
		public Text sellUpNeed;
		public Text sellProgressValue;
		public Image sellProgress;
		public Button sellUpBtn;
		public CanvasGroup sellUpgrandeEffect;
		public Text sellUpValue;
		public DragonBones.UnityArmatureComponent sellUpgrandeBgAnimEffect;
		public DragonBones.UnityArmatureComponent sellUpgrandeAnimEffect;

		public Transform sellItemList;
		public Transform sellItemParent;

		public Button sellItemUnlcokBtn;
		public Text btnTxt;
		public Text starsValue;
		public Text curStar;

		/// <summary>
		/// Carousel scroll position in 0..1; item i is centred when the value equals SellItem_x[i].
		/// </summary>
		public Scrollbar SellItemBar;
		/// <summary>
		/// When true, ShowSellItemPlanel rebuilds the goods list; Show sets it true and a completed
		/// rebuild clears it, and SellItemEffect does nothing while it is set.
		/// </summary>
		private bool isChangeBuilding = true;
		/// <summary>
		/// Goods item components in config order, so index i matches sellGoods[i] and
		/// SellItem_x[i].
		/// </summary>
		private List<UIOperationSellItemComponent> sellItemComList = new List<UIOperationSellItemComponent>();
		/// <summary>
		/// Pixel scale for carousel offsets, reset to count × 207 on each rebuild; an item's x is
		/// -(bar value − SellItem_x[i]) × Distance, so with 5 items (Distance 1035, gap 0.25) item
		/// 2 sits at 517.5 while the bar is at 0.
		/// </summary>
		float Distance = 1080f;
		/// <summary>
		/// Normalized bar position of each item, i × distance.
		/// </summary>
		List<float> SellItem_x = new List<float>();

		public Button sellItemNextBtn;
		public Button sellItemLastBtn;

		public Button closeBtn;

		public Text lockTitle;
		public Text userLevel;
		public Text userLevelText;
		public Text lastBuildingLevel;
		public Text needSilvel;
		public Button UnlockBtn;

		public Button lockCloseBtn;

		public Button buildingRatingUnEnoughtBtn;
		public Button userLevelUnEnoughBtn;

		public Transform unReward;
		public Transform rewardParent;

		public Text unsellTitle;

		public Text unsellBuilderName;
		public Text unsellLevel;
		public Text unsellUpNeed;
		public Text popularity;
		public Text addNum;
		public Text unSellDetail;

		public Image unsellBuilderIcon;

		public Image unsellProgress;
		public Transform unsellExpProgressEffect;
		public Transform unsellData;
		public DragonBones.UnityArmatureComponent unsellEffectAnim;

		public Button unsellUpBtn;

		public Button unsellCloseBtn;

		public Button sellNextBtn;
		public Button sellLastBtn;

		public Button unSellNextBtn;
		public Button unSellLastBtn;

		public Button lockNextBtn;
		public Button lockLastBtn;

		public Transform lessTip;
		public Button ToInSynthesisBtn;
		public Button lessTipCloseBtn;
		public Image lessTipIcon;
		public Text lessTipName;
		public Text needStar;

		public Transform StatueContent;
		public Transform statueWishTaskParent;

		public Button statueCloseBtn;
		public Button statueNextBtn;
		public Button statueLastBtn;
		public Button flushedBtn;
		public Transform videoIcon;
		public Transform flushedIcon;

		public UISCTransformAnimCompent animCom;

		/// <summary>
		/// Id of the building on display; only Show assigns it, so every request and lookup below
		/// targets the last shown building.
		/// </summary>
		public long curBuildingId;
		/// <summary>
		/// The player's record for the building; null means it is still locked, which makes Show
		/// choose the lock layout.
		/// </summary>
		ClientProtocol.UserBuilderUnlock curUserBuildingDate;

		/// <summary>
		/// Static configuration for the building: name, costs multiplier, unlock requirements, next
		/// building link, rewards.
		/// </summary>
		ClientProtocol.BaseBuilderUnlock curBaseBuilding;

		/// <summary>
		/// Gates Update; Show sets it true only for buildings with isHaveSynthesis and false for
		/// locked ones.
		/// </summary>
		bool isUpdate = false;
		/// <summary>
		/// Set after a successful research so the next UpdateInfo rebuilds the carousel.
		/// </summary>
		bool isUpUnlcokDate = false;

		/// <summary>
		/// Becomes true on the first Show; CurCountUpdate skips until then.
		/// </summary>
		bool isFinishSetDate = false;

		/// <summary>
		/// Normalized gap between neighbouring items, 1 / (count − 1); with 5 items it is 0.25.
		/// </summary>
		float distance;
		float time;
		/// <summary>
		/// Bar value the carousel eases toward when no pointer is held.
		/// </summary>
		float target;
		int selectIndex;
		/// <summary>
		/// Index used by the next/previous goods buttons wired in PointUp.
		/// </summary>
		int lastSelectIndex;

		/// <summary>
		/// Wish-task items currently displayed; Close and UpdateStatueInfo remove them before
		/// rebuilding.
		/// </summary>
		List<UIStatueWishTaskItemComponent> statueWishTaskList;

		/// <summary>
		/// Request lock so only one upgrade request is in flight; every local rejection and the 400
		/// and 200 handlers clear it.
		/// </summary>
		bool isOnUpgradeBtnClick = false;
		/// <summary>
		/// Seconds an upgrade button has stayed scaled below 1 (held), used by Update for
		/// hold-to-repeat.
		/// </summary>
		float fTime;
		/// <summary>
		/// Time since the last repeated click during a hold; a repeat fires each time it passes 0.1
		/// s.
		/// </summary>
		float clickTime;

		/// <summary>
		/// Attaches all fixed button listeners; call once, since each call adds another copy of
		/// every listener.
		/// </summary>
		public void RegComponentEvent()
		{
			profitUpBtn.onClick.AddListener(() =>
			{
				OnUpGradeBtnClcik(ClientProtocol.OperationBuildingUpGradeKind.利润);
			});
			productivityUpBtn.onClick.AddListener(() =>
			{
				// While guideStep is 1008 the production and sell upgrades, the close button and
				// the sell layout's next/previous buttons ignore taps, whereas profit upgrade
				// stays active.
				if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.guideStep == 1008)
				{
					return;
				}

				OnUpGradeBtnClcik(ClientProtocol.OperationBuildingUpGradeKind.生产);
			});
			sellUpBtn.onClick.AddListener(() =>
			{
				if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.guideStep == 1008)
				{
					return;
				}

				OnUpGradeBtnClcik(ClientProtocol.OperationBuildingUpGradeKind.出售);
			});
			// The non-shop upgrade sends the profit kind; UnsellContentUpdateInfo prices it from
			// the profit level row's attractVisitorsUpgradeNeed.
			unsellUpBtn.onClick.AddListener(() =>
			{
				OnUpGradeBtnClcik(ClientProtocol.OperationBuildingUpGradeKind.利润);
			});
			closeBtn.onClick.AddListener(() =>
			{
				if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.guideStep == 1008)
				{
					return;
				}
				UIOperationBuildingFactory.Hide();
			});
			lockCloseBtn.onClick.AddListener(UIOperationBuildingFactory.Hide);
			unsellCloseBtn.onClick.AddListener(UIOperationBuildingFactory.Hide);

			SellItemBarRegEvent();

			sellNextBtn.onClick.AddListener(() =>
			{
				if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.guideStep == 1008)
				{
					return;
				}
				NextBuilding();
			});
			// The next/previous buttons of the unsell, lock and statue layouts have no guide-step
			// check.
			unSellNextBtn.onClick.AddListener(NextBuilding);
			lockNextBtn.onClick.AddListener(NextBuilding);
			statueNextBtn.onClick.AddListener(NextBuilding);

			sellLastBtn.onClick.AddListener(() =>
			{
				if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.guideStep == 1008)
				{
					return;
				}
				LastBuilding();
			});
			unSellLastBtn.onClick.AddListener(LastBuilding);
			lockLastBtn.onClick.AddListener(LastBuilding);
			statueLastBtn.onClick.AddListener(LastBuilding);

			// Tapping the tip's own backdrop or its close button both hide the star-shortage tip.
			lessTip.GetComponent<Button>().onClick.AddListener(() =>
			{
				lessTip.gameObject.SetActive(false);
			});
			lessTipCloseBtn.onClick.AddListener(() =>
			{
				lessTip.gameObject.SetActive(false);
			});
			// Always hides this panel, but switches to the synthesis screen only when the main UI
			// reports isInWorld.
			ToInSynthesisBtn.onClick.AddListener(() =>
			{
				UIOperationBuildingFactory.Hide();

				if (UIMainCompent.Instance.isInWorld == true)
				{
					UIHandoff.Show(() =>
					{
						UISynthesisFactory.Show();
					});
					UIMainCompent.Instance.CurUserInSet(CurUserIn.合成);
				}
			});

			statueCloseBtn.onClick.AddListener(() =>
			{
				UIOperationBuildingFactory.Hide();
			});
		}

		/// <summary>
		/// Removes the wish-task items at once, then plays the close animation; the panel is
		/// deactivated only when the animation completes.
		/// </summary>
		public void Close()
		{
			//关闭前先移除掉任务item，防止在播放关闭动画期间服务器刷新任务造成bug
			if (statueWishTaskList != null && statueWishTaskList.Count > 0)
			{
				foreach (UIStatueWishTaskItemComponent item in statueWishTaskList)
				{
					item.RemoveSelf();
				}
				statueWishTaskList.Clear();
			}

			// interactable is turned off in the completion callback, so during the 0.5 s animation
			// the panel is still active.
			animCom.CloseAnimation(transform.GetChild(0).transform, () =>
			{
				cg.interactable = false;
				transform.gameObject.SetActive(false);
			}, UISCTransformAnimCompent.AnimType.BottomInOut, 0.5f);
		}

		/// <summary>
		/// Loads the records for the id, fills the matching layout, then animates in; guide flows
		/// and the ShowEndAction hint start only after the animation ends.
		/// </summary>
		public void Show(long buildingId, OperationBuildingShowActionType ShowEndAction)
		{
			transform.gameObject.SetActive(true);
			cg.alpha = 0;
			cg.interactable = false;

			// Requests for building 7 open building 6's panel; UnlcokBuilcing likewise unlocks 7
			// together with 6.
			if (buildingId == 7)
			{
				buildingId = 6;
			}

			curBuildingId = buildingId;
			// Both lookups return null when the id is absent; when the user record exists,
			// curBaseBuilding is used without a check, so the base list must contain every
			// unlocked id.
			curBaseBuilding = SingleInstance<Cache>.Instance.baseData.ListBaseBuilderUnlock.Find(t => t.lId == curBuildingId);
			curUserBuildingDate = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t => t.lId == curBuildingId);

			// Setting isChangeBuilding forces the carousel rebuild even when the same building is
			// shown again.
			isFinishSetDate = true;
			isChangeBuilding = true;
			// Order of choice: locked → lock layout; isHaveSynthesis → shop layout with Update
			// enabled; id 16 → statue layout; otherwise the unsell layout.
			if (curUserBuildingDate != null)
			{
				if (curBaseBuilding.isHaveSynthesis == true)
				{
					isUpdate = true;
					UpdateInfo();
				}
				else if (curBaseBuilding.lId == 16)
				{
					statueWishTaskList = new List<UIStatueWishTaskItemComponent>();
					UpdateStatueInfo();
				}
				else
				{
					UnsellContentUpdateInfo();
				}
			}
			else
			{
				isUpdate = false;
				LockContentUpdateInfo();
			}
			// Alpha goes to 1 only after the content is filled, but input stays disabled until the
			// show animation's callback.
			cg.alpha = 1;
			// In this callback the guide branches form one else-if chain, so at most one guide
			// flow starts; the ShowEndAction switch below runs regardless.
			animCom.ShowAnimation(transform.GetChild(0).transform, () =>
			{
				cg.interactable = true;

				// Locked building 2: the guide taps UnlockBtn for the player, then advances
				// guideStep and resumes the main guide.
				if (curUserBuildingDate == null && curBuildingId == 2)
				{
					//解锁商店指引
					UIStatusbarCompent.Instance.GuideMaskShow(UnlockBtn.transform, false, false);
					UIGuide.Show(0, UnlockBtn.transform, false, "点击解锁", () =>
					{
						UIMainCompent.Instance.isShuiDaoJieShuo = false;
						UnlockBtn.onClick.Invoke();
						SingleInstance<Cache>.Instance.userInfoCache.userInfo.guideStep++;
						UIMainCompent.Instance.MainGuide();
					}, GuideRoleTansform.top, GuideRoleType.role).Coroutine();
				}
				else if (curUserBuildingDate == null && UIMainCompent.Instance.MuWuUnlockGuide == true && curBuildingId == 14)
				{ //木屋解锁后引导
					UIMainCompent.Instance.MuWuUnlockGuide = false;
					UIStatusbarCompent.Instance.GuideMaskShow(UnlockBtn.transform, false, false);
					UIGuide.Show(0, UnlockBtn.transform, false, "点击解锁", () =>
					{
						UnlockBtn.onClick.Invoke();
						// After the unlock the camera moves to building 14's world object and the
						// guide points at its world button; listUnlockBuilding must contain id 14
						// or these Find calls yield null.
						UIWorldComponent.Instance.CameraViewMove(UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == 14).buildingTransform.localPosition, () =>
						{
							UIStatusbarCompent.Instance.GuideMaskShow(UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == 14).selfButton.transform, true, false);
							UIGuide.Show(0, UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == 14).selfButton.transform, true, "进入管理处界面", () =>
							{
								UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == 14).selfButton.onClick.Invoke();
								UIStatusbarCompent.Instance.GuideMaskHide();
							}, GuideRoleTansform.top, GuideRoleType.role).Coroutine();
						}, 1);
					}, GuideRoleTansform.top, GuideRoleType.role).Coroutine();
				}
				else if (curUserBuildingDate != null && curBuildingId == 2)
				{ //商店解锁后引导
					// guideStep 1008 runs a long chained flow: research goods, two role lines,
					// advance and save guideStep, close the panel, reveal the rating feature, open
					// the rating list and finally the main task list.
					if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.guideStep == 1008)
					{
						UIStatusbarCompent.Instance.GuideMaskShow(sellItemUnlcokBtn.transform, false, false);
						UIGuide.Show(0, sellItemUnlcokBtn.transform, false, "点击研发", () =>
						{
							sellItemUnlcokBtn.onClick.Invoke();
							UIStatusbarCompent.Instance.GuideMaskShow(null, false, false);
							UIGuide.ShowRole("有商品了，终于能让村民吃饱喝足了", GuideRoleTansform.bottom, () =>
						{
							UIStatusbarCompent.Instance.GuideMaskShow(profitUpBtn.transform.parent.parent, false, false);
							UIGuide.ShowRole("还不错嘛，挺有经营村庄的潜力。不过现在店铺里的货物<color=\"#FF0000\">等级和生产销售</color>也会影响到收入", GuideRoleTansform.bottom, () =>
						{
							SingleInstance<Cache>.Instance.userInfoCache.userInfo.guideStep++;
							UIMainCompent.Instance.SaveGuideStep();
							UIStatusbarCompent.Instance.GuideMaskShow(closeBtn.transform, false, false);
							UIGuide.Show(0, closeBtn.transform, false, "关闭商店界面", () =>
							{
								UIOperationBuildingFactory.Hide();
								UIStatusbarCompent.Instance.GuideMaskHide();
								// UnlockFunctionShow receives the fly-in animation as its
								// callback; the guide issued right after points at functionBtn,
								// and its tap invokes functionBtn's click.
								UIStatusbarCompent.Instance.UnlockFunctionShow(SingleInstance<AtlasCache>.Instance.Get(AtlasType.MainAdd_tex).GetSprite("ZJM_tb_041"), () =>
								{
									// functionBtn shrinks by one unit of scale while flying to
									// ratingBtn over 0.5 s with InBack; on arrival ratingBtn is
									// shown from scale 0 and pops to 1 with OutElastic.
									UIStatusbarCompent.Instance.functionBtn.transform.DOBlendableScaleBy(-Vector3.one, 0.5f);
									UIStatusbarCompent.Instance.functionBtn.transform.DOMove(UIMainCompent.Instance.ratingBtn.transform.position, 0.5f).SetEase(Ease.InBack).OnComplete(() =>
									{
										UIMainCompent.Instance.ratingBtn.gameObject.SetActive(true);
										UIMainCompent.Instance.ratingBtn.transform.localScale = Vector3.zero;
										UIMainCompent.Instance.ratingBtn.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutElastic);

										UIStatusbarCompent.Instance.UnlockFunctionHide();
										UIStatusbarCompent.Instance.GuideMaskShow(UIMainCompent.Instance.ratingBtn.transform, false, false);
										UIGuide.Show(0, UIMainCompent.Instance.ratingBtn.transform, false, "点击查看", () =>
									{
										UIRatingFactory.Show(() =>
										{
											// The rating window is fetched by name after it opens
											// so the guide can target its first rating item.
											UIRatingComponent com = UIComponentSystem.Get(UIComponent.Instance, "UIRating").GetComponent<UIRatingComponent>();
											UIStatusbarCompent.Instance.GuideMaskShow(com.ratingItemParent.GetChild(0).transform, false, false);
											UIGuide.Show(0, com.ratingItemParent.GetChild(0).transform, false, "顾客好像都在<color=\"#FF0000\">吐槽</color>太简陋了，想要多赚钱需要多方面考虑啊", () =>
											{
												com.ratingItemParent.GetChild(0).GetComponent<Button>().onClick.Invoke();
												UIStatusbarCompent.Instance.GuideMaskShow(UIMainCompent.Instance.mainTaskBtn.transform, false, false);
												UIGuide.Show(0, UIMainCompent.Instance.mainTaskBtn.transform, false, "点击查看任务", () =>
												{
													UIMainTaskFactory.Show(null);
													UIStatusbarCompent.Instance.GuideMaskHide();
												}, GuideRoleTansform.top, GuideRoleType.chief).Coroutine();
											}, GuideRoleTansform.bottom, GuideRoleType.chief).Coroutine();
										});
									}, GuideRoleTansform.top, GuideRoleType.chief).Coroutine();
									});
								});
								UIGuide.Show(0, UIStatusbarCompent.Instance.functionBtn.transform, false, "解锁<color=\"#FF0000\">满意度</color>功能", () =>
								{
									UIStatusbarCompent.Instance.functionBtn.onClick.Invoke();
								}, GuideRoleTansform.bottom, GuideRoleType.chief).Coroutine();
							}, GuideRoleTansform.bottom, GuideRoleType.chief).Coroutine();
						}, true, GuideRoleType.chief).Coroutine();
						}, true, GuideRoleType.role).Coroutine();
						}, GuideRoleTansform.top, GuideRoleType.role).Coroutine();
					}
					else if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.guideStep == 1009 && curUserBuildingDate.profitLevel <= 1)
					{
						UIStatusbarCompent.Instance.GuideMaskShow(profitUpBtn.transform, false, false);
						UIGuide.Show(0, profitUpBtn.transform, false, "利益关联物品售价，升级利润等级可提升物品售价", () =>
						{
							profitUpBtn.onClick.Invoke();
							UIStatusbarCompent.Instance.GuideMaskShow(productivityUpBtn.transform, false, false);
							UIGuide.Show(0, productivityUpBtn.transform, false, "生产关联物品生产速度，升级生产等级即可提升生产速度", () =>
							  {
								  productivityUpBtn.onClick.Invoke();
								  UIStatusbarCompent.Instance.GuideMaskShow(sellUpBtn.transform, false, false);
								  UIGuide.Show(0, sellUpBtn.transform, false, "出售关联物品出售速度，升级出售等级即可提升出售速度 ", () =>
								  {
									  sellUpBtn.onClick.Invoke();
									  UIStatusbarCompent.Instance.GuideMaskShow(closeBtn.transform, false, false);
									  UIGuide.Show(0, closeBtn.transform, false, "关闭商店界面", () =>
									  {
										  UIOperationBuildingFactory.Hide();
										  UIStatusbarCompent.Instance.GuideMaskShow(UIMainCompent.Instance.mainTaskBtn.transform, false, false);
										  UIGuide.Show(0, UIMainCompent.Instance.mainTaskBtn.transform, false, "点击查看任务", () =>
										  {
											  UIMainTaskFactory.Show(null);
											  UIStatusbarCompent.Instance.GuideMaskHide();
										  }, GuideRoleTansform.top, GuideRoleType.chief).Coroutine();
									  }, GuideRoleTansform.bottom, GuideRoleType.chief).Coroutine();
								  }, GuideRoleTansform.top, GuideRoleType.chief).Coroutine();
							  }, GuideRoleTansform.top, GuideRoleType.chief).Coroutine();
						}, GuideRoleTansform.top, GuideRoleType.chief).Coroutine();
					}
				}
				else if (curUserBuildingDate == null && UIMainCompent.Instance.DiaoXiangUnlcokGuide == true && curBuildingId == 16)
				{   //雕像解锁引导
					UIMainCompent.Instance.DiaoXiangUnlcokGuide = false;
					UIStatusbarCompent.Instance.GuideMaskShow(UnlockBtn.transform, false, false);
					UIGuide.Show(0, UnlockBtn.transform, false, "点击解锁", () =>
					{
						UnlockBtn.onClick.Invoke();
						UIStatusbarCompent.Instance.GuideMaskHide();
						UIGuide.ShowRole("建造好<color=\"#FF0000\">雕像</color>，完成村民的<color=\"#FF0000\">许愿任务</color>说不定会得到好运哦！", GuideRoleTansform.top, null, true, GuideRoleType.chief).Coroutine();
					}, GuideRoleTansform.top, GuideRoleType.role).Coroutine();
				}
				else if (curUserBuildingDate == null && UIMainCompent.Instance.ChiTangUnlockGuide == true && curBuildingId == 15)
				{ //池塘解锁后引导
					UIMainCompent.Instance.ChiTangUnlockGuide = false;
					UIStatusbarCompent.Instance.GuideMaskShow(UnlockBtn.transform, false, false);
					UIGuide.Show(0, UnlockBtn.transform, false, "点击解锁", () =>
					{
						UnlockBtn.onClick.Invoke();
						UIStatusbarCompent.Instance.GuideMaskHide();
					}, GuideRoleTansform.top, GuideRoleType.role).Coroutine();
				}
				else if (curUserBuildingDate == null && UIMainCompent.Instance.BaChangUnlockGuide == true && curBuildingId == 22)
				{
					UIMainCompent.Instance.BaChangUnlockGuide = false;
					UIStatusbarCompent.Instance.GuideMaskShow(UnlockBtn.transform, false, false);
					UIGuide.Show(0, UnlockBtn.transform, false, "点击解锁", () =>
					{
						UnlockBtn.onClick.Invoke();
						UIStatusbarCompent.Instance.GuideMaskHide();
					}, GuideRoleTansform.top, GuideRoleType.role).Coroutine();
				}
				else if (curUserBuildingDate != null && curBuildingId == 15 && curUserBuildingDate.curBuildingLevel == 1)
				{
					UIStatusbarCompent.Instance.GuideMaskShow(unsellConten.Find("bg"), false, false);
					UIGuide.ShowRole("生命之泉无声无息地滋润万物，升级可以提高<color=\"#FF0000\">村庄人气</color>。",
						GuideRoleTansform.top, () =>
						{
							UIStatusbarCompent.Instance.GuideMaskHide();
						}, true, GuideRoleType.chief).Coroutine();
				}

				// Turns the caller's requested follow-up into a finger hint; non-shop buildings
				// point every upgrade kind at unsellUpBtn.
				switch (ShowEndAction)
				{
					// The research hint targets sellItemUnlcokBtn whatever layout is active.
					case OperationBuildingShowActionType.研发:
						UIGuide.ShowFinger(sellItemUnlcokBtn.transform, false, () =>
						{
							sellItemUnlcokBtn.onClick.Invoke();
						}).Coroutine();
						break;
					case OperationBuildingShowActionType.利润升级:
						if (curBaseBuilding.isHaveSynthesis == true)
						{
							UIGuide.ShowFinger(profitUpBtn.transform, false, () =>
							{
								profitUpBtn.onClick.Invoke();
							}).Coroutine();
						}
						else
						{
							UIGuide.ShowFinger(unsellUpBtn.transform, false, () =>
							{
								unsellUpBtn.onClick.Invoke();
							}).Coroutine();
						}
						break;
					case OperationBuildingShowActionType.生产升级:
						if (curBaseBuilding.isHaveSynthesis == true)
						{
							UIGuide.ShowFinger(productivityUpBtn.transform, false, () =>
							{
								productivityUpBtn.onClick.Invoke();
							}).Coroutine();
						}
						else
						{
							UIGuide.ShowFinger(unsellUpBtn.transform, false, () =>
							{
								unsellUpBtn.onClick.Invoke();
							}).Coroutine();
						}
						break;
					case OperationBuildingShowActionType.出售升级:
						if (curBaseBuilding.isHaveSynthesis == true)
						{
							UIGuide.ShowFinger(sellUpBtn.transform, false, () =>
							{
								sellUpBtn.onClick.Invoke();
							}).Coroutine();
						}
						else
						{
							UIGuide.ShowFinger(unsellUpBtn.transform, false, () =>
							{
								unsellUpBtn.onClick.Invoke();
							}).Coroutine();
						}
						break;
					default:
						break;
				}
			}, UISCTransformAnimCompent.AnimType.BottomInOut, 0.5f);
		}

		/// <summary>
		/// Fills the shop layout; isShowAnim is true only after an upgrade succeeds, which animates
		/// the experience bar.
		/// </summary>
		void UpdateInfo(bool isShowAnim = false)
		{
			// Returns silently when the transform reference has been cleared, so late callbacks do
			// nothing.
			if (transform == null)
			{
				return;
			}

			// A missing record closes the panel with an error prompt instead of drawing partial
			// data.
			if (curUserBuildingDate == null || curBaseBuilding == null)
			{
				PromotBox.Show("建筑信息错误", 1.5f);
				UIOperationBuildingFactory.Hide();
				return;
			}

			unlockContent.gameObject.SetActive(true);

			titleTex.text = curBaseBuilding.szName;

			sellName.text = curBaseBuilding.szName;
			sellDetail.text = curBaseBuilding.szDetail;

			// Example: curExperiece 30 with level experience 120 gives 0.25; the upgrade table
			// must have a row for the current building level, or this Find returns null and the
			// .experience access fails.
			float curFill = curUserBuildingDate.curExperiece / (float)SingleInstance<Cache>.Instance.baseData.ListBaseOperationUpgradeDate.Find(t => t.nLevel == curUserBuildingDate.curBuildingLevel).experience;
			if (isShowAnim == true)
			{
				sellExpProgressEffect.DOKill(false);
				// Marker x = 150 × fill − 75, so the old fill 0.4 places it at −15 before it
				// moves.
				sellExpProgressEffect.localPosition = new Vector3(150 * sellBuildingExpProgress.fillAmount - 75, 0, 0);
				sellExpProgressEffect.gameObject.SetActive(true);

				sellEffectAnim.anim.Play("tx_jzsj_1", 1);

				// Tween durations follow the effect animation's totalTime so bar and effect end
				// together.
				float durTime = sellEffectAnim.anim.Play("tx_jzsj_1", 1).totalTime;

				// A higher new fill tweens straight to it; an equal or lower fill (after a
				// level-up) runs to full in half the time, resets to 0, then rises to the new fill
				// in the other half, e.g. 0.8 → 1, 0 → 0.1.
				if (sellBuildingExpProgress.fillAmount < curFill)
				{
					DOTween.To(() => sellBuildingExpProgress.fillAmount, x => sellBuildingExpProgress.fillAmount = x, curFill, durTime);
					sellExpProgressEffect.DOLocalMoveX(150 * curFill - 75, durTime).OnComplete(() =>
					{
						// Completion callbacks re-check transform because the tween can finish
						// after the panel reference is cleared.
						if (transform != null)
						{
							sellExpProgressEffect.gameObject.SetActive(false);
							sellBuildingExpProgress.fillAmount = curFill;
						}
					});
				}
				else
				{
					DOTween.To(() => sellBuildingExpProgress.fillAmount, x => sellBuildingExpProgress.fillAmount = x, 1, durTime / 2);
					sellExpProgressEffect.DOLocalMoveX(75, durTime / 2).OnComplete(() =>
					{
						// DOKill(false) stops the marker's remaining tweens without jumping them
						// to their end values before the second half starts.
						sellExpProgressEffect.DOKill(false);
						if (transform != null)
						{
							sellExpProgressEffect.localPosition = new Vector3(-75, 0, 0);
							sellBuildingExpProgress.fillAmount = 0;

							DOTween.To(() => sellBuildingExpProgress.fillAmount, x => sellBuildingExpProgress.fillAmount = x, curFill, durTime / 2);
							sellExpProgressEffect.DOLocalMoveX(150 * curFill - 75, durTime / 2).OnComplete(() =>
							{
								if (transform != null)
								{
									sellExpProgressEffect.gameObject.SetActive(false);
									sellBuildingExpProgress.fillAmount = curFill;
								}
							});
						}
					});
				}
			}
			else
			{
				// Without animation the bar jumps straight to the new fill.
				sellBuildingExpProgress.fillAmount = curFill;
			}

			sellBuildingLevel.text = curUserBuildingDate.curBuildingLevel.ToString();
			sellIcon.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.operationBuilding_Icon_tex).GetSprite(curBaseBuilding.miniIcon);

			curCount.text = curUserBuildingDate.curCount.ToString();
			// Price chain: sell data for this building → entry whose goodsLevel equals sellLevel →
			// item whose profitLevel matches; each step must find a match, and the price string is
			// then formatted for display.
			curPrice.text = LargeNumberHelper.LargeNumberTransformed(SingleInstance<Cache>.Instance.baseData.ListBaseOperationSellDate.Find(t =>
			                                                                                                                    t.buildingId == curBuildingId).buidlingSellDates
			                                                         .Find(t => t.goodsLevel == curUserBuildingDate.sellLevel).sellItemDateList.Find(t => t.profitLevel == curUserBuildingDate.profitLevel).price.ToString());

			profitLevel.text = curUserBuildingDate.profitLevel.ToString();
			var profitUpDate = SingleInstance<Cache>.Instance.baseData.ListBaseOperationUpgradeDate.Find(t => t.nLevel == curUserBuildingDate.profitLevel);
			// No row for the current profit level means maximum: the label shows MAX and every
			// listener, including the one from RegComponentEvent, is replaced by a max-level
			// prompt.
			if (profitUpDate != null)
			{
				// Cost is the row's need multiplied by needMoreTimes on decimal strings, e.g. need
				// 500 × 3 gives "1500" before formatting.
				profitUpNeed.text = LargeNumberHelper.LargeNumberTransformed(LargeNumberHelper.StringPositiveMultiplication(profitUpDate.profitUpgradeNeed.ToString(), curBaseBuilding.needMoreTimes.ToString()));
			}
			else
			{
				profitUpNeed.text = "MAX";
				profitUpBtn.onClick.RemoveAllListeners();
				profitUpBtn.onClick.AddListener(() =>
				{
					PromotBox.Show("已达最大等级", 1.5f);
				});
			}

			productivityLevel.text = curUserBuildingDate.productivityLevel.ToString();
			// fabricateTime is in milliseconds: 2500 displays as 2.5 seconds.
			productivityTime.text = (curUserBuildingDate.fabricateTime / 1000f).ToString() + "秒";
			var productivityUpDate = SingleInstance<Cache>.Instance.baseData.ListBaseOperationUpgradeDate.Find(t => t.nLevel == curUserBuildingDate.productivityLevel);
			// Production counts as maxed when the row is missing, its cost is 0, or its
			// fabricateNeedTime is not positive.
			if (productivityUpDate != null && productivityUpDate.produceSpeedUpgradeNeed != 0 && productivityUpDate.fabricateNeedTime > 0)
			{
				productivityUpNeed.text = LargeNumberHelper.LargeNumberTransformed(LargeNumberHelper.StringPositiveMultiplication(productivityUpDate.produceSpeedUpgradeNeed.ToString(), curBaseBuilding.needMoreTimes.ToString()));
			}
			else
			{
				productivityUpNeed.text = "MAX";
				productivityUpBtn.onClick.RemoveAllListeners();
				productivityUpBtn.onClick.AddListener(() =>
				{
					PromotBox.Show("已达最大等级", 1.5f);
				});
			}

			sellLevel.text = curUserBuildingDate.salespersonLevel.ToString();
			sellTime.text = (curUserBuildingDate.sellTime / 1000f).ToString() + "秒";
			var sellUpDate = SingleInstance<Cache>.Instance.baseData.ListBaseOperationUpgradeDate.Find(t => t.nLevel == curUserBuildingDate.salespersonLevel);
			// Sell counts as maxed under the same three conditions, using sellSpeedUpgradeNeed and
			// sellNeedTime.
			if (sellUpDate != null && sellUpDate.sellSpeedUpgradeNeed != 0 && sellUpDate.sellNeedTime > 0)
			{
				sellUpNeed.text = LargeNumberHelper.LargeNumberTransformed(LargeNumberHelper.StringPositiveMultiplication(sellUpDate.sellSpeedUpgradeNeed.ToString(), curBaseBuilding.needMoreTimes.ToString()));
			}
			else
			{
				sellUpNeed.text = "MAX";
				sellUpBtn.onClick.RemoveAllListeners();
				sellUpBtn.onClick.AddListener(() =>
				{
					PromotBox.Show("已达最大等级", 1.5f);
				});
			}

			curStar.text = SingleInstance<Cache>.Instance.userInfoCache.userInfo.stars.ToString();

			// lockLevel is the index of the goods item preselected when the carousel is rebuilt;
			// the rebuild only happens if a flag asks for it.
			ShowSellItemPlanel(curUserBuildingDate.lockLevel);
		}


		/// <summary>
		/// Validates the level row and the silver for the chosen kind, sends the upgrade request,
		/// and on success plays the effect, updates the cached record and currency, and redraws.
		/// </summary>
		void OnUpGradeBtnClcik(ClientProtocol.OperationBuildingUpGradeKind upGradeKind)
		{
			// A second tap, or a hold repeat from Update, while a request is pending is ignored.
			if (isOnUpgradeBtnClick == true)
			{
				return;
			}
			isOnUpgradeBtnClick = true;

			ClientProtocol.BaseOperationUpgradeDate upgradeNeedDate;

			// The switch has no default, so any other kind skips the local checks and goes
			// straight to the request.
			string needSilver = "0";
			switch (upGradeKind)
			{
				case ClientProtocol.OperationBuildingUpGradeKind.利润:
					// The row for the player's current profit level holds the cost of the next
					// step; a cost of 0 is treated like a missing row.
					upgradeNeedDate = SingleInstance<Cache>.Instance.baseData.ListBaseOperationUpgradeDate.Find(t => t.nLevel == curUserBuildingDate.profitLevel);
					if (upgradeNeedDate == null || upgradeNeedDate.profitUpgradeNeed == 0)
					{
						PromotBox.Show("无当前利润等级配置", 1.5f);
						isOnUpgradeBtnClick = false;
						return;
					}
					needSilver = LargeNumberHelper.StringPositiveMultiplication(upgradeNeedDate.profitUpgradeNeed.ToString(), curBaseBuilding.needMoreTimes.ToString());
					// CompareStringLarge is used to pick the larger value; when it returns
					// needSilver the player is treated as lacking silver.
					if (LargeNumberHelper.CompareStringLarge(SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency, needSilver.ToString()) == needSilver.ToString())
					{
						PromotBox.Show("银币不足", 1.5f);
						isOnUpgradeBtnClick = false;
						return;
					}
					break;
				case ClientProtocol.OperationBuildingUpGradeKind.生产:
					upgradeNeedDate = SingleInstance<Cache>.Instance.baseData.ListBaseOperationUpgradeDate.Find(t => t.nLevel == curUserBuildingDate.productivityLevel);
					if (upgradeNeedDate == null || upgradeNeedDate.produceSpeedUpgradeNeed == 0)
					{
						PromotBox.Show("无当前利润等级配置", 1.5f);
						isOnUpgradeBtnClick = false;
						return;
					}
					needSilver = LargeNumberHelper.StringPositiveMultiplication(upgradeNeedDate.produceSpeedUpgradeNeed.ToString(), curBaseBuilding.needMoreTimes.ToString());
					if (LargeNumberHelper.CompareStringLarge(SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency, needSilver.ToString()) == needSilver.ToString())
					{
						PromotBox.Show("银币不足", 1.5f);
						isOnUpgradeBtnClick = false;
						return;
					}
					break;
				case ClientProtocol.OperationBuildingUpGradeKind.出售:
					upgradeNeedDate = SingleInstance<Cache>.Instance.baseData.ListBaseOperationUpgradeDate.Find(t => t.nLevel == curUserBuildingDate.salespersonLevel);
					if (upgradeNeedDate == null || upgradeNeedDate.sellSpeedUpgradeNeed == 0)
					{
						PromotBox.Show("无当前利润等级配置", 1.5f);
						isOnUpgradeBtnClick = false;
						return;
					}
					needSilver = LargeNumberHelper.StringPositiveMultiplication(upgradeNeedDate.sellSpeedUpgradeNeed.ToString(), curBaseBuilding.needMoreTimes.ToString());
					if (LargeNumberHelper.CompareStringLarge(SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency, needSilver.ToString()) == needSilver.ToString())
					{
						PromotBox.Show("银币不足", 1.5f);
						isOnUpgradeBtnClick = false;
						return;
					}
					break;
			}

			// The request carries only the building id and kind; the silver actually spent comes
			// back in result.spendSilver.
			ClientProtocol.OperationBuildingUpGradeRequest request = new ClientProtocol.OperationBuildingUpGradeRequest();
			request.lid = curBuildingId;
			request.upGradeKind = upGradeKind;
			SingleInstance<Handler>.Instance.GameRequest(Protocol.GameCmd.Cmd_OperationBuildingUpGrade, request, message =>
			{
				// 400 carries a text reason; releasing the lock lets the player retry.
				if (message.code == 400)
				{
					PromotBox.Show(message.Get<string>(), 1.5f);
					isOnUpgradeBtnClick = false;
				}
				else if (message.code == 200)
				{
					ClientProtocol.OperationBuildingUpGradeResult result = message.Get<ClientProtocol.OperationBuildingUpGradeResult>();
					ClientProtocol.UserBuilderUnlock curUserBuilding = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t => t.lId == result.lid);
					// Floating-value effects exist only in the shop layout, so non-shop buildings
					// skip straight to the cache update.
					if (curBaseBuilding.isHaveSynthesis == true)
					{
						switch (upGradeKind)
						{
							case ClientProtocol.OperationBuildingUpGradeKind.利润:
								if (profitUpgrandeBgAnimEffect.gameObject.activeSelf == false)
								{
									profitUpgrandeBgAnimEffect.gameObject.SetActive(true);
								}
								if (profitUpgrandeAnimEffect.gameObject.activeSelf == false)
								{
									profitUpgrandeAnimEffect.gameObject.SetActive(true);
								}
								if (profitUpgrandeBgAnimEffect.anim.isPlaying == false)
								{
									profitUpgrandeBgAnimEffect.anim.Play("newAnimation", 1);
								}
								if (profitUpgrandeAnimEffect.anim.isPlaying == false)
								{
									profitUpgrandeAnimEffect.anim.Play("newAnimation", 1);
								}
								// Killing earlier tweens lets rapid upgrades restart the float:
								// reset to (36, 75.5) at alpha 1, then fade out over 1 s while
								// rising 50 units.
								profitUpgrandeEffect.transform.DOKill(false);
								profitUpgrandeEffect.DOKill(false);
								profitUpgrandeEffect.transform.localPosition = new Vector3(36, 75.5f, 0);
								profitUpgrandeEffect.alpha = 1;
								// The old price must be read from curUserBuildingDate before the
								// record is overwritten below; e.g. old "100" and new "130"
								// display "+30".
								string oldProfitValue = SingleInstance<Cache>.Instance.baseData.ListBaseOperationSellDate.Find(t => t.buildingId == curBuildingId)
									.buidlingSellDates.Find(t => t.goodsLevel == curUserBuildingDate.sellLevel).sellItemDateList.Find(t => t.profitLevel == curUserBuildingDate.profitLevel).price;
								string newProfitValue = SingleInstance<Cache>.Instance.baseData.ListBaseOperationSellDate.Find(t => t.buildingId == curBuildingId)
									.buidlingSellDates.Find(t => t.goodsLevel == result.sellLevel).sellItemDateList.Find(t => t.profitLevel == result.profitLevel).price;
								profitUpValue.text = "+" + LargeNumberHelper.LargeNumberTransformed(LargeNumberHelper.StringIntSub(newProfitValue, oldProfitValue));
								profitUpgrandeEffect.DOFade(0, 1);
								profitUpgrandeEffect.transform.DOBlendableLocalMoveBy(new Vector3(0, 50, 0), 1);
								break;
							case ClientProtocol.OperationBuildingUpGradeKind.生产:
								if (productiviUpgrandeBgAnimEffect.gameObject.activeSelf == false)
								{
									productiviUpgrandeBgAnimEffect.gameObject.SetActive(true);
								}
								if (productiviUpgrandeAnimEffect.gameObject.activeSelf == false)
								{
									productiviUpgrandeAnimEffect.gameObject.SetActive(true);
								}
								if (productiviUpgrandeBgAnimEffect.anim.isPlaying == false)
								{
									productiviUpgrandeBgAnimEffect.anim.Play("newAnimation", 1);
								}
								if (productiviUpgrandeAnimEffect.anim.isPlaying == false)
								{
									productiviUpgrandeAnimEffect.anim.Play("newAnimation", 1);
								}
								productivityUpgrandeEffect.transform.DOKill(false);
								productivityUpgrandeEffect.DOKill(false);
								productivityUpgrandeEffect.transform.localPosition = new Vector3(36, 75.5f, 0);
								productivityUpgrandeEffect.alpha = 1;
								// Uses the cached fabricateTime before it is overwritten: 3000 ms
								// down to 2500 ms shows a 0.5 second reduction.
								productivityUpValue.text = "-" + ((curUserBuilding.fabricateTime - result.fabricateTime) / 1000f).ToString() + "秒";
								productivityUpgrandeEffect.DOFade(0, 1);
								productivityUpgrandeEffect.transform.DOBlendableLocalMoveBy(new Vector3(0, 50, 0), 1);
								break;
							case ClientProtocol.OperationBuildingUpGradeKind.出售:
								if (sellUpgrandeBgAnimEffect.gameObject.activeSelf == false)
								{
									sellUpgrandeBgAnimEffect.gameObject.SetActive(true);
								}
								if (sellUpgrandeAnimEffect.gameObject.activeSelf == false)
								{
									sellUpgrandeAnimEffect.gameObject.SetActive(true);
								}
								if (sellUpgrandeBgAnimEffect.anim.isPlaying == false)
								{
									sellUpgrandeBgAnimEffect.anim.Play("newAnimation", 1);
								}
								if (sellUpgrandeAnimEffect.anim.isPlaying == false)
								{
									sellUpgrandeAnimEffect.anim.Play("newAnimation", 1);
								}
								sellUpgrandeEffect.transform.DOKill(false);
								sellUpgrandeEffect.DOKill(false);
								sellUpgrandeEffect.transform.localPosition = new Vector3(36, 75.5f, 0);
								sellUpgrandeEffect.alpha = 1;
								sellUpValue.text = "-" + ((curUserBuilding.sellTime - result.sellTime) / 1000f).ToString() + "秒";
								sellUpgrandeEffect.DOFade(0, 1);
								sellUpgrandeEffect.transform.DOBlendableLocalMoveBy(new Vector3(0, 50, 0), 1);
								break;
						}
					}

					// Tracks whether the visitor base number changed, which decides how many world
					// upgrade tips are refreshed.
					bool isRatingChange = false;
					// Copies every server-computed level and time into the cached record, which
					// later redraws and CurCountUpdate read.
					curUserBuilding.curBuildingLevel = result.curBuildingLevel;
					curUserBuilding.curExperiece = result.curExperiece;
					curUserBuilding.sellLevel = result.sellLevel;
					curUserBuilding.profitLevel = result.profitLevel;
					curUserBuilding.productivityLevel = result.productivityLevel;
					curUserBuilding.salespersonLevel = result.salespersonLevel;
					curUserBuilding.fabricateTime = result.fabricateTime;
					curUserBuilding.sellTime = result.sellTime;

					// Silver is reduced by the server-reported spend, not by the locally computed
					// needSilver.
					SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency = LargeNumberHelper.StringIntSub(SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency, result.spendSilver);
					SingleInstance<Cache>.Instance.userInfoCache.userInfo.buildingRating = result.buildingRating;

					if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.attractVisitorsBaseNum != result.attractVisitorsBaseNum)
					{
						SingleInstance<Cache>.Instance.userInfoCache.userInfo.attractVisitorsBaseNum = result.attractVisitorsBaseNum;
						isRatingChange = true;
					}

					SingleInstance<Cache>.Instance.userInfoCache.userInfo.offlineEarningsLevel = result.offlineEarningsLevel;

					UIStatusbarCompent.Instance.UpdateUserInfoUI();

					if (curBaseBuilding.isHaveSynthesis == true)
					{
						// Redraw with animation; the experience bar animates from its old fill to
						// the new one.
						UpdateInfo(true);
					}
					else
					{
						UnsellContentUpdateInfo(true);
					}
					PromotBox.Show("升级成功", 1.5f);
					// The lock is released only after the redraw has been issued.
					isOnUpgradeBtnClick = false;

					UIMainCompent.Instance.BuildingRedPointSet(false);
					UIMainCompent.Instance.MainTaskRedPointSet(false);


					// A visitor-count change refreshes every world building's upgrade tip;
					// otherwise only this building's tip refreshes, and a profit upgrade refreshes
					// none.
					if (isRatingChange == true)
					{
						foreach (BaseUnlockBuilding item in UIWorldComponent.Instance.listUnlockBuilding)
						{
							item.SetUpgrandeTipValue();
						}
					}
					else
					{
						if (upGradeKind != ClientProtocol.OperationBuildingUpGradeKind.利润)
						{
							UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == curUserBuilding.lId).SetUpgrandeTipValue();
						}
					}
				}
			});
		}

		/// <summary>
		/// async void: awaits the creation of each goods item, so the list fills over several
		/// frames while the rebuild flags keep SellItemEffect idle.
		/// </summary>
		async void ShowSellItemPlanel(int curLevel)
		{
			if (isChangeBuilding == true || isUpUnlcokDate == true)
			{
				sellItemComList.Clear();
				sellItemParent.RemoveChildren();
				List<ClientProtocol.BaseOperationEachBuildingSellGoods> sellGoodsList = SingleInstance<Cache>.Instance.baseData.ListBaseOperationSellGoods.Find(t => t.buildinId == curBaseBuilding.lId).sellGoods;
				// Bar width scales with goods count, e.g. 6 items → 2×.
				SellItemBar.transform.localScale = new Vector3(sellGoodsList.Count / 3f, 1, 1);
				// With 5 goods the gap is 0.25; with a single entry 1/0f gives positive infinity,
				// and the index below then rounds to 0.
				distance = 1f / (sellGoodsList.Count - 1f);
				SellItem_x.Clear();
				Distance = sellGoodsList.Count * 207;
				for (int i = 0; i < sellGoodsList.Count; i++)
				{
					SellItem_x.Add(distance * i);
				}
				// Nearest item to the current bar value: value 0.6 with gap 0.25 gives (int)(2.4 +
				// 0.5) = 2.
				int index = (int)(SellItemBar.value / distance + 0.5f);
				for (int i = 0; i < sellGoodsList.Count; i++)
				{
					UIOperationSellItemComponent com = await CreateOperationSellItemUI.Create();
					com.SetDate(sellGoodsList[i].lId, curBuildingId);
					com.transform.SetParent(sellItemParent, false);
					sellItemComList.Add(com);
					com.SellItemClickAction = new System.Action<BaseOperationEachBuildingSellGoods>(OnSellItemClick);
					// Each later item is inserted at sibling position index while the list grows,
					// so the final order for 5 items with index 2 is 0, 1, 4, 3, 2: the centred
					// item draws on top and its neighbours above farther ones.
					if (i > index)
					{
						com.transform.SetSiblingIndex(sellItemComList.Count - 1 - i + index);

					}
					else if (i < index)
					{
						com.transform.SetSiblingIndex(i);

					}
					else if (i == index)
					{
						com.transform.SetSiblingIndex(sellItemComList.Count - 1);
					}
				}

				// Both flags clear only after every item is created and parented.
				isChangeBuilding = false;
				isUpUnlcokDate = false;

				// A lockLevel at or past the item count means all goods are researched: the last
				// item is selected (PointUp clamps) and the research button is hidden.
				if (curLevel >= sellItemComList.Count)
				{
					PointUp(sellItemComList.Count);
					SellItemBar.value = target;
					sellItemUnlcokBtn.gameObject.SetActive(false);
				}
				else
				{
					// Otherwise the item at lockLevel is centred, and invoking its click fills the
					// research panel through OnSellItemClick.
					PointUp(curLevel);
					SellItemBar.value = target;
					sellItemComList[curLevel].selfBtn.onClick.Invoke();
				}
			}
		}

		/// <summary>
		/// Runs each frame from Update: places each item by its distance from the bar value and
		/// scales it down with that distance.
		/// </summary>
		void SellItemEffect()
		{
			if (isChangeBuilding == true || isUpUnlcokDate == true)
			{
				return;
			}
			for (int i = 0; i < sellItemComList.Count; i++)
			{
				sellItemComList[i].transform.localPosition = new Vector3(-(SellItemBar.value - SellItem_x[i]) * Distance, 0, 0);
				// Scale example: an item 0.5 away in bar units (two steps with gap 0.25) gets 1 −
				// 0.25 = 0.75.
				float f = (1 - Mathf.Abs(SellItemBar.value - SellItem_x[i]) * 0.5f);
				sellItemComList[i].transform.localScale = new Vector3(f, f, 1);
			}
			// While the pointer is held, the nearest item becomes the target on every frame
			// (PointUp also raises it to the top).
			if (Input.GetMouseButton(0))
			{
				int index = (int)(SellItemBar.value / distance + 0.5f);
				PointUp(index);
			}
			else
			{
				// On release the bar moves 0.1 per second toward target and snaps when within
				// 0.01; both direction checks can run in one frame, so an overshoot is stepped
				// back at once.
				if (target != SellItemBar.value)
				{
					if (SellItemBar.value < target)
					{
						SellItemBar.value += Time.deltaTime / 10;
					}
					if (SellItemBar.value >= target)
					{
						SellItemBar.value -= Time.deltaTime / 10;
					}
					if (Mathf.Abs(SellItemBar.value - target) < 0.01f)
					{
						SellItemBar.value = target;
					}
				}
			}
		}

		/// <summary>
		/// Recomputes the gap and draw order from the items already built, using the same layering
		/// rule as ShowSellItemPlanel, then runs the optional callback; Distance is left as it is.
		/// </summary>
		public void Info(System.Action SetEndAction = null)
		{
			distance = 1f / (sellItemComList.Count - 1f);
			SellItem_x.Clear();
			for (int i = 0; i < sellItemComList.Count; i++)
			{
				SellItem_x.Add(distance * (i));
			}
			int index = (int)(SellItemBar.value / distance + 0.5f);
			for (int i = 0; i < sellItemComList.Count; i++)
			{
				if (i > index)
				{
					sellItemComList[i].transform.SetSiblingIndex(sellItemComList.Count - 1 - i + index);

				}
				else if (i < index)
				{
					sellItemComList[i].transform.SetSiblingIndex(i);

				}
				else if (i == index)
				{
					sellItemComList[i].transform.SetSiblingIndex(sellItemComList.Count - 1);
				}
			}

			if (SetEndAction != null)
			{
				SetEndAction();
			}
		}
		/// <summary>
		/// Selects an item: clamps the index to the last item, sets target to index × distance,
		/// raises that item, and rewires the next/previous goods buttons for the new index; the
		/// list must not be empty.
		/// </summary>
		public void PointUp(int value, System.Action endAction = null)
		{
			selectIndex = value;
			if (selectIndex >= sellItemComList.Count)
			{
				selectIndex = sellItemComList.Count - 1;
			}
			target = distance * selectIndex;

			sellItemComList[selectIndex].transform.SetSiblingIndex(sellItemComList.Count - 1);
			time = 0;
			lastSelectIndex = selectIndex;

			// Listeners are replaced, not added, so repeated calls never stack button handlers.
			sellItemNextBtn.onClick.RemoveAllListeners();
			sellItemLastBtn.onClick.RemoveAllListeners();
			SellItemBar.onValueChanged.RemoveAllListeners();
			sellItemNextBtn.onClick.AddListener(() =>
			{
				// Next stops at the last item and previous at index 0; both jump the bar straight
				// to the new target.
				if (lastSelectIndex < sellItemComList.Count - 1)
				{
					PointUp(lastSelectIndex + 1);
					SellItemBar.value = target;
				}
			});
			sellItemLastBtn.onClick.AddListener(() =>
			{
				if (lastSelectIndex > 0)
				{
					SellItemBar.onValueChanged.RemoveAllListeners();
					PointUp(lastSelectIndex - 1);
					SellItemBar.value = target;
				}
			});

			// Bar events are re-registered only when the bar already sits on the target.
			if (SellItemBar.value == target)
			{
				SellItemBarRegEvent();
			}
		}

		void SellItemBarRegEvent()
		{

		}

		/// <summary>
		/// Fills the research panel for the clicked goods: star cost, red when the player has fewer
		/// stars, and a research listener only for goods not yet unlocked.
		/// </summary>
		void OnSellItemClick(ClientProtocol.BaseOperationEachBuildingSellGoods sellItem)
		{
			// Clearing first means an already researched item leaves the button with no handler.
			sellItemUnlcokBtn.onClick.RemoveAllListeners();
			starsValue.text = sellItem.needStars.ToString();
			if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.userUnlockBuildingSellGoods.Contains(sellItem.lId) == false)
			{
				btnTxt.text = "研发";

				if (sellItem.needStars > SingleInstance<Cache>.Instance.userInfoCache.userInfo.stars)
				{
					starsValue.color = Color.red;
				}
				else
				{
					starsValue.color = Color.white;
				}
				sellItemUnlcokBtn.onClick.AddListener(() =>
				{
					// During guideStep 1008 only goods lId 2 can be researched.
					if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.guideStep == 1008 && sellItem.lId != 2)
					{
						return;
					}
					UnlcokSellItem(sellItem.lId);
				});
			}
			else
			{
				btnTxt.text = "已研发";
			}
		}

		//解锁物品（研发）
		void UnlcokSellItem(long sellItemId)
		{
			if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.userUnlockBuildingSellGoods.Contains(sellItemId) == true)
			{
				PromotBox.Show("已研发", 1.5f);
				return;
			}

			ClientProtocol.BaseOperationSellGoods goodsList = SingleInstance<Cache>.Instance.baseData.ListBaseOperationSellGoods.Find(t => t.buildinId == curBuildingId);
			if (goodsList == null)
			{
				PromotBox.Show("建筑数据错误", 1.5f);
				return;
			}

			ClientProtocol.BaseOperationEachBuildingSellGoods goods = goodsList.sellGoods.Find(t => t.lId == sellItemId);
			if (goods == null)
			{
				PromotBox.Show("物品数据错误", 1.5f);
				return;
			}
			if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.stars < goods.needStars)
			{
				PromotBox.Show("星星不足", 1.5f);
				ShowLessTip(sellItemId);
				return;
			}

			ClientProtocol.OperationBuildingSellItemUnlockRequest request = new ClientProtocol.OperationBuildingSellItemUnlockRequest();
			request.sellItemId = sellItemId;
			request.buildingId = curBuildingId;
			SingleInstance<Handler>.Instance.GameRequest(Protocol.GameCmd.Cmd_UnlockSellItem, request, (SocketModel message) =>
			{
				if (message.code == 400)
				{
					PromotBox.Show(message.Get<string>(), 1.5f);
					// The server's message is compared with the local star-shortage text so the
					// shortage tip also opens on a server-side rejection.
					if (message.Get<string>() == "星星不足")
					{
						ShowLessTip(sellItemId);
					}
				}
				else if (message.code == 200)
				{
					ClientProtocol.OperationBuildingSellItemUnlockResult result = message.Get<ClientProtocol.OperationBuildingSellItemUnlockResult>();

					UIOperationSellItemComponent curItem = sellItemComList.Find(t => t.lId == sellItemId);
					// The star effect starts at the star counter and is parented under the status
					// bar's receive layer.
					Transform receiveGoTransform = GameObject.Instantiate(EX.GetBundle<GameObject>(Game.Scene, "ReceiveStar")).transform;
					receiveGoTransform.SetParent(UIStatusbarCompent.Instance.receiveGoParent, false);
					receiveGoTransform.position = curStar.transform.position;

					// Cache and labels update at once; the carousel redraw waits for the end of
					// the animation chain.
					curStar.text = result.userStars.ToString();

					SingleInstance<Cache>.Instance.userInfoCache.userInfo.stars = result.userStars;
					SingleInstance<Cache>.Instance.userInfoCache.userInfo.userUnlockBuildingSellGoods = result.unlockSellItem;
					SingleInstance<Cache>.Instance.userInfoCache.userInfo.userExperience = result.userExperience;
					// Raising lockLevel makes the coming rebuild preselect the next goods item.
					curUserBuildingDate.lockLevel = result.curBuildingLockLevel;

					// Flight time is distance / 1000 seconds, e.g. 500 units take 0.5 s.
					receiveGoTransform.DOMove(curItem.transform.position, Vector3.Distance(curItem.transform.position, curStar.transform.position) / 1000).SetEase(Ease.InBack).OnComplete(async () =>
					{
						Object.Destroy(receiveGoTransform.gameObject);
						curItem.icon.color = Color.white;
						curItem.iconBg.color = Color.white;

						UIMessageAnimBox.Show(MessageType.商品研发, curItem.icon.sprite, curItem.curItemDate.szName, $"研发成功增加{curItem.curItemDate.rewardExperience}点经验", () =>
						{
							UIStatusbarCompent.Instance.ReceiveCcurrency(curItem.expTransform.position, ConsumptionType.繁荣度, curItem.curItemDate.rewardExperience, () =>
							{
								// Setting isUpUnlcokDate before UpdateInfo forces
								// ShowSellItemPlanel to rebuild with the new unlock state.
								isUpUnlcokDate = true;
								UpdateInfo();
								UIStatusbarCompent.Instance.UpdateUserLevelAndExp();
							}, true, 2f, ReceiveAnimType.中心散开);
						}, 1);
					});
				}
			});
		}

		//显示解锁商品所需星星不足提示
		void ShowLessTip(long sellItemId)
		{
			// Both Find calls must succeed; the goods icon comes from the synthesis atlas, not the
			// building atlas.
			ClientProtocol.BaseOperationEachBuildingSellGoods goods = SingleInstance<Cache>.Instance.baseData.ListBaseOperationSellGoods
				.Find(t => t.buildinId == curBuildingId).sellGoods.Find(t => t.lId == sellItemId);

			lessTipName.text = goods.szName;
			lessTipIcon.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.Synthesis_Icon_tex).GetSprite(goods.szIcon);
			needStar.text = goods.needStars.ToString();

			lessTip.gameObject.SetActive(true);
		}

		/// <summary>
		/// async void: fills the locked layout, grays UnlockBtn for each unmet requirement, awaits
		/// reward item creation, and attaches the unlock handler only at the very end.
		/// </summary>
		async void LockContentUpdateInfo()
		{
			if (curBaseBuilding == null)
			{
				PromotBox.Show("建筑信息错误", 1.5f);
				UIOperationBuildingFactory.Hide();
				return;
			}

			lockContent.gameObject.SetActive(true);

			// Clearing first keeps repeated calls, such as the one after a level-up, from stacking
			// UnlcokBuilcing handlers.
			UnlockBtn.onClick.RemoveAllListeners();
			UnlockBtn.image.color = Color.white;
			lockTitle.text = curBaseBuilding.szName;
			userLevel.text = curBaseBuilding.unlockUserLevel.ToString();
			userLevelText.text = "村庄" + curBaseBuilding.unlockUserLevel.ToString() + "级";
			// Shortfall in player level: red text and a help button that can lead to the level-up
			// window or another building.
			if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.userLevel < curBaseBuilding.unlockUserLevel)
			{
				UnlockBtn.image.color = Color.gray;
				userLevelText.color = Color.red;
				userLevelUnEnoughBtn.transform.parent.gameObject.SetActive(true);
				userLevelUnEnoughBtn.onClick.RemoveAllListeners();
				userLevelUnEnoughBtn.onClick.AddListener(() =>
				{
					BuildingUnlockNeedUserLevel(true);
				});
			}
			else
			{
				userLevelText.color = new Color(0.45882353f, 0.2901961f, 0.15686275f, 1);
				userLevelUnEnoughBtn.transform.parent.gameObject.SetActive(false);
			}

			lastBuildingLevel.text = "建筑总评分" + curBaseBuilding.unlockLastBuildingLevel.ToString();
			// Shortfall in building rating: red text and a help button that jumps to a building
			// suggested by the status bar.
			if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.buildingRating < curBaseBuilding.unlockLastBuildingLevel)
			{
				UnlockBtn.image.color = Color.gray;
				lastBuildingLevel.color = Color.red;
				buildingRatingUnEnoughtBtn.transform.parent.gameObject.SetActive(true);
				buildingRatingUnEnoughtBtn.onClick.RemoveAllListeners();
				buildingRatingUnEnoughtBtn.onClick.AddListener(() =>
				{
					BuildingUnlockNeedRating();
				});
			}
			else
			{
				lastBuildingLevel.color = new Color(0.45882353f, 0.2901961f, 0.15686275f, 1);
				buildingRatingUnEnoughtBtn.transform.parent.gameObject.SetActive(false);
			}

			// Reward previews are rebuilt on every call; an empty reward list shows the no-reward
			// marker instead.
			rewardParent.RemoveChildren();
			if (curBaseBuilding.rewards.Count > 0)
			{
				unReward.gameObject.SetActive(false);
				foreach (var item in curBaseBuilding.rewards)
				{
					UIBuildingUnlockRewardItemComponent com = await CreateBuildingUnlockRewardItemUI.Create();
					com.SetDate(item.rewardId, item.rewardNumber);
					com.transform.SetParent(rewardParent, false);
				}
			}
			else
			{
				unReward.gameObject.SetActive(true);
			}

			needSilvel.text = LargeNumberHelper.LargeNumberTransformed(curBaseBuilding.needSilver);
			// Arguments here are need first; when the comparison returns the need, the cost shows
			// red, otherwise green.
			if (LargeNumberHelper.CompareStringLarge(curBaseBuilding.needSilver, SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency) == curBaseBuilding.needSilver)
			{
				needSilvel.color = Color.red;
			}
			else
			{
				needSilvel.color = Color.green;
			}

			// Until the awaited reward items are created, UnlockBtn has no listener, so an early
			// tap does nothing.
			UnlockBtn.onClick.AddListener(UnlcokBuilcing);
		}

		/// <summary>
		/// If experience already reaches the next level's need, the level-up window is opened with
		/// a guided upgrade and this panel refreshes after the level-up; otherwise it can jump to
		/// the building GetMinStarNeed returns and open it with the research hint.
		/// </summary>
		void BuildingUnlockNeedUserLevel(bool isMoveToOtherBuilding = false)
		{
			// Does nothing once the player level meets the requirement.
			if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.userLevel >= curBaseBuilding.unlockUserLevel)
			{
				return;
			}

			// Compares experience with the next level's need; ListBaseUserUpGrade must contain a
			// row for userLevel + 1.
			if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.userExperience >= SingleInstance<Cache>.Instance.baseData.ListBaseUserUpGrade.Find(t => t.level == SingleInstance<Cache>.Instance.userInfoCache.userInfo.userLevel + 1).needExperience)
			{
				UIUserLevelInfoFactory.Show(() =>
				{
					Button upgradeBtn = UIComponentSystem.Get(UIComponent.Instance, "UIUserLevelInfo").GetComponent<UIUserLevelInfoComponent>().upGradeBtn;
					UIStatusbarCompent.Instance.GuideMaskShow(upgradeBtn.transform, false, false);
					UIGuide.Show(0, upgradeBtn.transform, false, "点击升级", async () =>
					{
						UIStatusbarCompent.Instance.GuideMaskHide();
						upgradeBtn.onClick.Invoke();
						UIStatusbarCompent.Instance.UpGradeEndAction = LockContentUpdateInfo;
					}, GuideRoleTansform.bottom, GuideRoleType.role).Coroutine();
				});
			}
			else
			{
				// Called without the flag (from UnlcokBuilcing), this branch does nothing.
				if (isMoveToOtherBuilding == true) //前往解锁该建筑所需建筑
				{
					long minNeedBuildingId = UIStatusbarCompent.Instance.GetMinStarNeed();
					UIOperationBuildingFactory.Hide();
					UIWorldComponent.Instance.CameraViewMove(UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == minNeedBuildingId).buildingTransform.localPosition, () =>
					{
						UIOperationBuildingFactory.Show(minNeedBuildingId, OperationBuildingShowActionType.研发);
					}, 1);
				}
			}
		}

		/// <summary>
		/// Asks the status bar which building and follow-up action would raise the rating, closes
		/// this panel, moves the camera there and reopens the panel for that building with the
		/// action as a finger hint.
		/// </summary>
		void BuildingUnlockNeedRating()
		{
			long moveToBuildingId;
			OperationBuildingShowActionType type;
			UIStatusbarCompent.Instance.IsWillUpgradeBuilding(out moveToBuildingId, out type);
			UIOperationBuildingFactory.Hide();
			UIWorldComponent.Instance.CameraViewMove(UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == moveToBuildingId).buildingTransform.localPosition, () =>
			{
				UIOperationBuildingFactory.Show(moveToBuildingId, type);
			}, 1);
		}
		/// <summary>
		/// Checks rating, then level, then silver; only the level failure offers help. The request
		/// sends the bare building id.
		/// </summary>
		void UnlcokBuilcing()
		{
			if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.buildingRating < curBaseBuilding.unlockLastBuildingLevel)
			{
				PromotBox.Show("建筑评分不足", 1.5f);
				return;
			}
			if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.userLevel < curBaseBuilding.unlockUserLevel)
			{
				PromotBox.Show("村庄等级不足", 1.5f);
				BuildingUnlockNeedUserLevel();
				return;
			}
			if (LargeNumberHelper.CompareStringLarge(SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency, curBaseBuilding.needSilver) == curBaseBuilding.needSilver)
			{
				PromotBox.Show("银币不足", 1.5f);
				return;
			}
			SingleInstance<Handler>.Instance.GameRequest(Protocol.GameCmd.Cmd_UnlockOperationBuilding, curBuildingId, (SocketModel message) =>
			{
				if (message.code == 400)
				{
					PromotBox.Show(message.Get<string>(), 1.5f);
				}
				else if (message.code == 200)
				{
					UIOperationBuildingFactory.Hide();

					ClientProtocol.OperationBuildingUnlockResult result = message.Get<ClientProtocol.OperationBuildingUnlockResult>();
					// Silver drops by the server-reported cost, and the unlock, goods and shelf
					// lists are replaced wholesale by the server copies.
					SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency = LargeNumberHelper.StringIntSub(SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSilverCurrency, result.needSilver);
					UIStatusbarCompent.Instance.UpdateUserInfoUI();
					SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks = result.userBuildingUnlockList;
					SingleInstance<Cache>.Instance.userInfoCache.userInfo.userUnlockBuildingSellGoods = result.userUnlockBuildingSellGoods;
					SingleInstance<Cache>.Instance.userInfoCache.userInfo.listShelvesItem = result.curShelvesList;

					// The unlock effect plays first; its callback shows the building message, and
					// rewards follow one message box per reward after that message closes.
					UIWorldComponent.Instance.CreateUnLockBuilderEffect(curBuildingId, false, () =>
					{
						string str = string.Empty;
						// Unlocked feature text is added to the message only when the config names
						// one.
						if (curBaseBuilding.unlockFunction.Length > 0)
						{
							str = "已解锁:" + curBaseBuilding.unlockFunction;
						}

						UIMessageAnimBox.Show(MessageType.建筑解锁, SingleInstance<AtlasCache>.Instance.Get(AtlasType.operationBuilding_Icon_tex).GetSprite(curBaseBuilding.miniIcon), curBaseBuilding.szName, curBaseBuilding.Description, () =>
						{
							if (curBaseBuilding.rewards.Count > 0)
							{
								foreach (ClientProtocol.BaseSynthesisTaskReward item in curBaseBuilding.rewards)
								{
									ClientProtocol.BaseSynthesis curItemDate = SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t => t.lId == item.rewardId);
									Sprite icon = SingleInstance<AtlasCache>.Instance.Get(AtlasType.Synthesis_Icon_tex).GetSprite(curItemDate.szIcon);
									UIMessageAnimBox.Show(MessageType.获得奖励, icon, curItemDate.szName, curItemDate.szDetail, null, item.rewardNumber);
								}
							}
						}, 1, str);
					});


					// The world object for the building is switched to unlocked along with any
					// linked buildings below.
					UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == curBuildingId).BuildingUnlockSet(true);
					if (curBuildingId == 2)
					{   //商店解锁的同时把水道解锁
						UIWorldComponent.Instance.CreateUnLockBuilderEffect(3, false);
						UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == 3).BuildingUnlockSet(true);
					}
					else if (curBuildingId == 6)
					{   //喷泉解锁的同时把桥解锁
						UIWorldComponent.Instance.CreateUnLockBuilderEffect(7, false);
						UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == 7).BuildingUnlockSet(true);
					}
					UIMainCompent.Instance.BuildingRedPointSet(true);

					// Unlocking the statue adds an explanatory guide that then taps its world
					// button.
					if (curBuildingId == 16)
					{   //雕像解锁说明
						UIGuide.Show(0, UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == 16).selfButton.transform, true, "解锁雕像后将在合成界面随机刷新限时的许愿任务，完成后可获得各样尘封的箱子", () =>
						{
							UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == 16).selfButton.onClick.Invoke();
						}, GuideRoleTansform.bottom, GuideRoleType.role).Coroutine();
					}
				}
			});
		}

		/// <summary>
		/// Fills the layout for unlocked buildings without goods: name, icon and detail always,
		/// level data only for ids 8 and 15.
		/// </summary>
		void UnsellContentUpdateInfo(bool isPlayAnim = false)
		{
			if (curUserBuildingDate == null || curBaseBuilding == null)
			{
				PromotBox.Show("建筑信息错误", 1.5f);
				UIOperationBuildingFactory.Hide();
				return;
			}

			unsellConten.gameObject.SetActive(true);

			unsellTitle.text = curBaseBuilding.szName;

			unsellBuilderName.text = curBaseBuilding.szName;
			unSellDetail.text = curBaseBuilding.szDetail;
			unsellBuilderIcon.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.operationBuilding_Icon_tex).GetSprite(curBaseBuilding.miniIcon);

			switch (curUserBuildingDate.lId)
			{
				case 8:
					unsellData.gameObject.SetActive(true);
					unsellLevel.text = curUserBuildingDate.curBuildingLevel.ToString();
					popularity.text = "增加离线收益：" + SingleInstance<Cache>.Instance.userInfoCache.userInfo.offlineEarningsLevel.ToString() + "%";
					addNum.text = string.Empty;
					break;
				case 15:
					unsellData.gameObject.SetActive(true);
					unsellLevel.text = curUserBuildingDate.curBuildingLevel.ToString();
					popularity.text = "当前客流量：" + SingleInstance<Cache>.Instance.userInfoCache.userInfo.attractVisitorsBaseNum.ToString() + "人/分钟";
					addNum.text = string.Empty;
					break;
				// Any other id hides the data block and returns before the progress bar and cost
				// are touched.
				default:
					unsellData.gameObject.SetActive(false);
					return;
			}

			// Progress is level over maxLevel, e.g. level 3 of 10 gives 0.3.
			float curFill = (float)curUserBuildingDate.curBuildingLevel / (float)curBaseBuilding.maxLevel;
			if (isPlayAnim == true)
			{
				unsellExpProgressEffect.DOKill(false);
				// The marker spans 310 units, from −155 at empty to 155 at full.
				unsellExpProgressEffect.localPosition = new Vector3(310 * unsellProgress.fillAmount - 155, 0, 0);
				unsellExpProgressEffect.gameObject.SetActive(true);

				unsellEffectAnim.anim.Play("tx_jzsj_1", 1);

				float durTime = unsellEffectAnim.anim.Play("tx_jzsj_1", 1).totalTime;

				DOTween.To(() => unsellProgress.fillAmount, x => unsellProgress.fillAmount = x, curFill, durTime);
				unsellExpProgressEffect.DOLocalMoveX(310 * curFill - 155, durTime).OnComplete(() =>
				{
					if (transform != null)
					{
						unsellExpProgressEffect.gameObject.SetActive(false);
						unsellProgress.fillAmount = curFill;
					}
				});
			}
			else
			{
				unsellProgress.fillAmount = curFill;
			}

			// Cost comes from the profit level row's attractVisitorsUpgradeNeed times
			// needMoreTimes; MAX only changes the label here, and the button's listener is left
			// untouched.
			var profitUpDate = SingleInstance<Cache>.Instance.baseData.ListBaseOperationUpgradeDate.Find(t => t.nLevel == curUserBuildingDate.profitLevel);
			if (profitUpDate != null && profitUpDate.attractVisitorsUpgradeNeed != 0)
			{
				unsellUpNeed.text = LargeNumberHelper.LargeNumberTransformed(LargeNumberHelper.StringPositiveMultiplication(profitUpDate.attractVisitorsUpgradeNeed.ToString(), curBaseBuilding.needMoreTimes.ToString()));
			}
			else
			{
				unsellUpNeed.text = "MAX";
			}
		}

		/// <summary>
		/// Follows the config chain through nextBuildingId (0 ends it), closes this panel, moves
		/// the camera to the next world building and invokes its world button.
		/// </summary>
		void NextBuilding()
		{
			if (curBaseBuilding.nextBuildingId == 0)
			{
				PromotBox.Show("已是最后一个建筑", 1.5f);
				return;
			}

			BaseUnlockBuilding worldBuilding = UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == curBaseBuilding.nextBuildingId);
			if (worldBuilding == null)
			{
				PromotBox.Show("无下一建筑", 1.5f);
				return;
			}
			UIOperationBuildingFactory.Hide();
			UIWorldComponent.Instance.CameraViewMove(worldBuilding.buildingTransform.localPosition, () =>
					{
						worldBuilding.selfButton.onClick.Invoke();
					}, 1);
		}
		/// <summary>
		/// Finds the previous building as the first config entry whose nextBuildingId points at the
		/// current one, then does the same camera move and button invoke as NextBuilding.
		/// </summary>
		void LastBuilding()
		{
			var lastBuilding = SingleInstance<Cache>.Instance.baseData.ListBaseBuilderUnlock.Find(t => t.nextBuildingId == curBuildingId);
			if (lastBuilding == null)
			{
				PromotBox.Show("已是第一个建筑", 1.5f);
				return;
			}

			BaseUnlockBuilding worldBuilding = UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == lastBuilding.lId);
			if (worldBuilding == null)
			{
				PromotBox.Show("无上一建筑", 1.5f);
				return;
			}
			UIOperationBuildingFactory.Hide();
			UIWorldComponent.Instance.CameraViewMove(worldBuilding.buildingTransform.localPosition, () =>
					{
						worldBuilding.selfButton.onClick.Invoke();
					}, 1);
		}

		/// <summary>
		/// Refreshes only the stock count label, and only when its text differs from the cached
		/// count.
		/// </summary>
		public void CurCountUpdate()
		{
			if (isFinishSetDate == false || curUserBuildingDate == null)
			{
				return;
			}
			if (curCount.text != curUserBuildingDate.curCount.ToString())
			{
				curCount.text = curUserBuildingDate.curCount.ToString();
			}
		}

		/// <summary>
		/// Three chained guide steps over profit, production time and sell time, only for building
		/// 2 at profit level 1.
		/// </summary>
		void OperationGuide()
		{
			if (curUserBuildingDate.lId == 2 && curUserBuildingDate.profitLevel == 1)
			{
				UIGuide.Show(0, profitUpBtn.transform, false, "利润关联物品售价，升级利润等级可提升物品售价，点击即可升级 ", () =>
				{
					profitUpBtn.onClick.Invoke();
					UIGuide.Show(0, productivityTime.transform, false, "生产关联物品生产速度，升级生产等级即可提升生产速度", () =>
					 {
						 UIGuide.Show(0, sellTime.transform, false, "出售关联物品出售速度，升级出售等级即可提升出售速度 ", () =>
												 {
												 }, GuideRoleTansform.top, GuideRoleType.role).Coroutine();
					 }, GuideRoleTansform.top, GuideRoleType.role).Coroutine();
				}, GuideRoleTansform.top, GuideRoleType.role).Coroutine();
			}
		}

		/// <summary>
		/// Per-frame work for the shop layout: carousel motion plus hold-to-repeat on the upgrade
		/// buttons.
		/// </summary>
		public void Update()
		{
			if (isUpdate == false)
			{
				return;
			}
			SellItemEffect();

			// A button scaled below 1 is taken as held; the hold timer resets as soon as none is.
			if (profitUpBtn.transform.localScale.x < 1 || productivityUpBtn.transform.localScale.x < 1 || sellUpBtn.transform.localScale.x < 1)
			{
				fTime += Time.deltaTime;
			}
			else
			{
				fTime = 0;
			}

			// After 0.8 s of hold, a click repeats every 0.1 s; profit wins over production, which
			// wins over sell, when several are held.
			if (fTime > 0.8f)
			{
				clickTime += Time.deltaTime;
				if (clickTime > 0.1f)
				{
					clickTime = 0;
					if (profitUpBtn.transform.localScale.x < 1)
					{
						profitUpBtn.onClick.Invoke();
					}
					else if (productivityUpBtn.transform.localScale.x < 1)
					{
						productivityUpBtn.onClick.Invoke();
					}
					else if (sellUpBtn.transform.localScale.x < 1)
					{
						sellUpBtn.onClick.Invoke();
					}
				}
			}
		}

		/// <summary>
		/// Refreshes the statue's world tip, chooses how the refresh button works, clears the wish
		/// items, and rebuilds them from cache or, with fewer than three tasks, after fetching from
		/// the server.
		/// </summary>
		void UpdateStatueInfo(bool isUpdateWish = true)
		{
			// A direct cast: a missing entry gives null and is skipped, but an entry of another
			// type throws.
			UnlockBuildingComponent_16 statueCon = (UnlockBuildingComponent_16)UIWorldComponent.Instance.listUnlockBuilding.Find(t => t.lBaseUnlockBuildId == 16);
			if (statueCon != null)
			{
				statueCon.WishTaskTipSet();
			}


			StatueContent.gameObject.SetActive(true);

			flushedBtn.onClick.RemoveAllListeners();
			// When TimeFunc.CheckTimeDay returns true for the last update time, refreshing first
			// requires a reward ad; otherwise the button refreshes directly and shows the other
			// icon.
			if (TimeFunc.CheckTimeDay(SingleInstance<Cache>.Instance.userInfoCache.userInfo.userStatueWishTask.updateTime))
			{
				flushedBtn.onClick.AddListener(() =>
				{
					MelravanGameHelper.ShowRewardAd(() =>
					{
						StatueFlushedTask();
					});
				});
				flushedIcon.gameObject.SetActive(false);
				videoIcon.gameObject.SetActive(true);
			}
			else
			{
				flushedBtn.onClick.AddListener(StatueFlushedTask);
				flushedIcon.gameObject.SetActive(true);
				videoIcon.gameObject.SetActive(false);
			}

			if (statueWishTaskList == null)
			{
				statueWishTaskList = new List<UIStatueWishTaskItemComponent>();
			}
			if (statueWishTaskList.Count > 0)
			{
				foreach (UIStatueWishTaskItemComponent item in statueWishTaskList)
				{
					item.RemoveSelf();
				}
				statueWishTaskList.Clear();
			}
			statueWishTaskParent.RemoveChildren();
			// Fetching is skipped when isUpdateWish is false, as after a manual refresh that just
			// stored fresh data.
			if (isUpdateWish == true && SingleInstance<Cache>.Instance.userInfoCache.userInfo.userStatueWishTask.taskBaseId.Count < 3)
			{
				SingleInstance<Handler>.Instance.GameRequest(Protocol.GameCmd.Cmd_UpdateStatueWishTaskInfo, false, (SocketModel message) =>
				{
					if (message.code == 400)
					{
						PromotBox.Show(message.Get<string>(), 1.5f);
					}
					else if (message.code == 200)
					{
						SingleInstance<Cache>.Instance.userInfoCache.userInfo.userStatueWishTask = message.Get<ClientProtocol.UserStatueWishTask>();
						CreateStatueItem();
						return;
					}
				});
			}
			else
			{
				CreateStatueItem();
			}
		}

		/// <summary>
		/// async void: creates one item per task id in order, then moves the first task currently
		/// in progress to the top and stops.
		/// </summary>
		async void CreateStatueItem()
		{
			if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.userStatueWishTask.taskBaseId.Count > 0)
			{
				foreach (var item in SingleInstance<Cache>.Instance.userInfoCache.userInfo.userStatueWishTask.taskBaseId)
				{
					UIStatueWishTaskItemComponent com = await CreateStatueWishTaskItemUI.Create();
					com.SetDate(item);
					com.transform.SetParent(statueWishTaskParent, false);
					com.gotoFinishTaskAction = StatueGotoFinishTask;
					com.ReceiveTaskAction = StatueReceiveTask;
					com.ReceiveRewardAction = StatueReceiveReward;
					statueWishTaskList.Add(com);
				}

				foreach (UIStatueWishTaskItemComponent item in statueWishTaskList)
				{
					if (item.isTaskDoingNow == true)
					{
						item.transform.SetAsFirstSibling();
						return;
					}
				}
			}
		}

		/// <summary>
		/// Closes the panel and switches to the synthesis screen, without the isInWorld check used
		/// by ToInSynthesisBtn.
		/// </summary>
		void StatueGotoFinishTask()
		{
			UIOperationBuildingFactory.Hide();
			UIHandoff.Show(() =>
			{
				UISynthesisFactory.Show();
			});
			UIMainCompent.Instance.CurUserInSet(CurUserIn.合成);

		}

		/// <summary>
		/// Only one wish-type synthesis task may exist at a time; on success the new task is added
		/// to the cache and the statue view rebuilt.
		/// </summary>
		void StatueReceiveTask(long taskBaseId)
		{
			if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.listSynthesisTasks.Find(t => t.taskType == ClientProtocol.SynthesisTaskType.许愿) != null)
			{
				PromotBox.Show("存在未完成或未领取奖励的许愿任务", 1.5f);
				return;
			}
			SingleInstance<Handler>.Instance.GameRequest(Protocol.GameCmd.Cmd_WishTaskReceive, taskBaseId, (SocketModel message) =>
			{
				if (message.code == 400)
				{
					PromotBox.Show(message.Get<string>(), 1.5f);
				}
				else if (message.code == 200)
				{
					SingleInstance<Cache>.Instance.userInfoCache.userInfo.listSynthesisTasks.Add(message.Get<ClientProtocol.SynthesisTask>());

					UpdateStatueInfo();
				}
			});
		}

		/// <summary>
		/// Checks locally that the task exists and finishCount has reached the config's taskCount,
		/// then asks the server to finish it.
		/// </summary>
		void StatueReceiveReward(long taskId)
		{
			ClientProtocol.SynthesisTask userWishTask = SingleInstance<Cache>.Instance.userInfoCache.userInfo.listSynthesisTasks.Find(t => t.taskId == taskId);
			if (userWishTask == null)
			{
				PromotBox.Show("任务不存在或已完成", 1.5f);
				return;
			}

			//检查是否完成
			ClientProtocol.BaseWishSynthesisTask baseWishTask = SingleInstance<Cache>.Instance.baseData.ListBaseWishSynthesisTask.Find(t => t.lId == userWishTask.lBaseId);
			if (userWishTask.finishCount < baseWishTask.taskCount)
			{
				PromotBox.Show("未完成", 1.5f);
				return;
			}

			SingleInstance<Handler>.Instance.GameRequest(Protocol.GameCmd.Cmd_WishTaskFinish, taskId, (SocketModel message) =>
			{
				if (message.code == 400)
				{
					PromotBox.Show(message.Get<string>(), 1.5f);
				}
				else if (message.code == 200)
				{
					ClientProtocol.WishTaskFinishResult result = message.Get<ClientProtocol.WishTaskFinishResult>();
					// Task lists, statue task ids, shelves and seashell count are all replaced
					// from the result.
					SingleInstance<Cache>.Instance.userInfoCache.userInfo.listSynthesisTasks = result.synthesisTasks;
					SingleInstance<Cache>.Instance.userInfoCache.userInfo.userStatueWishTask.taskBaseId = result.statueWishTaskId;
					SingleInstance<Cache>.Instance.userInfoCache.userInfo.listShelvesItem = result.curShelves;
					SingleInstance<Cache>.Instance.userInfoCache.userInfo.nSeashellCurrency = result.userSeashell;

					// Only the first currency reward is animated, starting from the finished
					// item's icon; that item is looked up before UpdateStatueInfo below removes
					// the items.
					if (baseWishTask.currencyReward.Count != 0)
					{
						UIStatusbarCompent.Instance.ReceiveCcurrency(statueWishTaskList.Find(t => t.curItemTaskId == taskId).rewardIcon.transform.position,
							baseWishTask.currencyReward[0].type, baseWishTask.currencyReward[0].nCount, () =>
							{
								UIStatusbarCompent.Instance.UpdateUserInfoUI();
							}, false, 1, ReceiveAnimType.右下散开);
					}
					UpdateStatueInfo();

					//新手指引
					if (SingleInstance<Cache>.Instance.userInfoCache.userInfo.guideStep == 1009)
					{
						SingleInstance<Cache>.Instance.userInfoCache.userInfo.guideStep++;
						UIMainCompent.Instance.SaveGuideStep();
						UIGuide.ShowRole("果然得到了<color=\"#FF0000\">尘封</color>尘封已久的<color=\"#FF0000\">箱子</color>，箱子里面装了尘封的道具，需要<color=\"#FF0000\">相同元素</color>来<color=\"#FF0000\">解锁</color>解锁。", GuideRoleTansform.top, null, true, GuideRoleType.chief).Coroutine();
					}
					PromotBox.Show("领取成功", 1.5f);
				}
			});
		}

		/// <summary>
		/// Shows the wait overlay and removes the refresh listener so the request cannot be sent
		/// twice; on success UpdateStatueInfo(false) redraws from the returned data and rewires the
		/// button.
		/// </summary>
		void StatueFlushedTask()
		{
			Wait.Show();
			flushedBtn.onClick.RemoveAllListeners();
			SingleInstance<Handler>.Instance.GameRequest(Protocol.GameCmd.Cmd_UpdateStatueWishTaskInfo, true, (SocketModel message) =>
			{
				if (message.code == 400)
				{
					PromotBox.Show(message.Get<string>(), 1.5f);
					Wait.Hide();
				}
				else if (message.code == 200)
				{
					SingleInstance<Cache>.Instance.userInfoCache.userInfo.userStatueWishTask = message.Get<ClientProtocol.UserStatueWishTask>();
					UpdateStatueInfo(false);
					PromotBox.Show("刷新成功", 1.5f);
					Wait.Hide();
				}
			});
		}
	}
}
