// Stand-in for TMPro.TextMeshProUGUI: TextMesh Pro text on a canvas.
namespace TMPro
{
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
