/*
 * Binds one mail message to a row. The awake system takes the row's transform from the parent UI's
 * game object. SetData then fills the row's value text and shows the take marker when the mail's
 * isTake is set.
 */
using ClientProtocol;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    /// <summary>
    /// One mail row of the mail window.
    /// </summary>
    public class UIEmailItem : Entity
    {
        public Transform transform;
        private EmailPush data;

        public void SetData(EmailPush data)
        {
            this.data = data;
            transform.Find("value").GetComponent<Text>().text = data.szValue;
            transform.Find("take").gameObject.SetActive(data.isTake);
        }

        public EmailPush GetData()
        {
            return data;
        }
    }

    public class UIEmailItemAwakeSystem : AwakeSystem<UIEmailItem>
    {
        public override void Awake(UIEmailItem self)
        {
            self.transform = self.GetParent<UI>().GameObject.transform;
        }
    }
}
