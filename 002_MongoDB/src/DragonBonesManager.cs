/*
 * Loads DragonBones data into the shared UnityFactory and builds an armature component named after
 * the loaded data's stage.
 */
using UnityEngine;
using UnityEngine.UI;
using DragonBones;
public static class DragonBonesManager
{
    public static UnityArmatureComponent CreateDragonBones(string path)
    {
        // The "as" cast gives null if the asset at path is not UnityDragonBonesData.
        var obj = ET.Define.LoadAssetAtPath(path);
        var _data = UnityFactory.factory.LoadData(obj as UnityDragonBonesData);
        return UnityFactory.factory.BuildArmatureComponent(_data.stage.name, _data.name);
    }
    public static UnityArmatureComponent CreateDragonBones(UnityDragonBonesData data, bool isUGUI = false)
    {
        var _data = UnityFactory.factory.LoadData(data);
        // Same as the path overload except for the isUGUI flag; the empty names and null keep the
        // factory's defaults.
        return UnityFactory.factory.BuildArmatureComponent(_data.stage.name, _data.name, "", "", null, isUGUI);
    }
}
