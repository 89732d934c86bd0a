/*
 * Replaces the main camera's projection with a fixed orthographic box. The half-height is
 * orthographicSize and the half-width is orthographicSize × aspect, about 2.846 with the defaults.
 * The near and far planes come from the Camera on this object.
 */
using UnityEngine;

/// <summary>
/// Error_Tool : https://stackoverflow.com/questions/58010296/unity-background-image-generated-by-sceretch-ui-script-shows-only-a-portion-of-i
/// </summary>
//修版
public class LoadScreen : MonoBehaviour
{
    public float orthographicSize = 5.059359f;
    public float aspect = .5626f;

    // Use this for initialization
    private void Start()
    {
        //修版
        Camera.main.projectionMatrix = Matrix4x4.Ortho(-orthographicSize * aspect, orthographicSize * aspect,
             -orthographicSize, orthographicSize,
             GetComponent<Camera>().nearClipPlane, GetComponent<Camera>().farClipPlane);
    }
}
