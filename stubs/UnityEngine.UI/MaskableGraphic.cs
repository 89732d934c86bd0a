// Stand-in for UnityEngine.UI.MaskableGraphic: the base of Image and Text, as in Unity; adds nothing here.
namespace UnityEngine.UI
{
    public abstract class MaskableGraphic : Graphic
    {
    }
}
