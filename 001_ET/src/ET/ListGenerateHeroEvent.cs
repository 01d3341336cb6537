/*
 * Replaces the cached generated-hero list with the event's list and logs its count. No
 * asynchronous work is done.
 */
using System.Threading.Tasks;
using ET.EventType;
using UnityEngine;

namespace ET
{
    public class ListGenerateHeroEvent : AEvent<ListGenrateHero>
    {
        protected override async ETTask RunAsync(ListGenrateHero a)
        {
            SingleInstance<Cache>.Instance.listGenerateHero = a.listGenrateHero;
            Debug.Log("玩家生成的角色数组长度：" + a.listGenrateHero.Count.ToString());
            await Task.CompletedTask;
        }
    }
}
