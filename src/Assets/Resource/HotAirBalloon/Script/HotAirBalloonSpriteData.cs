/*
 * Shows one of three hot air balloon frames on a UI Image. HotAirBalloon_Flying maps a frame index
 * from 0 to 2 to a sprite and hands it to SetSprite, which assigns it to HotAirBalloonImage. Awake
 * falls back to the Image on the same GameObject when none is assigned in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class HotAirBalloonSpriteData : MonoBehaviour {

    // 圖片陣列
    [System.Serializable]
    public struct SpriteCollection
    {
        [System.Serializable]
        public struct Flying
        {
            public Sprite Flying00;
            public Sprite Flying01;
            public Sprite Flying02;
        }

        public Flying HotAirBalloon_Flying;
    }

    // 取得物件
    public Image HotAirBalloonImage;
    public SpriteCollection HotAirBalloonSpriteCollection;

    void Awake()
    {
        if (HotAirBalloonImage == null) HotAirBalloonImage = gameObject.GetComponent<Image>();
    }

    // 設定畫面
    public void SetSprite(Sprite temp)
    {
        // A frame left unassigned in the Inspector logs a warning and keeps the current sprite.
        if (temp == null) { Debug.LogWarning(">>> 未設置Sprite"); return; }
        HotAirBalloonImage.sprite = temp;
    }

    // 控制飛行畫面
    public void HotAirBalloon_Flying(int i)
    {
        // Any index outside 0 to 2 only logs an error, so the sprite shown stays unchanged.
        switch (i)
        {
            case 0: SetSprite(HotAirBalloonSpriteCollection.HotAirBalloon_Flying.Flying00); break;
            case 1: SetSprite(HotAirBalloonSpriteCollection.HotAirBalloon_Flying.Flying01); break;
            case 2: SetSprite(HotAirBalloonSpriteCollection.HotAirBalloon_Flying.Flying02); break;
            default: Debug.LogError(">>> 例外的動畫狀態"); break;
        }
    }
}
