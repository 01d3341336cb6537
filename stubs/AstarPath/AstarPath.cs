// Stand-in for the A* Pathfinding Project (global AstarPath, namespace Pathfinding): the shapes the editor tool MapDataSet reads; no graph is scanned here.
using UnityEngine;

public class AstarPath : MonoBehaviour
{
    public Pathfinding.AstarData data = new Pathfinding.AstarData();

    public void Scan()
    {
    }
}

namespace Pathfinding
{
    public class AstarData
    {
        public GridGraph gridGraph = new GridGraph();
    }

    public class GridGraph
    {
        public GridNode[] nodes = new GridNode[0];
        public int width, depth;

        public int Width => width;
    }

    public class GraphNode
    {
        public Int3 position;

        public bool Walkable { get; set; }
    }

    public class GridNode : GraphNode
    {
    }

    // A position in millimetres.
    public struct Int3
    {
        public int x, y, z;

        public static explicit operator Vector3(Int3 p) => new Vector3(p.x * 0.001f, p.y * 0.001f, p.z * 0.001f);
    }
}
