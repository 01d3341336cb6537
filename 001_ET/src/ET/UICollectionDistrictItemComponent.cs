/*
 * Provides one selectable district entry for a collection screen, plus a factory that instantiates
 * it. CreateCollectionDistrictItemUI.Create builds the UICollectionDistrictItem UI and returns its
 * component. The awake system fills the transform, button, icon and redPoint fields before any
 * caller uses the item. A caller then passes a district to SetDate and may assign
 * DistrictItemAction. A tap plays the button sound and passes the item to that callback.
 */
using System;
using ClientProtocol;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    public class CreateCollectionDistrictItemUI
    {
        public static async ETTask<UICollectionDistrictItemComponent> Create()
        {
            await ETTask.CompletedTask;
            return EX.CreateUI<UICollectionDistrictItemComponent>(Game.Scene,"UICollectionDistrictItem").GetComponent<UICollectionDistrictItemComponent>();
        }
    }

    public class UICollectionDistrictItemComponent: Entity
    {
        public Transform transform;

        public Button selfBtn;
        /// <summary>
        /// Holds the district last passed to SetDate, so a click listener can read which district
        /// this entry shows; it keeps the enum default until SetDate runs.
        /// </summary>
        public BaseSynthesis.SynthesisDistrict selfDistrict;
        public Image icon;
        public Transform redPoint;


        /// <summary>
        /// A parent assigns this callback to learn which entry was tapped. If it is left null, a
        /// tap only plays the sound.
        /// </summary>
        public Action<UICollectionDistrictItemComponent> DistrictItemAction;

        /// <summary>
        /// Shows or hides the red point from isRedPoint, which defaults to hidden, records the
        /// district and loads that district's sprite from the Synthesis_Icon_tex atlas. A district
        /// with no matching case leaves the previous sprite on the icon.
        /// </summary>
        public void SetDate(BaseSynthesis.SynthesisDistrict district, bool isRedPoint = false)
        {
            redPoint.gameObject.SetActive(isRedPoint);
            selfDistrict = district;
            switch (district)
            {
                case BaseSynthesis.SynthesisDistrict.建筑区:
                    icon.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.Synthesis_Icon_tex).GetSprite("JZQ_tb_005");
                    break;
                case BaseSynthesis.SynthesisDistrict.维修区:
                    icon.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.Synthesis_Icon_tex).GetSprite("DJ_tb_wxrq_005");
                    break;
                case BaseSynthesis.SynthesisDistrict.武器区:
                    icon.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.Synthesis_Icon_tex).GetSprite("ZBRQ_tb_002");
                    break;
                case BaseSynthesis.SynthesisDistrict.魔法炼金区:
                    icon.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.Synthesis_Icon_tex).GetSprite("MFSC_tb_017");
                    break;
                case BaseSynthesis.SynthesisDistrict.食物区:
                    icon.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.Synthesis_Icon_tex).GetSprite("SW_tb_011");
                    break;
                case BaseSynthesis.SynthesisDistrict.纺织区:
                    icon.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.Synthesis_Icon_tex).GetSprite("FSFZ_tb_011");
                    break;
                case BaseSynthesis.SynthesisDistrict.农艺区:
                    icon.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.Synthesis_Icon_tex).GetSprite("YYKJ_tb_009");
                    break;
                case BaseSynthesis.SynthesisDistrict.饰品区:
                    icon.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.Synthesis_Icon_tex).GetSprite("SS_tb_rq_003");
                    break;
                case BaseSynthesis.SynthesisDistrict.道具:
                    icon.sprite = SingleInstance<AtlasCache>.Instance.Get(AtlasType.Synthesis_Icon_tex).GetSprite("BBD_0000_03");
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// The awake system wires this to selfBtn. The sound plays before the callback runs, and
        /// the null-conditional call skips the callback when no listener is set.
        /// </summary>
        public void OnSelfBtnClick()
        {
            AudioClip clip = EX.GetBundle<AudioClip>(Game.Scene, "button");
            SingleInstance<MusicManager>.Instance.PlayEffect(clip, 1f, 1f);
            DistrictItemAction?.Invoke(this);
        }
    }
}
