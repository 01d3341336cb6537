/*
 * Header for a part row that shows the synthesis kind's enum name as its text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
	public class UICollectionPartNameComponent : Entity
	{
		public Transform transform;

 	    public Text name;

        public void SetDate(ClientProtocol.BaseSynthesis.SynthesisKind kind)
        {
            name.text = kind.ToString();
        }
    }

}
