/*
 * Swaps the cover photo background to the sprite set in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCoverPhoto : MonoBehaviour
{
    public Image CoverPhotoBG, CoverPhoto;
    public Sprite BGType;

    public void Change_BG_Type()
    {
        CoverPhotoBG.sprite = BGType;
    }
}
