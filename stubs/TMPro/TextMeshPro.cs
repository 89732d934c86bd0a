// Stand-in for TMPro.TextMeshPro: TextMesh Pro text in the world.
namespace TMPro
{
    public class TextMeshPro : TMP_Text
    {
    }
}
