/*==========================================================
    Summary： 文字转换帮助类
    Time：    2021.07.13
 * ========================================================*/

using System;
using ClientProtocol;
using UnityEngine;

namespace ET
{
    /// <summary>
    /// Static lookups that map quality levels 1 to 5, ELEMENT values and professions to sprite
    /// names, hex colors and rich-text strings. Color constants are six hex digits without '#'; the
    /// methods here add it inside "&lt;color=#...&gt;" tags.
    /// </summary>
    public static class ImageHelper
    {
        /// <summary>
        /// Used inside "&lt;color=#xxxxxx&gt;" tags. NavyBlueColor and DarkBlue hold the same
        /// value.
        /// </summary>
        public const string CarmineRedColor = "d0726b";//鲜红
        public const string NavyBlueColor = "367976";    //侧关
        public const string GrassGreenColor = "2dae0a";//草绿
        public const string WhiteColor = "eeeeee"; //白色
        public const string RedColor = "D64139";

        /// <summary>
        /// Quality colors in order of quality 1 to 5, as used by GetColorRichTxt.
        /// </summary>
        public const string LowerQualityColor = "7e8689";  //下品
        public const string MidQualityColor = "508945";//中品
        public const string UpQualityColor = "4d8ea6"; //上品
        public const string HightestQualityColor = "984f8b";//极品
        public const string GodQualityColor = "dba000";//神品

        public const string RedTitleColor = "a9684e";  //红色
        public const string BlueTitleColor = "64909d"; //蓝色

        public const string DarkBlue = "367976";
        /// <summary>
        /// 获取角色元素颜色从服务器返回的角色的五行数值
        /// </summary>
        public static Color32 GetEleColor(ELEMENT ele)
        {
            // Every color has alpha 50 of 255. ELEMENT.无, MaxCount and unknown values all fall to
            // red (255, 0, 0, 50).
            switch (ele)
            {
                case ELEMENT.金:
                    return new Color32(255, 253, 235, 50);
                case ELEMENT.水:
                    return new Color32(2, 16, 70, 50);
                case ELEMENT.木:
                    return new Color32(137, 253, 122, 50);
                case ELEMENT.火:
                    return new Color32(241, 59, 59, 50);
                case ELEMENT.土:
                    return new Color32(255, 161, 60, 50);
                case ELEMENT.MaxCount:
                    return new Color32(255, 0, 0, 50);
                default:
                    return new Color32(255, 0, 0, 50);
            }
        }
        /// <summary>
        /// 获取角色头像
        /// </summary>
        public static string GetHeroHeadWithHeroId(long heroId) => heroId.ToString();
        /// <summary>
        /// 获取技能标记
        /// </summary>
        public static string GetProfessionalImgWithProfessionalId(ClientProtocol.Professional.EProfessional eProfessional)
        {
            // MaxCount and unknown professions return "0" rather than an empty string.
            switch (eProfessional)
            {
                case ClientProtocol.Professional.EProfessional.金石:
                    return "talent_mining";
                case ClientProtocol.Professional.EProfessional.庖厨:
                    return "talent_cooking";
                case ClientProtocol.Professional.EProfessional.田猎:
                    return "talent_hunting";
                case ClientProtocol.Professional.EProfessional.伐樵:
                    return "talent_lumbering";
                case ClientProtocol.Professional.EProfessional.铸器:
                    return "talent_manufacture";
                case ClientProtocol.Professional.EProfessional.MaxCount:
                    return "0";
                default:
                    return "0";
            }
        }

        /// <summary>
        /// 传入类型、数值返回对应的文本
        /// </summary>
        /// <param name="key">能力类型</param>
        /// <param name="value">数值</param>
        /// <param name="IsRequire">是否满足条件</param>
        public static string GetRequireEqStrOrNo(string key, float value, bool IsRequire, Einheit eEinheit = Einheit.整数)
        {
            // When met, the text is green with " + " before the value; when not met, it is red
            // with two spaces and no plus. Each result ends with "\n" so results can be
            // concatenated line by line.
            if (IsRequire)
            {
                if (eEinheit == Einheit.百分比)
                {
                    // Percent mode shows value × 100 rounded to a whole number. Decimal rounding
                    // defaults to round-half-to-even, so 0.125 gives 12.5, which rounds to 12,
                    // producing "key + 12%".
                    decimal fDisplayEnergy = Math.Round(Convert.ToDecimal(value * 100), 0);
                    return $"<color=#{GrassGreenColor}>{key} + {fDisplayEnergy}%</color>\n";
                }
                return $"<color=#{GrassGreenColor}>{key} + {value}</color>\n";
            }
            else
            {
                if (eEinheit == Einheit.百分比)
                {
                    decimal fDisplayEnergy = Math.Round(Convert.ToDecimal(value * 100), 0);
                    return $"<color=#{CarmineRedColor}>{key}  {fDisplayEnergy}%</color>\n";
                }
                return $"<color=#{CarmineRedColor}>{key}  {value}</color>\n";
            }

        }

