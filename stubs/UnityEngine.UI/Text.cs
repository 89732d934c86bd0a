// Stand-in for UnityEngine.UI.Text: keeps its string and size settings; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public string text { get; set; } = "";

        public int resizeTextMaxSize { get; set; } = 40;
    }
}
