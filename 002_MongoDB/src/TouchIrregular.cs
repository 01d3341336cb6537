/*
 * On Awake, copies the serialized 0–1 value into the attached Image's alpha hit-test threshold, so
 * pixels with lower alpha don't receive clicks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class TouchIrregular : MonoBehaviour
{

    [SerializeField]
    [Range(0f, 1f)] 
    private float alpah = 0.1f;
 
    private void Awake()
    {
        Image image = GetComponent<Image>();
        if (null != image)
        {
            image.alphaHitTestMinimumThreshold = alpah;
        }
    }
}