        /// <summary>
        /// 设置富文本文字内容
        /// </summary>
        /// <param name="str">string</param>
        /// <param name="colorStr">颜色代码,请按ImageHelper 定义  </param> 
        public static string SetRichTxtWithColor(string str, string colorStr) => $"<color=#{colorStr}>{str}</color>";

        public static string DisplayUINum(long num)
        {
            return "";
        }


        /// <summary>
        /// 通过品质返回对应品质颜色富文本
        /// </summary>
        /// <param name="str">文字内容</param>
        /// <param name="quality">品质</param>
        public static string GetColorRichTxt(string str, int quality)
        {

            // Quality outside 1 to 5 returns the text untagged.
            switch (quality)
            {
                case 1:
                    return $"<color=#{LowerQualityColor}>{str}</color>";
                case 2:
                    return $"<color=#{MidQualityColor}>{str}</color>";
                case 3:
                    return $"<color=#{UpQualityColor}>{str}</color>";
                case 4:
                    return $"<color=#{HightestQualityColor}>{str}</color>";
                case 5:
                    return $"<color=#{GodQualityColor}>{str}</color>";
                default:
                    return str;
            }
        }

        /// <summary>
        /// 通过品质返回对应的品质名称
        /// </summary>
        /// <param name="quality">品质</param>
        public static string GetQualityStr(int quality)
        {
            // Returns an empty string for quality outside 1 to 5.
            switch (quality)
            {
                case 1:
                    return "下品";
                case 2:
                    return "中品";
                case 3:
                    return "上品";
                case 4:
                    return "极品";
                case 5:
                    return "神品";
                default:
                    return "";
            }
        }

        public static string GetWpkImgSpritImg(int quality)
        {
            // The sprite suffix equals the quality, for example 3 gives "wpk_top_3". Other values
            // give "".
            switch (quality)
            {
                case 1:
                    return "wpk_top_1";
                case 2:
                    return "wpk_top_2";
                case 3:
                    return "wpk_top_3";
                case 4:
                    return "wpk_top_4";
                case 5:
                    return "wpk_top_5";
                default:
                    return "";
            }
        }

        /// <summary>
        /// 大图圆环边框
        /// </summary>
        public static string GetQualityCircleBorder(int quality)
        {
            // Same scheme as the method above with the "jg_wpk_top_2_" prefix: the suffix is the
            // quality, and anything outside 1 to 5 gives "".
            switch (quality)
            {
                case 1:
                    return "jg_wpk_top_2_1";
                case 2:
                    return "jg_wpk_top_2_2";
                case 3:
                    return "jg_wpk_top_2_3";
                case 4:
                    return "jg_wpk_top_2_4";
                case 5:
                    return "jg_wpk_top_2_5";
                default:
                    return "";
            }
        }

        /// <summary>
        /// 战斗道具设备图片（暂无）
        /// </summary>
        public static string GetWpkzspEqImgName(ClientProtocol.BaseEquipment.Type type)
        {
            return "ZD_tb_16";
        }

        /// <summary>
        /// 五行等级图片
        /// </summary>
        public static string GetWpkFiveEleImgName(ELEMENT ele)
        {
            // Maps 金 through 土 to suffixes 1 to 5 in enum-case order; 无, MaxCount and others give
            // "".
            switch (ele)
            {
                case ELEMENT.金:
                    return "wpk_btm_sx_1";
                case ELEMENT.水:
                    return "wpk_btm_sx_2";
                case ELEMENT.木:
                    return "wpk_btm_sx_3";
                case ELEMENT.火:
                    return "wpk_btm_sx_4";
                case ELEMENT.土:
                    return "wpk_btm_sx_5";
                case ELEMENT.无:
                    return "";
                case ELEMENT.MaxCount:
                    return "";
                default:
                    return "";
            }
        }

        /// <summary>
        /// 物品品质底图
        /// </summary>
        public static string GetWpkBgImg(int quality)
        {
            switch (quality)
            {
                case 1:
                    return "wpk_btm_1";
                case 2:
                    return "wpk_btm_2";
                case 3:
                    return "wpk_btm_3";
                case 4:
                    return "wpk_btm_4";
                case 5:
                    return "wpk_btm_5";
                default:
                    return "";
            }
        }

        /// <summary>
        /// 转入小资源图片中文为2位
        /// </summary>
        public static string GetFiveEleImgName(ELEMENT ele)
        {
            // The numbering differs from GetWpkFiveEleImgName: 金 is 1, 木 is 2, 土 is 3, 水 is 4 and
            // 火 is 5.
            switch (ele)
            {
                case ELEMENT.金:
                    return "YX_ZY1";
                case ELEMENT.水:
                    return "YX_ZY4";
                case ELEMENT.木:
                    return "YX_ZY2";
                case ELEMENT.火:
                    return "YX_ZY5";
                case ELEMENT.土:
                    return "YX_ZY3";
                case ELEMENT.MaxCount:
                    return "";
                default:
                    return "";
            }
        }

