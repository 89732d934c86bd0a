/*
 * Switches the SpriteRenderer on the same object between two swimming frames. Awake caches the
 * renderer. Fish_Swimming(0) shows Swimming01 and Fish_Swimming(1) shows Swimming02. Any other
 * index logs an error, and a null sprite only logs a warning, leaving the current frame as it is.
 */
using UnityEngine;

public class FishSpriteData : MonoBehaviour
{
    [System.Serializable]
    public struct SpriteCollection
    {
        [System.Serializable]
        public struct Swimming
        {
            public Sprite Swimming01;
            public Sprite Swimming02;
        }

        public Swimming Fish_Swimming;
    }

    public SpriteCollection FishSpriteCollection;
    SpriteRenderer FishSprite;

    private void Awake()
    {
        if (FishSprite == null)
        {
            FishSprite = gameObject.GetComponent<SpriteRenderer>();
        }
    }

    /// <summary>
    /// Depends on Awake having cached FishSprite first.
    /// </summary>
    public void SetSprite(Sprite temp)
    {
        if (temp == null)
        {
            Debug.LogWarning(">>> 未設置Sprite");
        }
        else
        {
            FishSprite.sprite = temp;
        }
    }

    public void Fish_Swimming(int i)
    {
        switch (i)
        {
            case 0:
                SetSprite(FishSpriteCollection.Fish_Swimming.Swimming01);
                break;
            case 1:
                SetSprite(FishSpriteCollection.Fish_Swimming.Swimming02);
                break;
            default:
                Debug.LogError(">>> 例外的動畫狀態");
                break;

        }
    }
}
