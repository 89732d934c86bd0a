/*
 * Replaces the main camera's projection with a fixed orthographic box, so the visible area does
 * not follow the screen's aspect ratio.
 */
using UnityEngine;

public class ResolutionInit : MonoBehaviour
{
	public float orthographicSize = 5.059359f;
	public float aspect = 0.5626f;

	void Start()
	{
		// Half-width is orthographicSize * aspect, e.g. 5.059359 * 0.5626 ≈ 2.846 with the default
		// values.
		Camera.main.projectionMatrix = Matrix4x4.Ortho(-orthographicSize * aspect, orthographicSize * aspect, -orthographicSize, orthographicSize, GetComponent<Camera>().nearClipPlane, GetComponent<Camera>().farClipPlane);
	}

	void Update()
	{
	}
}
