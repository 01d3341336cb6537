/*
 * Path data types and the first unlockable building. The path classes hold a path in two forms,
 * plain float coordinates and Unity Vector3 lists, each with a length and, in the wrapper classes,
 * a building id. UnlockBuildingComponent_01 fixes its building id to 1 and finds its child
 * transforms under the parent World object. It sets the unlocked or empty visuals from the
 * player's unlock records, and routes both buttons and a long press to the click callback.
 */
using System;
using System.Collections.Generic;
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

namespace ET
{
	public class UnlockPathPoint
	{
		public float x;
		public float y;
		public float z;
	}
	
	public class UnlcokPathData
	{
		public List<UnlockPathPoint> path;
		public float distance;
	}

	public class UnlockBuildingPath
	{
		public long lid;
		public UnlcokPathData pathData;
	}

	public class UnlockPathDataU3d
	{
		public List<Vector3> path;
		public float distance;
	}

	public class UnlockBuildingPathU3d
	{
		public long lid;
		public UnlockPathDataU3d pathData;
	}
	
	public class UnlockBuildingComponent_01 : BaseUnlockBuilding
	{
		#region 配置
		
		/// <summary>
		/// Seconds the operation button has stayed scaled below 1; Update resets it when the scale
		/// returns.
		/// </summary>
		private float fTime;
		
		/// <summary>
		/// Order matters: transforms must be found before the buttons get listeners, and InitSet
		/// runs last.
		/// </summary>
		public void Awake(Action<BaseUnlockBuilding> callback)
		{
			this.onUnlockBuildingClick = callback;
			FindComponent();
			RegComponentEvent();
			this.InitSet();
		}

		private void FindComponent()
		{
			this.lBaseUnlockBuildId = 1;
			this.transform = this.GetParent<World>().GameObject.transform;
			this.buildingTransform = this.transform.Find("UnlockBuilding");
			this.target = this.transform.Find("target");
			this.rawOrSellPlace = this.transform.Find("rawOrSellPlace");
			this.productsPlace = this.transform.Find("productsPlace");
			selfButton = this.transform.Find("UnlockBuilding/buildingCanvas/Button").GetComponent<ToMinButton>();
			buildingImg = this.transform.Find("UnlockBuilding/buildingCanvas/buildingIcon");
			nullImg = selfButton.transform.Find("nullImg");
			curStage = nullImg.transform.Find("curStage");
			stageValueImg = curStage.Find("Canva/stageIcon/stageBg/stageValueImg").GetComponent<Image>();
			stageValueText = curStage.Find("Canva/stageIcon/stageBg/stageValueText").GetComponent<Text>();
			baseBuildingDate = SingleInstance<Cache>.Instance.baseData.ListBaseBuilderUnlock.Find(t => t.lId == lBaseUnlockBuildId);
			var unlck = SingleInstance<Cache>.Instance.userInfoCache.userInfo.userBuilderUnlocks.Find(t => t.lId == lBaseUnlockBuildId);
			// BuildingUnlockSet needs buildingImg, nullImg, rawOrSellPlace and productsPlace,
			// which are found above; the building counts as unlocked when the player has a record
			// for id 1.
			BuildingUnlockSet(unlck != null);
			fabricateTime = buildingImg.transform.Find("fabricateTime");
			fabricateTimeValue = fabricateTime.Find("value").GetComponent<Image>();
			OperationBtn = buildingImg.GetComponent<Button>();
			isOperation = false;
		}
		
		public override void SelfBuildingUnlockSet()
		{

		}
		
		/// <summary>
		/// Runs after FindComponent, so every raw/sell and product child ends hidden even if
		/// BuildingUnlockSet just showed it; the product children's first children keep their
		/// earlier state.
		/// </summary>
		private void InitSet()
		{
			if (this.rawOrSellPlace.childCount > 0)
			{
				for (int i = 0; i < this.rawOrSellPlace.childCount; i++)
				{
					this.rawOrSellPlace.GetChild(i).gameObject.SetActive(false);
				}
			}
			if (this.productsPlace.childCount > 0)
			{
				for (int i = 0; i < this.productsPlace.childCount; i++)
				{
					this.productsPlace.GetChild(i).gameObject.SetActive(false);
				}
			}
		}
		
		private void RegComponentEvent()
		{
			selfButton.onClick.AddListener(OnUnlockBuildingClick);
			OperationBtn.onClick.AddListener(OnUnlockBuildingClick);
		}
		
		public override void OnUnlockBuildingClick()
		{
			this.onUnlockBuildingClick?.Invoke(this);
		}
		#endregion
		#region 逻辑
		/// <summary>
		/// Once the button's x scale has stayed below 1 for more than 2 seconds, the callback fires
		/// on every update until the scale returns to 1 or more.
		/// </summary>
		public void Update()
		{
			if (OperationBtn.transform.localScale.x < 1.0f)
			{
				fTime += Time.deltaTime;
				if (fTime > 2)
				{
					this.onUnlockBuildingClick?.Invoke(this);
				}
			}
			else
			{
				fTime = 0;
			}
			
		}
		#endregion
	}
}
