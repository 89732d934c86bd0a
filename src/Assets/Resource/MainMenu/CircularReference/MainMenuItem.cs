/*
 * Drives one main menu entry's mountain animation, landmark scroller and country mark together.
 * Start plays the mountain animation, restarts the landmark pan and later hides the mark. Pause
 * freezes both animations and shows the mark. Stop triggers the mountain's stop state and halts
 * the pan.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MainMenuItem : MonoBehaviour {

    public GameObject MountainObj;
    public GameObject LandMarkObj;
    Animator MountainAni;
    Animator LandMarkAni;
    public AutoScroll LandMarkAutoScroll;

    public GameObject CountryMarkObj;
    public Image CountryMark;
    public List<Sprite> CountryMarkList;
    Coroutine markCoroutine;

    void Awake()
    {
        MountainAni = MountainObj.GetComponent<Animator>();
    }

	void Start () {}
	
	void Update () {}

    public void SetContentAnimationStart()
    {
        MountainAni.enabled = true;
        MountainAni.SetTrigger("TriggerStart");
        LandMarkAutoScroll.ResetLandMark();
        LandMarkAutoScroll.CanMove = true;

        // Kept so that stopping can cancel the pending hide.
        markCoroutine = StartCoroutine(SetCountryMarkStatus(false));
    }

    public void SetContentAnimationStop()
    {
        MountainAni.enabled = true;
        MountainAni.SetTrigger("TriggerStop");
        LandMarkAutoScroll.CanMove = false;

        if (markCoroutine != null) StopCoroutine(markCoroutine);
    }

    public void SetContentAnimationPause()
    {
        MountainAni.enabled = false;
        LandMarkAutoScroll.CanMove = false;

        // This coroutine is not stored, so stopping does not cancel it.
        StartCoroutine(SetCountryMarkStatus(true));
    }

    public IEnumerator SetCountryMarkStatus(bool markStatus)
    {
        // A true status shows the mark at once and again after the delay. A false status hides it
        // only after 1.5 seconds.
        if(markStatus == true)
            CountryMarkObj.SetActive(markStatus);

        yield return new WaitForSeconds(1.5f);
        CountryMarkObj.SetActive(markStatus);
    }

    public void SetIcon(int iconNum)
    {
        // iconNum must be a valid index into CountryMarkList. SetNativeSize then resizes the image
        // to the new sprite.
        CountryMark.sprite = CountryMarkList[iconNum];
        CountryMark.SetNativeSize();
    }
}
