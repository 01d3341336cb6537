/*
 * Holds a villager's protocol data and looks up its matching base entry in the cached base data by
 * lBaseId. The awake system sets the transform from the parent Player and then stores the data.
 */
using UnityEngine;
using DG.Tweening;
namespace ET
{
    /// <summary>
    /// 村民的组件
    /// </summary>
    public class GameWorldVillagerDateComponent : Entity
    {
        //变换组件
        public Transform transform;
        //村民数据
        protected ClientProtocol.BaseVillager data;
        //基础村民数据
        ClientProtocol.BaseVillager baseVillager;
        public ClientProtocol.BaseVillager Data
        {
            get { return data; }
        }
        public long GetVillagerId()
        {
            return data.lBaseId;
        }
        public void Awake(ClientProtocol.BaseVillager data)
        {
            // The data must be stored before ResetData, which reads it through Data.
            this.data = data;
            ResetData();
        }
        void ResetData()
        {
            // List.Find returns the first entry with the same lBaseId, or null when none matches,
            // which leaves baseVillager null.
            baseVillager = SingleInstance<Cache>.Instance.baseData.ListBaseVillager.Find(t => t.lBaseId == Data.lBaseId);
        }
    }

    [ObjectSystem]
    public class GameWorldVillagerDateAwack : AwakeSystem<GameWorldVillagerDateComponent, ClientProtocol.BaseVillager>
    {
        public override void Awake(GameWorldVillagerDateComponent self, ClientProtocol.BaseVillager data)
        {
            // Set before Awake, in the same order as the other awake systems.
            self.transform = self.GetParent<Player>().GameObject.transform;
            self.Awake(data);
        }
    }
}
