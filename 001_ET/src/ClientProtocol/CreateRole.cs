/*
 * Carries a new role's element, six float attribute values, a description and two string lists,
 * with no behavior of its own.
 */
using System;
using System.Collections.Generic;
namespace ClientProtocol
{
    //创建英雄（弟子）请求协议
    [Serializable] public class CreateRole
    {      
        //基础属性
        public long lId;
        /// <summary>
        /// 元素
        /// </summary>
        public ELEMENT eLEMENT;
        public float fGodsprite; // 天资值
        public float fBone;
        public float fUnderstand; // 理解
        public float fSprite; // 仙缘
        public float fCharm;
        public float fLucky;
        /// <summary>
        /// 角色简介
        /// </summary>
        public string szDescription;

        /// <summary>
        /// If the sender never assigns listLine or listSpecial, that list stays null rather than
        /// empty.
        /// </summary>
        public List<string> listLine;
        public List<string> listSpecial;
        public string szDetail;
    }
}
