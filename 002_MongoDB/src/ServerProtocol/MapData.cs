/*
 * Holds a grid of width by height cells in a dictionary keyed by "x,y" strings. Extension methods
 * on it either look up one cell by its indices or pick a random cell whose Walkable flag is set.
 */
using System.Collections.Generic;
using ET;

namespace ServerProtocol
{
    public class MapData
    {
        /// <summary>
        /// x维度
        /// </summary>
        public int width;
        
        /// <summary>
        /// y维度
        /// </summary>
        public int height;

        /// <summary>
        /// map组成
        /// </summary>
        public Dictionary<string, Grid> dicMap;
    }

    public static class MapDataEx
    {
        /// <summary>
        /// 根据索引获取地图格子
        /// </summary>
        public static Grid Get(this MapData self, int x, int y)
        {
            // Accepts 0 to width and 0 to height inclusive; an in-range key that dicMap lacks
            // still throws from the dictionary indexer.
            if (x < 0 || x > self.width || y < 0 || y > self.height)
            {
                throw new System.Exception("索引超出边界!");
            }

            // The key text must match how dicMap was filled; for example, x=3, y=7 gives "3,7".
            string key = $"{x},{y}";
            return self.dicMap[key];
        }

        /// <summary>
        /// 获取一个可行走的格子坐标
        /// </summary>
        public static Grid GetRandWaikable(this MapData self)
        {
            List<string> keyList = new List<string>();
            foreach (var item in self.dicMap)
            {
                if(item.Value.Walkable == true)
                {
                    keyList.Add(item.Key);
                }
            }
            // When no cell is walkable, keyList is empty and indexing it throws.
            string key = keyList[ET.RandomHelper.Rand(0, keyList.Count - 1)];
            return self.dicMap[key];
        }
    }
}
