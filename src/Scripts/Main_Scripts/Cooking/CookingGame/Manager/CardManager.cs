/*
 * Runs a short countdown over the card buttons. The card animation's event starts it, and a click
 * on any card stops it. If no card is clicked before it ends, a random card's click is invoked for
 * the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CardManager : MonoBehaviour
{
    //簡易單例
    public static CardManager instance;

    public Button[] Cards;
    public TextMeshProUGUI Timer;
    public AnimatorImageTools Card_All;
    private Coroutine coroutine;
    /// <summary>
    /// Each tick decrements before it displays, so the text shows 5 down to 0 with a one-second
    /// real-time wait after each, about six seconds in all.
    /// </summary>
    int TimeNow = 6;

    /// <summary>
    /// Awake
    /// </summary>
    void Awake()
    {
        instance = this;
        Timer.gameObject.SetActive(false);
        Card_All.AnimeHandler += StartTimer;
        for (int i = 0; i < Cards.Length; i++)
        {
            Cards[i].onClick.AddListener(StopTimer);
        }
    }
    /// <summary>
    /// 啟動倒數
    /// </summary>
    /// <param name="sender">傳送者</param>
    /// <param name="e">傳遞參數</param>
    public void StartTimer(object sender,System.EventArgs e)
    {
        Timer.gameObject.SetActive(true);
        coroutine = StartCoroutine(Timing());
    }
    /// <summary>
    /// 關閉倒數
    /// </summary>
    public void StopTimer()
    {
        StopCoroutine(coroutine);
        Timer.gameObject.SetActive(false);
    }
    /// <summary>
    /// 倒數計時
    /// </summary>
    IEnumerator Timing()
    {        
        while (TimeNow > 0)
        {
            TimeNow--;
            Timer.text = TimeNow.ToString();
            yield return new WaitForSecondsRealtime(1);
        }
        Timer.gameObject.SetActive(false);
        int tempR = Random.Range(0, Cards.Length);
        // Invoking onClick also runs StopTimer, since Awake added it to every card.
        Cards[tempR].onClick.Invoke();
    }
}
