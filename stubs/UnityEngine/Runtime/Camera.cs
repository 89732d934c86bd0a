// Stand-in for UnityEngine.Camera: nothing is drawn; screen and viewport points are world points (x, y kept, z of
// the input kept). Camera.main is the enabled Camera on an active object tagged "MainCamera".
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineCore.objects)
                {
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        Camera camera = go.GetComponent<Camera>();
                        if (camera != null && camera.enabled)
                        {
                            return camera;
                        }
                    }
                }
                return null;
            }
        }

        public float orthographicSize { get; set; } = 5f;

        public float aspect { get; set; } = 16f / 9f;

        public float nearClipPlane { get; set; } = 0.3f;

        public float farClipPlane { get; set; } = 1000f;

        public Matrix4x4 projectionMatrix { get; set; }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return position;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            // Always along world +z; Unity's ray follows the camera's rotation and projection.
            return new Ray(new Vector3(position.x, position.y, transform.position.z), Vector3.forward);
        }
    }
}
