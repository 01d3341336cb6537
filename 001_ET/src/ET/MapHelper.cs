/*
 * Grid path finding for the world map. MapHelper loads the MapData bundle, parses it as JSON and
 * turns each cell into a NodeItem keyed "x,y", with Walkable inverted into isWall. FindPath resets
 * node costs, copies the grid into a new FindPathTool and runs A* there with 8-way moves. It
 * returns a RolePath of waypoint positions and their total length, or null if the search throws.
 * LocalObjectToNode maps a world point to the nearest usable cell.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LitJson;
using ServerProtocol;
using UnityEngine;
using UnityEngine.AssetBundles;
using Debug = UnityEngine.Debug;

namespace ET
{
    /// <summary>
    /// Result of a search: waypoint positions in walking order and the summed straight-line length
    /// between consecutive ones.
    /// </summary>
    public class RolePath
    {
        public Vector3[] path;
        public float distance;
    }
    
    public class FindPathTool
    {
        private Dictionary<string, NodeItem> data;
        private int width;
        private int height;
        /// <summary>
        /// Builds a separate NodeItem for every entry, so the costs and parent links a search
        /// writes land on these copies rather than on the dictionary passed in.
        /// </summary>
        public FindPathTool(Dictionary<string, NodeItem> data, int width, int height)
        {
            this.data = new Dictionary<string, NodeItem>();
            this.width = width;
            this.height = height;
            foreach (var item in data)
            {
                var value = item.Value;
                var node = new NodeItem(value.isWall,value.pos,value.x,value.y);
                this.data.Add(item.Key,node);
            }
        }

        /// <summary>
        /// Keys have the form "x,y", for example "3,7". A missing key is logged, and the indexer
        /// then throws KeyNotFoundException.
        /// </summary>
        public NodeItem Get(int x, int y)
        {
            var key = string.Format("{0},{1}",x,y);
            if (!data.ContainsKey(key))
            {
                Debug.LogError("没有:key="+key);
             
            }

            return data[key];
        }
        
        /// <summary>
        /// Returns up to eight surrounding cells, clipped to width and height: a corner cell gets
        /// 3, an edge cell 5, an inner cell 8.
        /// </summary>
        public List<NodeItem> GetNeibourhood(NodeItem node)
        {
            var list = new List<NodeItem>();
            for (var i = -1; i <= 1; i++)
            {
                for (var j = -1; j <= 1; j++)
                {
                    if (i == 0 && j == 0)
                    {
                        continue;
                    }

                    //计算邻居节点
                    var x = node.x + i;
                    var y = node.y + j;
                    if (x < width && x >= 0 && y < height && y >= 0)
                    {
                        list.Add(Get(x, y));
                    }
                }
            }
            return list;
        }
        
        /// <summary>
        /// Octile cost with 10 per straight step and 14 per diagonal step. Example: dx 5, dy 2
        /// gives 14*2 + 10*3 = 58.
        /// </summary>
        private int GetDistanceNodes(NodeItem a, NodeItem b)
        {
            var distanceX = Mathf.Abs(a.x - b.x);
            var distanceY = Mathf.Abs(a.y - b.y);
            if (distanceX > distanceY)
            {
                return 14 * distanceY + 10 * (distanceX - distanceY);
            }
            return 14 * distanceX + 10 * (distanceY - distanceX);
        }
        
        //找路
        public RolePath FindPath(Vector2Int s, Vector2Int e)
        {
            var startNode = Get(s.x,s.y);
            var endNode = Get(e.x,e.y);
            
            var openedList = new List<NodeItem>();
            var closedList = new HashSet<NodeItem>();
            
            openedList.Add(startNode);
            
            while (openedList.Count > 0)
            {

                var node = openedList[0];
                for (int i = 1, size = openedList.Count; i < size; i++)
                {
                    // A candidate wins if its fCost is lower, or if its fCost is equal and its hCost
                    // is strictly lower.
                    if (openedList[i].fCost < node.fCost || (openedList[i].fCost == node.fCost && openedList[i].hCost < node.hCost))
                    {
                            node = openedList[i];
                    }
                }
            
                //移除
                openedList.Remove(node);
                closedList.Add(node);

                // Reaching the end node ends the search; the route is read back through parent
                // links.
                if (node == endNode)
                {
                    return GeneratePath(startNode, endNode);
                }
            
                foreach (var x in GetNeibourhood(node))
                {
                    if(x.isWall || closedList.Contains(x)) continue;

                    var costToNeighbour = node.gCost + GetDistanceNodes(node, x);

                    // A neighbour is updated when this route is cheaper or when it is not yet
                    // open; its parent becomes the current node.
                    if (costToNeighbour < x.gCost || !openedList.Contains(x))
                    {
                        x.gCost = costToNeighbour;
                        x.hCost = GetDistanceNodes(x, endNode);
                        x.parent = node;

                        if (!openedList.Contains(x))
                        {
                            openedList.Add(x);
                        }
                        
                    }
                }
                
            }

            // An exhausted open list means the end is unreachable; passing null yields an empty
            // path with distance 0.
            return GeneratePath(startNode, null);

        }
        
        /// <summary>
        /// Walks parent links from the end back to the start, leaving out the start cell, then
        /// reverses into walking order. Distance is summed only between consecutive waypoints, so
        /// the step from the start cell is not counted: waypoints (0,0), (1,0), (1,1) give 2. When
        /// start equals end the path is empty.
        /// </summary>
        private RolePath GeneratePath(NodeItem startNode, NodeItem endNode)
        {
            RolePath rp = new RolePath();
            var path = new List<NodeItem>();
            if (endNode != null)
            {
                NodeItem current = endNode;
                while (current != startNode)
                {
                    path.Add(current);
                    current = current.parent;
                }
                path.Reverse();
            }
            Vector3[] wayPoints = new Vector3[path.Count];
            float distance = 0;
            Vector3 curPoint = Vector3.zero;
            for (int i = 0; i < path.Count; i++)
            {
                var point = (Vector3) path[i].pos;
                wayPoints[i] = point;
                if (i > 0)
                {
                    distance += Vector3.Distance(curPoint, point);
                }
                curPoint = point;
            }

            rp.path = wayPoints;
            rp.distance = distance;
            return rp;
        }
    }
    
    public class MapHelper : SingleInstance<MapHelper>
    {
        private MapData data;
        private Dictionary<string, NodeItem> grid;
        
        public NodeItem Get(int x, int y)
        {
            var key = string.Format("{0},{1}",x,y);
            if (!grid.ContainsKey(key))
            {
                Debug.LogError("没有:key="+key);
             
            }

            return grid[key];
        }

        public MapHelper()
        {
            this.data = null;
        }

        /// <summary>
        /// Wraps Resources.LoadAsync in a Task that completes with the loaded asset when the
        /// request's completed event fires.
        /// </summary>
        public async Task<TextAsset> LoadAsync(string path)
        {
            TaskCompletionSource<TextAsset> tcs = new TaskCompletionSource<TextAsset>();
            ResourceRequest request = Resources.LoadAsync<TextAsset>(path);
            request.completed += operation => { tcs.SetResult((TextAsset)request.asset); };

            return await tcs.Task;
        }
        
        /// <summary>
        /// Parse errors are logged rather than thrown, and InitNode runs afterwards in every case.
        /// </summary>
        public async ETTask Load()
        {
           
            var textAsset = await EX.GetBundleAsync<TextAsset>(Game.Scene, "MapData");
            try
            {
                this.data = JsonMapper.ToObject<MapData>(textAsset.text);
                if (this.data == null)
                {
                    Debug.Log("地图数据为空");
                }
            }
            catch (Exception e)
            {
                Debug.LogError("地图数据序列化错误:"+e.Message);
            }
            await InitNode();
        }

        public async ETTask InitNode()
        {
            grid = new Dictionary<string, NodeItem>();
            foreach (var item in this.data.dicMap)
            {
                var value = item.Value;
                // A non-walkable cell becomes a wall; pos takes the cell's x and y, while the
                // node's grid indices come from indeX and indeY.
                var node = new NodeItem(!value.Walkable,new Vector2(value.x,value.y),value.indeX,value.indeY);
                grid.Add(item.Key,node);
            }
         
            await ETTask.CompletedTask;
        }
        
        /// <summary>
        /// Returns the first walkable cell in the dictionary's enumeration order, or null when none
        /// is walkable.
        /// </summary>
        public ServerProtocol.Grid GetGrid()
        {
            foreach (var item in this.data.dicMap)
            {
                if (item.Value.Walkable)
                {
                    return item.Value;
                }
            }

            return null;
        }
        
        public ServerProtocol.Grid Rand()
        {
            return data.GetRandWaikable();
        }
        
        /// <summary>
        /// Scans every cell for the nearest non-wall one by straight-line distance, also skipping
        /// occupied cells when isCheckPeopleIn is true. Ties keep the earlier cell in x-then-y
        /// order, and the result is null when no cell qualifies.
        /// </summary>
        public NodeItem LocalObjectToNode(Vector3 point,bool isCheckPeopleIn = false)
        {
            NodeItem recordNode = null;
            float recordValue = 0;
            if (this.data == null)
            {
                Debug.Log("找最近的点——数据为空");
            }
            for (int x = 0; x < this.data.width; x++)
            {
                for (int y = 0; y < this.data.height; y++)
                {
                    var node = Get(x, y);
                    if (!node.isWall && !(isCheckPeopleIn && node.isPeopleIn))
                    {
                        if (recordNode == null)
                        {
                            recordNode = node;
                            recordValue = Vector3.Distance(recordNode.pos, point);
                        }
                        else
                        {
                            var distance = Vector3.Distance(node.pos, point);
                            if (distance < recordValue)
                            {
                                recordValue = distance;
                                recordNode = node;
                            }
                        }
                    }
                }
            }

            return recordNode;
        }

        /// <summary>
        /// Clears search state on every grid node before a new search.
        /// </summary>
        private void ResetNodeState()
        {
            for (int x = 0; x < this.data.width; x++)
            {
                for (int y = 0; y < this.data.height; y++)
                {
                    var node = Get(x, y);
                    node.gCost = 0;
                    node.hCost = 0;
                    node.parent = null;
                }
            }
        }
        
        //A*寻路
        public RolePath FindPath(Vector2Int s, Vector2Int e)
        {
            ResetNodeState();
            var tool = new FindPathTool(grid, this.data.width, this.data.height);
            try
            {
                var findRes = tool.FindPath(s, e);
                return findRes;
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message+"\r\n"+ex.StackTrace);
            }

            return null;
        }
        
    }
}
