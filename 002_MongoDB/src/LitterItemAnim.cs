/*
 * Each frame while active, starts a one-second DOTween move of one unit toward LocalPosX and
 * LocalPosY on each enabled axis. It moves left or down when past the target, and right or up
 * otherwise.
 */
using DG.Tweening;
using UnityEngine;

public class LitterItemAnim : MonoBehaviour
{
    public float LocalPosX = 0;
    public float LocalPosY = 0;
    public bool Horizontal = true;
    public bool Vertical = true;

    // Use this for initialization
    void Awake()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (gameObject.activeSelf)
        {
            if (Horizontal)
            {
                // Example: target 0 and x 0.5 starts a move left by 1. Blendable tweens started on
                // later frames add together instead of replacing each other.
                if (transform.localPosition.x > LocalPosX)
                {
                    transform.DOBlendableLocalMoveBy(Vector3.left, 1);
                }
                else
                {
                    transform.DOBlendableLocalMoveBy(Vector3.right, 1);
                }
            }
            if (Vertical)
            {
                if (transform.localPosition.y > LocalPosY)
                {
                    transform.DOBlendableLocalMoveBy(Vector3.down, 1);
                }
                else
                {
                    transform.DOBlendableLocalMoveBy(Vector3.up, 1);
                }
            }
        }
    }
}
