/*
 * Two two-member enums numbered 0 and 1, and a struct that pairs two strings.
 */
using UnityEngine;

namespace ET
{
    public enum GuideRoleTansform
    {
        top,
        bottom
    }

    public enum GuideRoleType
    {
        role,
        chief
    }

    public struct GoodsInfo
    {
        public string name;
        public string introduction;
    }
}
