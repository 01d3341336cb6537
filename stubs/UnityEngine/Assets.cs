// Stand-in for Unity's asset loading: UnityEditor.AssetDatabase, Resources, AssetBundle and their async operations.
// Text assets that exist under the Assets folder are read from the file, a prefab file gives the children its code counts;
// any other asset is a blank placeholder (missing art).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    internal static class Assets
    {
        // "Assets/..." resolves against the parent of Application.dataPath.
        internal static Object Load(string path, Type type)
        {
            string ext = Path.GetExtension(path).ToLowerInvariant();
            if (type == null || type == typeof(Object))
            {
                type = path.EndsWith("_Data.asset") ? typeof(Assets).Assembly.GetType("DragonBones.UnityDragonBonesData") : ext switch
                {
                    ".prefab" => typeof(GameObject),
                    ".png" or ".jpg" => typeof(Texture2D),
                    ".mp3" or ".wav" or ".ogg" => typeof(AudioClip),
                    ".txt" or ".json" or ".bytes" or ".csv" => typeof(TextAsset),
                    _ => null,
                } ?? typeof(Object);
            }
            string file = Path.Combine(Application.dataPath, "..", path);
            if (type == typeof(TextAsset) && File.Exists(file))
            {
                return new TextAsset(File.ReadAllText(file), File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(path) };
            }
            if (type == typeof(GameObject) && File.Exists(file))
            {
                // A prefab file holds no art, only the children its code counts rather than finds: lines "path/name N"
                // add N placeholder children named name under path ("path/name N off": inactive ones, as pools start).
                var prefab = GameObject.Placeholder(Path.GetFileNameWithoutExtension(path), true);
                foreach (string line in File.ReadAllLines(file))
                {
                    string[] words = line.Split(' ');
                    int slash = words[0].LastIndexOf('/');
                    Transform parent = prefab.transform.Find(words[0].Substring(0, slash));
                    for (int i = int.Parse(words[1]); i > 0; i--)
                    {
                        parent.NewChild(words[0].Substring(slash + 1)).gameObject.SetActive(words.Length < 3);
                    }
                }
                return prefab;
            }
            return Placeholder(type, Path.GetFileNameWithoutExtension(path));
        }

        internal static Object Placeholder(Type type, string name)
        {
            if (type == typeof(GameObject))
            {
                return GameObject.Placeholder(name, true);
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                return GameObject.Placeholder(name, true).GetComponent(type);
            }
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        // Paths ("Assets/...") of the files under the Assets folder whose name without extension is assetName.
        internal static string[] Find(string assetName)
        {
            string root = Path.GetFullPath(Path.Combine(Application.dataPath, ".."));
            if (!Directory.Exists(Application.dataPath))
            {
                return new string[0];
            }
            return Directory.EnumerateFiles(Application.dataPath, "*", SearchOption.AllDirectories)
                .Where(f => !f.EndsWith(".meta") && string.Equals(Path.GetFileNameWithoutExtension(f), assetName, StringComparison.OrdinalIgnoreCase))
                .Select(f => Path.GetRelativePath(root, f).Replace('\\', '/'))
                .ToArray();
        }
    }

    // Loads finish at once; a web request's completed runs on the frame that sees it done.
    public class AsyncOperation
    {
        public virtual bool isDone => true;
        public virtual float progress => 1;

        public event Action<AsyncOperation> completed
        {
            add
            {
                if (isDone)
                {
                    value(this);
                    return;
                }
                Action tick = null;
                tick = () =>
                {
                    if (isDone)
                    {
                        Engine.Ticked -= tick;
                        value(this);
                    }
                };
                Engine.Ticked += tick;
            }
            remove { }
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public static class Resources
    {
        // Assets/Resources/<path>.* if present, else a blank placeholder (a GameObject when no type is asked).
        static Object Load(string path, Type type)
        {
            string dir = Path.Combine(Application.dataPath, "Resources", Path.GetDirectoryName(path));
            string hit = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault(f => !f.EndsWith(".meta")) : null;
            return hit == null ? Assets.Placeholder(type ?? typeof(GameObject), Path.GetFileName(path)) : Assets.Load("Assets/Resources/" + path + Path.GetExtension(hit), type);
        }

        public static Object Load(string path) => Load(path, null);
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => new ResourceRequest { asset = Load(path, typeof(T)) };
    }

    // A bundle is named after its file and holds one asset named after the file without its extension.
    public class AssetBundle : Object
    {
        static readonly List<AssetBundle> loaded = new List<AssetBundle>();

        public static AssetBundle LoadFromFile(string path)
        {
            var bundle = new AssetBundle { name = Path.GetFileName(path) };
            loaded.Add(bundle);
            return bundle;
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path) => new AssetBundleCreateRequest { assetBundle = LoadFromFile(path) };

        public static IEnumerable<AssetBundle> GetAllLoadedAssetBundles() => loaded.ToArray();

        public Object LoadAsset(string name, Type type)
        {
            string[] paths = Assets.Find(name);
            return paths.Length > 0 ? Assets.Load(paths[0], type) : Assets.Placeholder(type == null || type == typeof(Object) ? typeof(GameObject) : type, name);
        }

        public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));

        public Object[] LoadAllAssets() => new[] { LoadAsset(GetAllAssetNames()[0], null) };

        public string[] GetAllAssetNames() => new[] { Path.GetFileNameWithoutExtension(name) };

        public void Unload(bool unloadAllLoadedObjects) => loaded.Remove(this);
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }
}

// Namespaces the code names in `using` only; a namespace needs a type to reach other assemblies.
namespace UnityEngine.SceneManagement
{
    internal static class Namespace
    {
    }
}

namespace UnityEngine.AssetBundles
{
    internal static class Namespace
    {
    }
}

namespace UnityEditor
{
    using UnityEngine;

    public static class AssetDatabase
    {
        public static Object LoadAssetAtPath(string assetPath, Type type) => Assets.Load(assetPath, type);
        public static T LoadAssetAtPath<T>(string assetPath) where T : Object => (T)Assets.Load(assetPath, typeof(T));

        // A sheet is not sliced here: the list holds the main asset only (a missing .png gives its Texture2D).
        public static Object[] LoadAllAssetsAtPath(string assetPath) => new[] { Assets.Load(assetPath, null) };

        public static string[] GetAssetPathsFromAssetBundleAndAssetName(string assetBundleName, string assetName) => Assets.Find(assetName);
    }
}
