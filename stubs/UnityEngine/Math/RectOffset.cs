// Stand-in for UnityEngine.RectOffset: a class (mutated in place through GridLayoutGroup.padding) of four int edges.
namespace UnityEngine
{
    public class RectOffset
    {
        public int left { get; set; }
        public int right { get; set; }
        public int top { get; set; }
        public int bottom { get; set; }
    }
}
