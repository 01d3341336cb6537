using System;
using ET;
using UnityEngine;

/// <summary>
/// The scene objects that the game finds by path: /Global, /Global/UI with one UILayerScript object
/// per UILayer, LayerTop and UILayer. The engine scene itself is not written.
/// </summary>
public static class Host
{
    public static GameObject BuildScene()
    {
        GameObject global = new GameObject("Global");
        Transform ui = Child(global.transform, "UI");
        foreach (UILayer layer in Enum.GetValues(typeof(UILayer)))
        {
            Child(ui, layer.ToString()).gameObject.AddComponent<UILayerScript>().UILayer = layer;
        }
        Child(ui, "LayerTop");
        Child(ui, "UILayer");
        return global;
    }

    private static Transform Child(Transform parent, string name)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        return go.transform;
    }
}
