/*
 * Holds the shared state of a clickable building on the world UI and handles its walking paths to
 * the other buildings. FindAllPathAsync produces the path data: it runs MapHelper pathfinding from
 * this building's target to every other building's target and writes the routes as JSON to a text
 * file named after the building id. LoadPath reads such a file back from a bundle and turns each
 * float triple into a Vector3, filling listPath. Subclasses must supply OnClick and may override
 * the menu and state hooks, which do nothing here.
 */
using ClientProtocol;
using DG.Tweening;
using LitJson;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace ET
{
    /// <summary>
    /// A serialisable point made of plain floats so LitJson can map it; in files written by
    /// FindAllPathAsync z is never set and stays 0.
    /// </summary>
    public class PathPoint
    {
        public float x;
        public float y;
        public float z;
    }
    public class PathData
    {
        public List<PathPoint> path;
        public float distance;
    }
    /// <summary>
    /// One entry of a path file: lid is the destination building's id, and pathData is the route to
    /// it from the building that owns the file.
    /// </summary>
    public class BuildingPath
    {
        public long lid;
        public PathData pathData;
    }

    /// <summary>
    /// Mirrors PathData with Unity vectors; LoadPath fills it so callers need no per-use
    /// conversion.
    /// </summary>
    public class PathDataU3d
    {
        public List<Vector3> path;
        public float distance;
    }
    public class BuildingPathU3d
    {
        public long lid;
        public PathDataU3d pathData;
    }
    public abstract class BaseBuilding : Entity
    {
        public CanvasGroup cg;

        public long lBuildingId { get; set; }
        public long lBaseBuildId { get; set; }
        public BuildingEnum eType { get; set; }

        public Transform transform { get; set; }
        public Action<BaseBuilding> onClick { get; set; }

        public Transform target { get; set; }

        public ToMinButton selfButton { get; set; }
        public Image selfButtonImage { get; set; }
        public Transform buildingImg { get; set; }
        public Image nullImg { get; set; }

        public List<LotState> listLotState = new List<LotState>();
        public Action<object[]> onManufacturingClick { get; set; }

        public Transform tips { get; set; }
        public Transform timeTips { get; set; }

        /// <summary>
        /// Both are in seconds and are written by HerbalGardenItem.Update to drive this building's
        /// countdown bubble.
        /// </summary>
        public long totalTime { get; set; }
        public long timeRemaining { get; set; }

        public List<BuildingPathU3d> listPath;

        public abstract void OnClick();
        public virtual void HideMenu() { }
        public virtual void ShowMenu() { }

        /// <summary>
        /// Delegates are multicast, so registering the same action twice makes it run twice, and
        /// each unregister call removes one copy.
        /// </summary>
        public void RegManufacturingEvent(Action<object[]> action)
        {
            onManufacturingClick += action;
        }
        public void UnManufacturingEvent(Action<object[]> action)
        {
            if (onManufacturingClick == null) { return; }
            onManufacturingClick -= action;
        }

        public virtual void SetBuildingState(params object[] value)
        {
        }
        public virtual void SetSelfEventAvailable(bool value)
        {
        }
        public virtual void SetItemEventAvailable(bool value)
        {
        }


        public void LoadPath()
        {
            // Id 6 uses the path file for id 0; the building keeps its own id.
            long lPathId = lBuildingId;
            if (lBuildingId == 6)
            {
                lPathId = 0;
            }
            // Produces names such as BuildingPath_3, matching the file name pattern used by
            // FindAllPathAsync.
            string str = string.Format("BuildingPath_{0}", lPathId);

            TextAsset jsonText = EX.GetBundle<TextAsset>(Game.Scene, str);
            List<BuildingPath> listData = JsonMapper.ToObject<List<BuildingPath>>(jsonText.text);

            // A new list replaces any earlier one, so calling LoadPath again reloads rather than
            // appends.
            listPath = new List<BuildingPathU3d>();
            foreach (var tempPaht in listData)
            {
                BuildingPathU3d buildingPath = new BuildingPathU3d();

                buildingPath.lid = tempPaht.lid;
                buildingPath.pathData = new PathDataU3d();
                buildingPath.pathData.distance = tempPaht.pathData.distance;
                buildingPath.pathData.path = new List<Vector3>();
                for (int j = 0; j < tempPaht.pathData.path.Count; j++)
                {
                    var pathPoint = tempPaht.pathData.path[j];
                    buildingPath.pathData.path.Add(new Vector3(pathPoint.x, pathPoint.y, pathPoint.z));
                }

                listPath.Add(buildingPath);
            }
        }

        public void FindAllPathAsync()
        {
            string pathRoot = Application.dataPath + "/Bundles/Config/";
            pathRoot += string.Format("BuildingPath_{0}.txt", lBuildingId);


            List<BuildingPath> listPath = new List<BuildingPath>();
            List<BaseBuilding> listBuilding = UIWorldComponent.Instance.listBuilding;

            Vector2 localInmagePos = UIWorldComponent.Instance.WorldToLocalVector(target.position);
            Vector2 localPos = localInmagePos;
            for (int i = 0; i < listBuilding.Count; i++)
            {
                BaseBuilding building = listBuilding[i];
                // The building skips itself, so with n buildings the file holds n - 1 routes.
                if (building.lBuildingId == lBuildingId) { continue; }
                Vector2 visitorPos = UIWorldComponent.Instance.WorldToLocalVector(building.target.position);
                Vector2 visitorVec = visitorPos;

                // Local UI positions are divided by 100 before being mapped to grid nodes, e.g.
                // (250, -400) becomes (2.5, -4); both endpoints must use the same scale.
                NodeItem startNode = SingleInstance<MapHelper>.Instance.LocalObjectToNode(localPos / 100f, false);
                NodeItem endNode = SingleInstance<MapHelper>.Instance.LocalObjectToNode(visitorVec / 100, false);

                RolePath rolePath = SingleInstance<MapHelper>.Instance.FindPath
                    (new Vector2Int(startNode.x, startNode.y), new Vector2Int(endNode.x, endNode.y));

                BuildingPath buildData = new BuildingPath();
                buildData.lid = building.lBuildingId;
                buildData.pathData = new PathData();
                buildData.pathData.distance = rolePath.distance;
                buildData.pathData.path = new List<PathPoint>();
                for (int j = 0; j < rolePath.path.Length; j++)
                {
                    Vector3 pathPoint = rolePath.path[j];
                    // Only x and y are copied from the route.
                    buildData.pathData.path.Add(new PathPoint() { x = pathPoint.x, y = pathPoint.y });
                }

                listPath.Add(buildData);


            }

            string str = JsonHelper.ToJson(listPath);

            // Any existing file for this building id is overwritten.
            File.WriteAllText(pathRoot, str);
        }
    }
}
