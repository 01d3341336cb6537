/*
 * Collects the distinct synthesis kinds among the user's unlocked synthesis ids.
 */
using System.Collections.Generic;
using ClientProtocol;
using UnityEngine;

namespace ET
{
    public static class UserDataHelper
    {
        public static List<BaseSynthesis.SynthesisKind> GetUserCurSynthesisKind()
        {
            List<BaseSynthesis.SynthesisKind> synthesisKinds = new List<BaseSynthesis.SynthesisKind>();
            foreach (var id in SingleInstance<Cache>.Instance.userInfoCache.userInfo.unlockSynthesisList)
            {
                // Finds the base synthesis entry whose lId matches the unlocked id.
                var kind = SingleInstance<Cache>.Instance.baseData.ListBaseSynthesis.Find(t=>t.lId==id).synthesisKind;
                // Keeps each kind once, in the order it is first seen.
                if (!synthesisKinds.Contains(kind))
                {
                    synthesisKinds.Add(kind);
                }
            }
            return synthesisKinds;
        }
    }
}
