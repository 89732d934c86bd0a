// Stand-in for the Asset Store script GhostSprites (a trail of fading sprite copies): keeps its settings; no ghost
// copies are made since nothing is drawn.
using UnityEngine;

public class GhostSprites : MonoBehaviour
{
    public int ghostSpriteSortingOrder;

    public int TrailSize = 5;

    public int spacing = 1;
}
