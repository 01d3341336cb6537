/*
 * Holds a visitor's protocol data and the Unity transform of its owning Player; the awake system
 * sets the transform first, then stores the data through Awake, which exposes it read-only via
 * Data and GetVisitorId.
 */
using UnityEngine;

namespace ET
{
    #region 游民角色数据

    public class GameWorldVisitorDateComponent : Entity
    {
        public Transform transform;
        protected ClientProtocol.UserVisitor data;
        
        private ClientProtocol.UserVisitor baseVisitor;
        public ClientProtocol.UserVisitor Data => data;
        /// <summary>
        /// Reads lId from the stored data, so it must only be called after Awake has assigned it.
        /// </summary>
        public long GetVisitorId()
        {
            return data.lId;
        }
        #region 初始化

        public void Awake(ClientProtocol.UserVisitor data)
        {
            this.data = data;
            //重置数据
            ResetData();
        }

        private void ResetData()
        {
            
        }

        #endregion
    }

    [ObjectSystem]
    public class GameWorldVisitorDateComponentAwack : AwakeSystem<GameWorldVisitorDateComponent,
        ClientProtocol.UserVisitor>
    {
        public override void Awake(GameWorldVisitorDateComponent self, ClientProtocol.UserVisitor data)
        {
            //挂点
            self.transform = self.GetParent<Player>().GameObject.transform;
            self.Awake(data);
        }
    }

    #endregion
}
