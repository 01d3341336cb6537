using UnityEngine;

namespace ET
{
    /// <summary>
    /// One map grid cell for the A* search; nodes are compared by reference.
    /// </summary>
    public class NodeItem
    {
        public bool isWall;
        public Vector2 pos;
        public int x;
        public int y;
        public int gCost;
        public int hCost;
        public NodeItem parent;
        // Reserved as a visitor's target.
        public bool isPeopleIn;

        public int fCost => gCost + hCost;

        public NodeItem(bool isWall, Vector2 pos, int x, int y)
        {
            this.isWall = isWall;
            this.pos = pos;
            this.x = x;
            this.y = y;
        }
    }
}
