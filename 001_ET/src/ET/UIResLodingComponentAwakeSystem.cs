using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    //资源加载进度
    public class UIResLodingComponent : Entity
    {
        public Transform transform;
        private Image progres;

        private Text value;


        public void Awake()
        {
            progres = transform.Find("Image/jd").GetComponent<Image>();
            value = transform.Find("Image/Text").GetComponent<Text>();
            progres.fillAmount = 0;
            value.text = "0%";
        }

      

        //异步加载
        public async ETTask LoadResAsync()
        {
            //加载路线点
            MapHelper.Instance.Load();

            IEnumerable<AssetBundle> abs = AssetBundle.GetAllLoadedAssetBundles();
            List<string> bundles = new List<string>();
            foreach (AssetBundle ab in abs)
            {
                Log.Debug("已经加载的:" + ab.name);
                bundles.Add(ab.name);
            }

            Log.Debug($"已经加载了多少:{bundles.Count}");

            long   startTime = TimeFunc.GetTimeStamp();

            Log.Debug($"开始加载:{startTime}");
            for (int i = 0; i < BundleType.listType.Count; i++)
            {
                string abPath = BundleType.listType[i].StringToAB().ToLower();
                Log.Debug("正在加载:" + abPath);
                await SingleInstance<ResCache>.Instance.LoadAsync(abPath);
                float progress = i / (float)BundleType.listType.Count;
                progres.fillAmount = progress;
                value.text = $"{(int)(progress * 100)}%";
                Log.Debug($"已完成:{progress * 100}/100");
                await TimerComponent.Instance.WaitFrameAsync();
            }

            Log.Debug($"结束加载:{TimeFunc.GetTimeStamp()},总耗时:{TimeFunc.MiaoToValue((long)(TimeFunc.ExecDateDiff(startTime) / 1000f))}秒");
            progres.fillAmount = 1;

            UIComponentSystem.Remove(UIComponent.Instance,"UIResLoding");
        }
    }

    [ObjectSystem]
    public class UIResLodingAwake : AwakeSystem<UIResLodingComponent>
    {
        public override void Awake(UIResLodingComponent self)
        {
            self.transform = self.GetParent<UI>().GameObject.transform;
            self.Awake();
        }
    }
}
