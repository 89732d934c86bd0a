/*
 * Sets the gift image to the sprite at index i of Gift_Type; an out-of-range i throws.
 */
using UnityEngine;
using UnityEngine.UI;

public class TreasureControl : MonoBehaviour {

    public Sprite[] Gift_Type = new Sprite[6];
    public Image Gift_Sprite;

    void Awake()
    {
        
    }

    public void Change_Sprite(int i)
    {
        Gift_Sprite.sprite = Gift_Type[i];
    }

}
