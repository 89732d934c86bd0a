/*
 * Uses the static CarStyle, set by MiniGameMenuController, as an index into CarSprites in Awake
 * and into Animators in Start. Only Start checks the 0 to 3 range, and it logs a message when
 * CarStyle falls outside it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetHunterPlayer : MonoBehaviour
{
    /// <summary>
    /// 裝備中的車子(換中)
    /// </summary>
    public RuntimeAnimatorController[] Animators;

    /// <summary>
    /// 素材庫 
    /// </summary>
    public Sprite[] CarSprites;

    /// <summary>
    /// 汽車種類 0,1,2,3
    /// </summary>
    static public int CarStyle;

    public void Awake()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = CarSprites[CarStyle];
    }

    public void Start()
    {
        if (CarStyle >= 0 && CarStyle < 4)
        {
            gameObject.GetComponent<Animator>().runtimeAnimatorController = Animators[CarStyle];
        }
        else
        {
            Debug.Log("指定了範圍外的車種");
        }
    }
}
