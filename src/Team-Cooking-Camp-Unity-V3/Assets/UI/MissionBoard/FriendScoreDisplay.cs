/*
 * Fills a friend's score entry on Start: the score digits as sprites, the earned stars, the photo
 * and the name, all read from the friend field.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendScoreDisplay : MonoBehaviour
{
    public Image friendPhoto;
    public Sprite defaultSprite;
    public Text friendName;
    public GameObject[] stars;
    public Image[] numberDisplay;
    public Sprite[] numberSprite;
    public FriendScoreInfo friend;

    // Use this for initialization
    public void Start()
    {
        ShowFriendScore();
        ShowScoreStar();
        ShowPlayerInfo();
    }

    public void ShowFriendData()
    {
    }

    public void ShowFriendScore()
    {
        for (int i = 0; i < numberDisplay.Length; i++)
        {
            // Digit i is the score divided by 10^i, truncated, then taken mod 10, so
            // numberDisplay[0] holds the ones digit. For example, 352 on four images shows 2, 5,
            // 3, 0.
            numberDisplay[i].sprite = numberSprite[(int)(friend.friendScore / Mathf.Pow(10, i)) % 10];
        }
    }

    public void ShowScoreStar()
    {
        for (int i = 0; i < friend.starCount; i++)
        {
            stars[i].SetActive(true);
        }
    }

    public void ShowPlayerInfo()
    {
        friendPhoto.sprite = friend.friendPhotoSprite;
        friendName.text = friend.friendName;
    }
}
