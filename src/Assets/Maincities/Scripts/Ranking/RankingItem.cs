/*
 * Fills one ranking row with the player's photo, name, rank, like count, order count and total
 * score, plus a marker shown only on the local player's row.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class RankingItem : MonoBehaviour
{
    public ScrollText Name;
    public TextMeshProUGUI GoodNumText;
    public TextMeshProUGUI OrderNumText;
    public TextMeshProUGUI TotalScoreText;
    public TextMeshProUGUI RankingText;
    public Image PlayerPhoto;

    public GameObject MeItem;
    public void SetInfomation(string photoPath,string ID,int rank,int goodCount , int foodCount ,int score,bool me)
    {
        // A non-empty path loads the photo from that URL in a coroutine; otherwise a bundled
        // default sprite is used.
        if (!string.IsNullOrEmpty(photoPath))
        {
            StartCoroutine(ResourcesLoadingManager.Instance().LoadImageFromURL(PlayerPhoto, photoPath));
            PlayerPhoto.preserveAspect = true;
        }

        else
        {
            PlayerPhoto.sprite = Resources.Load<Sprite>("LevelMap/Sprite/BlackBoard/Telly");
            PlayerPhoto.preserveAspect = true;
        }
        Name.TextDetail = ID;
        GoodNumText.text = string.Format("{0}", goodCount);
        RankingText.text = string.Format("{0}", rank);
        OrderNumText.text = string.Format("{0}", foodCount);
        TotalScoreText.text = string.Format("{0}", score);
        // MeItem is set on every call, so a reused row drops the marker when me is false.
        if (me) { MeItem.SetActive(true); }
        else { MeItem.SetActive(false); }
    }
}
