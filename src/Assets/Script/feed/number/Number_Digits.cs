/*
 * Draws a single digit on this object's SpriteRenderer by looking up a sprite field by name
 * through reflection. It uses "black" plus the digit normally, or "red" plus the digit while also
 * playing the attached Animation when playAni is set. Awake caches the renderer and Animation, so
 * updateNumber does nothing before Awake runs or when there is no renderer.
 */
using UnityEngine;

public class Number_Digits : MonoBehaviour {
    public Sprite black0;
    public Sprite black1;
    public Sprite black2;
    public Sprite black3;
    public Sprite black4;
    public Sprite black5;
    public Sprite black6;
    public Sprite black7;
    public Sprite black8;
    public Sprite black9;
    
    public Sprite red0;
    public Sprite red1;
    public Sprite red2;
    public Sprite red3;
    public Sprite red4;
    public Sprite red5;
    public Sprite red6;
    public Sprite red7;
    public Sprite red8;
    public Sprite red9;

    public Sprite charater;

    SpriteRenderer redner;
    Animation ani;
    int Number;
    // Called when the script is being loaded
    void Awake () {
        redner = gameObject.GetComponent<SpriteRenderer>();
        ani = gameObject.GetComponent<Animation>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void ChangeBlackColor()
    {
        // Rebuilds the black field name from the stored Number, so it is only valid while Number
        // is 0–9.
        redner.sprite = (Sprite)GetType().GetField("black" + Number.ToString()).GetValue(this);
    }

    public void updateNumber(int number,bool playAni)
    {
        if (redner == null)
            return;
        Number = number;
        // 999 blanks the digit. Any other value must be 0–9, because only the fields black0–black9
        // and red0–red9 exist.
        if (number != 999)
        {
            if (!playAni)
            {
                redner.sprite = (Sprite)GetType().GetField("black" + number.ToString()).GetValue(this);
            }
            else
            {
                redner.sprite = (Sprite)GetType().GetField("red" + number.ToString()).GetValue(this);
                ani.Play();
            }
        }
        else
        {
            redner.sprite = null;
        }
    }

    public void UpdateCharater(bool playAni)
    {
        // Both branches assign charater, so playAni does not change the result and no animation is
        // played.
        if (!playAni)
        {
            redner.sprite = charater;
        }
        else
        {
            redner.sprite = charater;
        }
    }
}
