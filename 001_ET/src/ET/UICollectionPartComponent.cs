/*
 * Fills one part row with the items of a synthesis kind, starting from its level 1 entry and
 * following each synthesizedToId link.
 */
using System;
using UnityEngine;

namespace ET
{
	public class UICollectionPartComponent : Entity
	{
		public Transform transform;

        public ClientProtocol.BaseSynthesis.SynthesisKind synthesisKind;
 
        public async void SetDate(ClientProtocol.BaseSynthesis.SynthesisKind kind)
        {
            synthesisKind = kind;

            //合成（分赛）分类中第一级的合成品
            var baseSynthesi = Cache.Instance.baseData.ListBaseSynthesis.Find(t => (t.synthesisKind == synthesisKind && t.nLevel == 1));
            if (baseSynthesi == null)
            {
                return;
            }
            long itemId = baseSynthesi.lId;
            // A synthesizedToId of 0 ends the chain; for example, level 1 id 10 pointing to 11,
            // which points to 0, adds items 10 and 11 in that order.
            while (itemId != 0)
            {
                var item = await CreateCollectionPartItemUI.Create();
                item.SetDate(itemId);
                item.transform.SetParent(transform,false);
                itemId = Cache.Instance.baseData.ListBaseSynthesis.Find(t => t.lId == itemId).synthesizedToId;
            }

         
        }
	}

}
