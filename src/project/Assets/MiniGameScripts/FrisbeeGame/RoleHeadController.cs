/*
 * Shows RoleHeadSprite, which is hidden at Awake, while the shared static RoleHeadAppearTime
 * counts down once per second. ShowHeadSprite starts the countdown only if it is not already
 * showing, and raising the static value while showing extends the display.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RoleHeadController : MonoBehaviour
{
    public static float RoleHeadAppearTime;

    public GameObject RoleHeadSprite;

    bool ShowRoleHead;

    void Awake()
    {
        RoleHeadSprite.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowHeadSprite()
    {
        if (!ShowRoleHead)
        {
            StartCoroutine("SetHeadSprite");
        }
    }

    IEnumerator SetHeadSprite()
    {
        ShowRoleHead = true;

        RoleHeadSprite.SetActive(true);

        // Example: a value of 2.5 loops at 2.5, 1.5 and 0.5, so the sprite shows for three seconds
        // and the value ends at −0.5.
        while (RoleHeadAppearTime > 0)
        {
            RoleHeadAppearTime--;
            yield return new WaitForSeconds(1);
        }
        ShowRoleHead = false;
        RoleHeadSprite.SetActive(false);
    }

}
