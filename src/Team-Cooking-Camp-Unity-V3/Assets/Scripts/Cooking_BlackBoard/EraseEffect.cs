/*
 * Animates an Image through a short sprite sequence. On Start, a coroutine shows sprites[0] to
 * sprites[2] about a third of a second apart, and ChangeSprite instead steps one sprite per call
 * from index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EraseEffect : MonoBehaviour
{
    public Sprite[] sprites;
    public int index;
    public void Start()
    {
        StartCoroutine("ChangeCurrentSprite");
    }

    public IEnumerator ChangeCurrentSprite()
    {
        for (int i = 0; i < 3; i++)
        {
            if (sprites[i])
            {
                GetComponent<Image>().sprite = sprites[i];
            }
            yield return new WaitForSeconds(0.333f);
           
        }

    }

    public void ChangeSprite()
    {
        // index moves on only past a non-null sprite, so a null entry stops further steps.
        if (sprites[index])
        {
            GetComponent<Image>().sprite = sprites[index];
            index++;
        }
    }
}
