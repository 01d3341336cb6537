/*
 * Lets a GameObject hold a serialized list of key/object pairs and look them up by string key at
 * runtime. Unity serializes only the list, and each deserialization rebuilds the dictionary from
 * it. The comparer orders entries by ordinal key comparison.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class ReferenceCollectorData
{
    public string key;
    public UnityEngine.Object gameObject;
}

// 使用这个比较器指定排序规则
public class ReferenceCollectorDataComparer : IComparer<ReferenceCollectorData>
{
    public int Compare(ReferenceCollectorData x, ReferenceCollectorData y)
    {
        return string.Compare(x.key, y.key, System.StringComparison.Ordinal);
    }
}

public class ReferenceCollector : MonoBehaviour, ISerializationCallbackReceiver
{
    public List<ReferenceCollectorData> data = new List<ReferenceCollectorData>();

    private readonly Dictionary<string, UnityEngine.Object> dict = new Dictionary<string, UnityEngine.Object>();

    /// <summary>
    /// Returns null for a missing key or an object of a different type, because "as" yields null.
    /// </summary>
    public T Get<T>(string key) where T: class
    {
        UnityEngine.Object dictGo;
        this.dict.TryGetValue(key, out dictGo);
        return dictGo as T;
    }
    
    public UnityEngine.Object GetObject(string key)
    {
        UnityEngine.Object dictGo;
        this.dict.TryGetValue(key, out dictGo);
        return dictGo;
    }
    
    public void OnBeforeSerialize()
    {
    }

    public void OnAfterDeserialize()
    {
        // Rebuilt on every load so lookups match the list. For duplicate keys the first entry
        // wins, and a null key makes the dictionary throw.
        this.dict.Clear();
        foreach (ReferenceCollectorData collectorData in this.data)
        {
            if (!this.dict.ContainsKey(collectorData.key))
            {
                this.dict.Add(collectorData.key, collectorData.gameObject);
            }
        }
    }
}
