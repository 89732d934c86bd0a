/*
 * Moves this object by PlayerMove.totalSpeed and moves its cached child Player back by the same
 * amount. The player's world position therefore stays fixed.
 */
using UnityEngine;

public class CameraPosWithPlayer : MonoBehaviour
{
    Transform playerInCam;
    private void Awake() {
        playerInCam = this.transform.Find("Player");
    }
    public void MoveCameraWithPlayer()
    {
        transform.position += PlayerMove.totalSpeed;
        //玩家本身要做抵銷(保持畫面中心)
        playerInCam.position -= PlayerMove.totalSpeed;
    }
}
