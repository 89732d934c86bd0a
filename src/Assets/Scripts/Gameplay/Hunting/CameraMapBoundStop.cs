/*
 * Moves this object by totalSpeed's x magnitude, rightward or leftward. y and z are added in one
 * method and subtracted in the other.
 */
using UnityEngine;

public class CameraMapBoundStop : MonoBehaviour
{
    //嘗試直接修改Camera
    public void CameraMoveToRight()
    {
        this.transform.position += new Vector3(Mathf.Abs(PlayerMove.totalSpeed.x),PlayerMove.totalSpeed.y,PlayerMove.totalSpeed.z);
    }
    public void CameraMoveToLeft()
    {
        this.transform.position -= new Vector3(Mathf.Abs(PlayerMove.totalSpeed.x),PlayerMove.totalSpeed.y,PlayerMove.totalSpeed.z);
    }
}
