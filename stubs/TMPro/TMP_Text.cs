// Stand-in for TMPro.TMP_Text (TextMesh Pro): the common part of TextMeshProUGUI and TextMeshPro; keeps its string
// and font size; nothing is drawn.
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : Graphic
    {
        public string text { get; set; } = "";

        public float fontSize { get; set; } = 36f;
    }
}
