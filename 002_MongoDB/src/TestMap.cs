/*
 * Editor context-menu helper that lays out child sprites in a five-column grid, loading each
 * sprite from Resources/mapImage by the child's name.
 */
using UnityEngine;

public class TestMap : MonoBehaviour
{
    [ContextMenu("设置地图")]
    void SetMap()
    {
        int index = 0;
        float posX = -36;
        float posY = 26.66f;
        for (int i = 0; i < transform.childCount; i++)
        {
            var spr = transform.GetChild(i).GetComponent<SpriteRenderer>();
            spr.sprite = Resources.Load<Sprite>("mapImage/" + spr.name);
            // Example: child 7 gives column 2 and row 1, so its position is (0, 13.33).
            int x = i % 5;
            if (i != 0 && x == 0)
            {
                index++;
            }
            spr.transform.localPosition = new Vector3(x * 18 + posX, posY + (-index) * 13.33f, 0);
        }
    }
}
