/*
 * Shifts this object by PlayerMove.totalSpeed whenever MoveBound is called.
 */
using UnityEngine;

public class BoundCam : MonoBehaviour
{
    //用來跟玩家一起動
    //放在Bounds底下
    public void MoveBound()
    {
        transform.position += PlayerMove.totalSpeed;
    }
}
