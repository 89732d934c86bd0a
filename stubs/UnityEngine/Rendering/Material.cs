// Stand-in for UnityEngine.Material: an asset reference that renderers keep; no shading.
namespace UnityEngine
{
    public class Material : Object
    {
        private Material()
        {
        }
    }
}
