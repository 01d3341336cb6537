/*
 * Loads the sprites of an atlas named after an AtlasType value and caches them under that name, so
 * each atlas is built once. Without Define.IsAsync, AtlasCache.Get loads every asset at the atlas
 * png path. Otherwise it loads the bundle derived from the name and collects its Sprite assets.
 * SpritesAtlas.GetSprite then looks up a sprite by a linear search on its name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Sprite = UnityEngine.Sprite;

namespace ET
{
#region 图集
    public class SpritesAtlas
    {
        public Sprite[] sprites;
        public Sprite GetSprite(string name)
        {
            foreach (var item in sprites)
            {
                // The first sprite with a matching name wins, and no match returns null.
                if (item.name == name)
                    return item;
            }
            return null;
        }
    }

    public class AtlasCache:SingleInstance<AtlasCache>
    {
        private Dictionary<string, SpritesAtlas> dic;
        public AtlasCache()
        {
            dic =  new Dictionary<string, SpritesAtlas>();
        }
        private List<Sprite> GetBundleAllSprites(string bundleName)
        {
            var result = new List<Sprite>();
            var asset = SingleInstance<ResCache>.Instance.Load(bundleName.StringToAB());
            foreach (var item in SingleInstance<ResCache>.Instance.GetAll(bundleName.StringToAB()))
            {
                // The exact type comparison skips subclasses of Sprite.
                if(item.Value.GetType() == typeof(Sprite))
                {
                    Sprite t = item.Value as Sprite;
                    result.Add(t);
                }
            }
            return result;
        }
        public SpritesAtlas Get(AtlasType type)
        {
            string name = type.ToString();
            // The cache key is the enum name, so a second call returns the same atlas object.
            if(dic.ContainsKey(name))
            {
                return dic[name];
            }               

            SpritesAtlas atlas = new SpritesAtlas();
            if(!Define.IsAsync)
            {
                var resAtlas = Define.LoadAllAssetsAtPath($"Assets/Bundles/Image" +
                "/Atlas/"+$"{name}.png");
                List<Sprite> sprs = new List<Sprite>();
                foreach (var item in resAtlas)
                {
                    // The asset named like the atlas itself is skipped, so only assets with other
                    // names are kept.
                    if (item.name == name)
                        continue;
                    sprs.Add(item as Sprite);
                }
                atlas.sprites = sprs.ToArray();
            }
            else
            {
                atlas.sprites = GetBundleAllSprites(name).ToArray();
            }
            dic.Add(name, atlas);                                              
            return atlas;
        }      
    }
}
#endregion //图集
