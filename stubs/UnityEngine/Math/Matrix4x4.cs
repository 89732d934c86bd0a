// Stand-in for UnityEngine.Matrix4x4: only the orthographic projection that Camera.projectionMatrix is given; nothing reads it.
namespace UnityEngine
{
    public struct Matrix4x4
    {
        public static Matrix4x4 Ortho(float left, float right, float bottom, float top, float zNear, float zFar)
        {
            return new Matrix4x4();
        }
    }
}
