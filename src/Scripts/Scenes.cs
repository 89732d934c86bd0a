/*
 * Serializable group of scene references; setting FloorType stores the value and swaps the floor
 * renderer's sprite.
 */
using System;
using UnityEngine;

[Serializable]
public struct Scenes
{

    public Animator MainCamera;
    public Animator DoorGroup;
    public GameObject Glass;

    #region FloorSwitch
    public SpriteRenderer FloorRender;
    public Sprite[] FloorSprite;

    private Floor_Type floorType;
    public Floor_Type FloorType
    {
        get
        {
            return floorType;
        }
        set
        {
            floorType = value;
            // Normal uses FloorSprite[0] and Black uses FloorSprite[1]; any other value is stored
            // but leaves the sprite unchanged.
            switch (floorType)
            {
                case Floor_Type.Normal:
                    FloorRender.sprite = FloorSprite[0];
                    break;
                case Floor_Type.Black:
                    FloorRender.sprite = FloorSprite[1];
                    break;
            }
        }
    }
    #endregion
}