        /// <summary>
        /// /设置富文本文字内容（例如材料左下角标是否符合条件）
        /// </summary>
        public static string GetRequireStrOrNo(string str, bool IsRequire, string requireColor = NavyBlueColor, string noRequireColor = CarmineRedColor)
        {
            // The colors default to NavyBlueColor when met and CarmineRedColor when not, and
            // callers can pass their own hex values.
            if (IsRequire)
            {
                return $"<color=#{requireColor}>{str}</color>";
            }
            else
            {
                return $"<color=#{noRequireColor}>{str}</color>";
            }
        }

        /// <summary>
        /// 根据数值获取对应的spritename
        /// </summary>
        public static string GetQualityImg(int quality)
        {
            // Quality 1 gives "" like out-of-range values, so only qualities 2 to 5 get a tag (N,
            // R, SR, SSR).
            switch (quality)
            {
                case 1:
                    return "";
                case 2:
                    return "N";
                case 3:
                    return "R";
                case 4:
                    return "SR";
                case 5:
                    return "SSR";
                default:
                    return "";
            }
        }
        public static string GetTaskQulityImg(int quality)
        {
            // The suffix is the quality minus one, for example 4 gives "ysz_jz_lp_3"; quality 1
            // has no sprite.
            switch (quality)
            {
                case 1:
                    return "";
                case 2:
                    return "ysz_jz_lp_1";
                case 3:
                    return "ysz_jz_lp_2";
                case 4:
                    return "ysz_jz_lp_3";
                case 5:
                    return "ysz_jz_lp_4";
                default:
                    return "";
            }
        }

        /// <summary>
        /// 返回选择框物品框带有品质的底
        /// </summary>
        public static string GetSelectionItemBg(int quality)
        {
            // The suffix equals the quality with the "zm_" prefix; anything outside 1 to 5 gives
            // "".
            switch (quality)
            {
                case 1:
                    return "zm_wpk_btm_1";
                case 2:
                    return "zm_wpk_btm_2";
                case 3:
                    return "zm_wpk_btm_3";
                case 4:
                    return "zm_wpk_btm_4";
                case 5:
                    return "zm_wpk_btm_5";
                default:
                    return "";
            }
        }
        /// <summary>
        /// 获取抽卡娘的环
        /// </summary>
        public static string GetDrawCardsBg(int quality)
        {
            // Qualities 1 and 2 share a sprite, and higher quality maps to a lower sprite number.
            // The three methods below follow the same pattern with their own numbers.
            switch (quality)
            {
                case 1:
                    return "FMC_tb_26";
                case 2:
                    return "FMC_tb_26";
                case 3:
                    return "FMC_tb_21";
                case 4:
                    return "FMC_tb_16";
                case 5:
                    return "FMC_tb_10";
                default:
                    return "";
            }
        }

        /// <summary>
        /// 获取抽卡娘的背景
        /// </summary>
        public static string GetDrawCardsBk(int quality)
        {
            switch (quality)
            {
                case 1:
                    return "FMC_tb_27";
                case 2:
                    return "FMC_tb_27";
                case 3:
                    return "FMC_tb_22";
                case 4:
                    return "FMC_tb_17";
                case 5:
                    return "FMC_tb_11";
                default:
                    return "";
            }
        }
        /// <summary>
        /// 获取抽卡娘的外发光
        /// </summary>
        public static string GetDrawCardsNickBg(int quality)
        {
            switch (quality)
            {
                case 1:
                    return "FMC_tb_28";
                case 2:
                    return "FMC_tb_28";
                case 3:
                    return "FMC_tb_23";
                case 4:
                    return "FMC_tb_18";
                case 5:
                    return "FMC_tb_12";
                default:
                    return "";
            }
        }

        /// <summary>
        /// 获取抽卡娘的中间内发光
        /// </summary>
        public static string GetDrawCardsNickBk(int quality)
        {
            switch (quality)
            {
                case 1:
                    return "FMC_tb_30";
                case 2:
                    return "FMC_tb_30";
                case 3:
                    return "FMC_tb_25";
                case 4:
                    return "FMC_tb_20";
                case 5:
                    return "FMC_tb_14";
                default:
                    return "";
            }
        }

        /// <summary>
        /// 获取兽种头像却图，请先转换为ID
        /// </summary>
        public static string GetHeroImg(long heroId)
        {
            // Ids fall into bands of four: below 5 (including 0 and negatives), 5 to 8, 9 to 12,
            // 13 to 16, and anything above 16. For example, 10 gives "蛇".
            if (heroId < 5)
            {
                return "鸽子";
            }
            else if (heroId > 4 && heroId < 9)
            {
                return "狼";
            }
            else if (heroId > 8 && heroId < 13)
            {
                return "蛇";
            }
            else if (heroId > 12 && heroId < 17)
            {
                return "熊";
            }
            else if (heroId > 16)
            {
                return "鹰";
            }
            else
            {
                return "";
            }
        }


    }
}
