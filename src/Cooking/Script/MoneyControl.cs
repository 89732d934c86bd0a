/*
 * Shows a tip whose sprite grows with its amount and turns a click into a payout. Setting Money
 * picks the sprite and copies the amount into MoneyInfo. Start subscribes CookingManager's handler
 * to Get_Money and starts an 8-second expiry. A click while the game runs raises Get_Money with
 * MoneyInfo, clears the chair's warning, flies coins to the money text and destroys the tip. If
 * nobody clicks, the expiry clears the warning and destroys the tip instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoneyControl : MonoBehaviour
{

    public event EventHandler<Money_Info> Get_Money;

    [Serializable]
    public struct Money_Data
    {
        public SpriteRenderer MoneySpriteCtrl;
        [Tooltip("擺放由金額小～大")]
        public Sprite[] MoneySprite;
    }

    public Money_Data MoneyData;
    public Money_Info MoneyInfo;
    public GameObject MoneyCoinFX;
    private float money;

    /// <summary>
    /// Reading also re-runs Set_MoneySprite, so a get refreshes the sprite and MoneyInfo.Money as
    /// well.
    /// </summary>
    public float Money
    {
        get
        {
            Set_MoneySprite(money);
            return money;
        }
        set
        {
            money = value;
            Set_MoneySprite(money);
        }
    }

    public int ChairNum;

    /// <summary>
    /// The thresholds are exclusive: exactly 500 still gets index 2, 350 gets index 1, and 400
    /// traces to index 2. MoneySprite needs at least three entries, and any amount above 500 uses
    /// the last one.
    /// </summary>
    public void Set_MoneySprite(float money)
    {

        if (money > 500f)
        {
            int MoneySpriteNum = MoneyData.MoneySprite.Length - 1;
            MoneyData.MoneySpriteCtrl.sprite = MoneyData.MoneySprite[MoneySpriteNum];
        }
        else if (money > 350f)
        {
            MoneyData.MoneySpriteCtrl.sprite = MoneyData.MoneySprite[2];
        }
        else if (money > 200f)
        {
            MoneyData.MoneySpriteCtrl.sprite = MoneyData.MoneySprite[1];
        }
        else
        {
            MoneyData.MoneySpriteCtrl.sprite = MoneyData.MoneySprite[0];
        }
        MoneyInfo.Money = money;
    }

    void Start()
    {
        Get_Money += CookingManager.instance.Get_Money_TipBouns_Event;
        StartCoroutine(MoneyLost());

    }

    private void OnMouseDown()
    {
        if (CookingManager.instance != null)
        {
            CookingManager.AC_GetTipCount++;
        }

        // While time is stopped, a click only counts toward AC_GetTipCount; the tip stays until it
        // is clicked again or expires.
        if (Time.timeScale > 0)
        {
            Get_Money(this, MoneyInfo);
            if (!RoleManager.instance.Point_Chair[ChairNum].Warning_Kuso)
            {
                RoleManager.instance.Point_Chair[ChairNum].Warning = false;
            }
            int RandomSFXnum = UnityEngine.Random.Range(1, 11);
            // One coin for every ten money, truncated by the int cast: 75 gives 7 coins, and
            // anything under 10 gives none.
            Get_MoneyEffect((int)MoneyInfo.Money / 10);
            string path = "Cooking/Audio/Tip";
            AudioClip audio_clip = Resources.Load<AudioClip>(path);
            SoundPlayer.PlaySFX(audio_clip);
            Destroy(gameObject);
        }
    }

    IEnumerator MoneyLost()
    {
        // WaitForSeconds runs on scaled time, so the 8 seconds do not advance while timeScale is
        // 0.
        yield return new WaitForSeconds(8f);
        RoleManager.instance.Point_Chair[ChairNum].Warning = false;
        Destroy(gameObject);
    }

    public void Get_MoneyEffect(int CoinNum)
    {
        for (int i = 0; i < CoinNum; i++)
        {
            GameObject tempCoin = Instantiate(MoneyCoinFX);

            float posX = UnityEngine.Random.Range(transform.position.x - 0.5f, transform.position.x + 0.5f);
            float posY = UnityEngine.Random.Range(transform.position.y - 0.5f, transform.position.y + 0.5f);

            float randomSize = UnityEngine.Random.Range(0.5f, 1.5f);

            tempCoin.transform.position = new Vector3(posX, posY, 0);
            tempCoin.transform.localScale = new Vector3(randomSize, randomSize, 1);

            Action TargetCallBack = () =>
            {
                Destroy(tempCoin);
            };

            Vector3 targetPos = CookingManager.instance.GameInfo.MoneyText.transform.position;
            float SmootTime = UnityEngine.Random.Range(0.1f, 0.25f);

            Item.MoveItem_SmoothDamp(CookingManager.instance, tempCoin, targetPos, SmootTime, TargetCallBack);
        }
    }
}
