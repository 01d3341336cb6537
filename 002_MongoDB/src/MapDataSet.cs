/*
 * Exports an A* grid graph to a JSON map file from the Inspector context menu. It rescans the
 * graph, then records each node's grid indices, position and walkability under an "x,y" key, and
 * writes the result with LitJson. Separate static helpers turn an object into DataContract bytes,
 * DES-encrypt bytes with an 8-character key, and gzip bytes.
 */
using UnityEngine;
using System.IO.Compression;
using System.Linq;
using System.IO;
using ServerProtocol;
using LitJson;
using Grid = ServerProtocol.Grid;

public class MapDataSet : MonoBehaviour
{
    /// <summary>
    /// Must be assigned in the Inspector, or SetMapData fails.
    /// </summary>
    [SerializeField]
    private AstarPath aPath;
    public Transform test;
    [ContextMenu("分析数据")]
    private void SetMapData()
    {
        // Rescanning first makes the nodes match the current scene.
        aPath.Scan();
        var graph = aPath.data.gridGraph;
        var nodes = graph.nodes;
        int width = graph.Width;
        int height = graph.depth;
        MapData map = new MapData();
        map.width = width;
        map.height = height;
        map.dicMap = new System.Collections.Generic.Dictionary<string, Grid>();
        for (int i = 0; i < nodes.Length; i++)
        {
            var node = nodes[i];
            var poi = (Vector3)node.position;
            // Nodes are stored row by row. Example: width 10, i 23 gives x 3, y 2, key "3,2". Keys
            // are unique because i is unique.
            int index_x = i % width;
            int index_y = (int)i / width;
            string key = $"{index_x},{index_y}";
            Grid grid = new Grid();
            grid.indeX = index_x;
            grid.indeY = index_y;
            // Stores the node's world x and y, taken from the converted node position.
            grid.x = poi.x;
            grid.y = poi.y;
            grid.Walkable = node.Walkable;
            map.dicMap.Add(key, grid);
        }
        string json = LitJson.JsonMapper.ToJson(map);
        string path2 = Application.dataPath + @"/Bundles/Config/";
        string fileName = "MapData.txt";
        // Replaces any existing MapData.txt under Assets/Bundles/Config.
        File.WriteAllText(path2 + fileName, json);
        Debug.Log(json.Length);
    }
    /// <summary>
    /// Serializes with the runtime type of value, so a null value throws at GetType.
    /// </summary>
    public static byte[] encode(object value)
    {
        //使用MemoryStream（内存流）作为序列化数据的去向
        using (MemoryStream stream = new MemoryStream())
        {
            //创建一个DataContractSerializer序列化器
            //并传递要序列化的类型
            System.Runtime.Serialization.DataContractSerializer serilizer = new System.Runtime.Serialization.DataContractSerializer(value.GetType());
            //开始序列化
            serilizer.WriteObject(stream, value);
            //返回序列化后的结果
            return stream.ToArray();
        }
    }


    /// <summary>
    /// 加密数据
    /// </summary>
    /// <param name="buffer"></param>
    /// <returns></returns>
    public static byte[] encryption(byte[] buffer, string key)
    {

        try
        {
            if (key.Length != 8)
            {
                throw new System.Exception("密钥必须是8位数!");
            }
            // The IV is the key bytes in reverse order; for example, key "abcdefgh" gives IV
            // "hgfedcba".
            byte[] rbKey = System.Text.UTF8Encoding.UTF8.GetBytes(key.Substring(0, 8));

            System.Collections.Generic.List<byte> rbKeyIv = new System.Collections.Generic.List<byte>();
            foreach (byte rByte in rbKey)
            {
                rbKeyIv.Add(rByte);
            }
            rbKeyIv.Reverse();
            byte[] byKeyIv = rbKeyIv.ToArray();

            System.Security.Cryptography.DES des = System.Security.Cryptography.DES.Create();
            MemoryStream InStr = new MemoryStream();
            System.Security.Cryptography.CryptoStream _CryptoStream =
                new System.Security.Cryptography.CryptoStream(InStr, des.CreateEncryptor(rbKey, byKeyIv), System.Security.Cryptography.CryptoStreamMode.Write);
            _CryptoStream.Write(buffer, 0, buffer.Length);
            // FlushFinalBlock writes the padded last block, so for example 10 input bytes give 16
            // output bytes.
            _CryptoStream.FlushFinalBlock();
            return InStr.ToArray();
        }
        catch (System.Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// gzip的压缩操作
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    static byte[] Compress(byte[] data)
    {
        try
        {
            MemoryStream ms = new MemoryStream();
            // leaveOpen is true so ms can still be read after Close, which writes the gzip
            // trailer.
            GZipStream gs = new GZipStream(ms, CompressionMode.Compress, true);
            gs.Write(data, 0, data.Length);
            gs.Close();
            byte[] result = new byte[ms.Length];
            ms.Position = 0;
            ms.Read(result, 0, result.Length);
            ms.Close();
            return result;
        }
        catch (System.Exception ex)
        {
            // Only the original message is kept in the rethrown exception.
            throw new System.Exception(ex.Message);
        }
    }
}
