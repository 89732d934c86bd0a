/*
 * Shows a 0–99 value as two sprite digits by splitting it into tens and ones and handing each
 * digit to a Number_Digits. A single-digit value goes to one side, and the other side is blanked
 * with 999, which Number_Digits treats as empty.
 */
using UnityEngine;

public class NumberCtrl : MonoBehaviour {
    public int Number;
    public SpriteRenderer rightRender;
    public SpriteRenderer leftRender;
    public Number_Digits rightDigitsScr;
    public Number_Digits leftDigitsScr;
    public Animation rightAni;
    public Animation leftAni;

    public bool RightAline = true;

    // Use this for initialization
    void Start () {
	}

    // Called when the script is being loaded
    public virtual void Awake()
    {
    }

    // Update is called once per frame
    void Update () {
	
	}

    public void UpdateNumber(int number,bool playAni = false)
    {
        // For example, 47 gives leftNumber 4 and rightNumber 7. A value of 100 or more gives a
        // left digit above 9, for which Number_Digits has no sprite.
        if (number >= 10)
        {
            int rightNumber = number % 10;
            int leftNumber = number / 10;
            leftDigitsScr.updateNumber(leftNumber, playAni);
            rightDigitsScr.updateNumber(rightNumber, playAni);
        }
        else
        {
            // RightAline picks the slot for a lone digit: 5 shows as blank-5 when true and 5-blank
            // when false.
            if (RightAline)
            {
                rightDigitsScr.updateNumber(number, playAni);
                leftDigitsScr.updateNumber(999, playAni);
            }   
            else
            {
                leftDigitsScr.updateNumber(number, playAni);
                rightDigitsScr.updateNumber(999, playAni);
            }
        }
    }
}
