/*
 * Snaps a three-page horizontal ScrollRect after a tap or swipe and reports each change through
 * OnMenuCountryChange. On release, the scroll position is compared with the current page target
 * and the page index is stepped. A coroutine then eases toward that page, raises the event and
 * resets to the middle page. ChangeMenuCountry does the same from code with a timed ease. One
 * MenuCountryChangeEventArgs instance, created in Start, is reused and changed for every event.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using System.Collections.Generic;

public class MenuCountryChangeEventArgs : EventArgs
{
    public bool CanChange { set; get; }
    public string ScrollDirection { set; get; }
    public int ScrollIndex {set;get;}
}

public class MenuScroll : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// Normalized horizontal positions of the left, middle and right pages.
    /// </summary>
    float[] pageArray = new float[]{0f,0.5f,1f};
    ScrollRect scrollRect;

    private int pageArrayIndex;
    private float targetHorizontalPosition;
    private bool isDraging;

    //傳輸國家Mark是否換圖
    public MenuCountryChangeEventArgs MenuCountry;
    public event EventHandler<MenuCountryChangeEventArgs> OnMenuCountryChange;

    public float Smoothing = 0.035f;

    /// <summary>
    /// The setter clamps the index to 0..2, so stepping past an end keeps it at the edge: from 2,
    /// += 1 stays 2.
    /// </summary>
    public int PageArrayIndex
    {
        get
        {
            return pageArrayIndex;
        }
        set
        {
            if(value < 0)
            {
                value = 0;
                pageArrayIndex = value;
            }
            else if(value > pageArray.Length - 1)
            {
                value = pageArray.Length - 1;
                pageArrayIndex = value;
            }

            pageArrayIndex = value;
        }
    }

    public float TargetHorizontalPosition
    {
        get
        {
            return targetHorizontalPosition;
        }
        set
        {
            targetHorizontalPosition = value;
        }
    }

    void Start()
    {
        MenuCountry = new MenuCountryChangeEventArgs();
        MenuCountry.CanChange = false;

        scrollRect = GetComponent<ScrollRect>();
        InitScrollMenu();
    }

    void Update()
    {        
    }

    void InitScrollMenu()
    {
        PageArrayIndex = 1;
        TargetHorizontalPosition = 0.5f;
        // Recentres on the middle page; every snap ends here.
        scrollRect.horizontalNormalizedPosition = pageArray[PageArrayIndex];
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isDraging = true;
        StartPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        MenuCountry.CanChange = false;
        // Tells listeners, with CanChange false, that a press has begun, then cancels any snap
        // still running.
        OnMenuCountryChange(this, MenuCountry);

        if(temp != null)
            StopCoroutine(temp);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isDraging = false;
        EndPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        
        DirectionDefine.Direction dirValueString = HandDirection(StartPoint, EndPoint);

        if(dirValueString == DirectionDefine.Direction.Right)
            dirValue = 1;
        else if(dirValueString == DirectionDefine.Direction.Left)
            dirValue = 1;
        else
            dirValue = 1;

        // Uses a 0.01 dead zone. From target 0.5, a release at 0.53 steps right to index 2 and
        // target 1.0, while a release at 0.505 counts as Mid.
        if(scrollRect.horizontalNormalizedPosition/dirValue > TargetHorizontalPosition + 0.01f)
        {
            PageArrayIndex += 1;            
            SetMenuCountryChange("Right");
        }
        else if(scrollRect.horizontalNormalizedPosition/dirValue < TargetHorizontalPosition - 0.01f)
        {
            PageArrayIndex -= 1;
            SetMenuCountryChange("Left");
            
        }
        else
        {
            SetMenuCountryChange("Mid");
        }

        // Stored so that the next press can stop it.
        temp = StartCoroutine(Move_Target());
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
    }

    public void OnEndDrag(PointerEventData eventData)
    {
    }

    Vector3 StartPoint;
    Vector3 EndPoint;
    float dirValue;
    Coroutine temp;
    Coroutine tempAutoMove;
    public bool IsChange = false;

    IEnumerator Move_Target()
    {        
        float tempTimer = 0;
        // Runs for 0.2 seconds of frames. Each frame moves by Smoothing (0.035 normalized units)
        // whatever the frame time.
        while(tempTimer < 0.2f)
        {
            IsChange = true;
            tempTimer += Time.deltaTime;
		    scrollRect.horizontalNormalizedPosition = Mathf.MoveTowards(scrollRect.horizontalNormalizedPosition, TargetHorizontalPosition, Smoothing);

		    yield return null;
	    }

        // Listeners get CanChange true and the direction set on release; the view then snaps back
        // to the middle page.
        OnMenuCountryChange(this, MenuCountry);
        InitScrollMenu();
    }

    void SetMenuCountryChange(string dir)
    {
        MenuCountry.CanChange = true;
        MenuCountry.ScrollDirection = dir;
        // Read after the index change, so this is the position of the clamped page.
        TargetHorizontalPosition = pageArray[PageArrayIndex];
    }

    DirectionDefine.Direction HandDirection(Vector2 StartPos, Vector2 EndPos)
    {
        DirectionDefine.Direction result;
        // Equal x values count as Right.
        if(StartPos.x > EndPos.x)
            result = DirectionDefine.Direction.Left;
        else
            result = DirectionDefine.Direction.Right;

        return result;
    }

    public void ChangeMenuCountry(string dirString)
    {
        MenuCountry.CanChange = false;
        OnMenuCountryChange(this, MenuCountry);

        if(tempAutoMove != null)
            StopCoroutine(tempAutoMove);

        // Any string other than Right or Left leaves the index unchanged, yet it is still sent as
        // ScrollDirection.
        switch (dirString) {
            case "Right":
                PageArrayIndex += 1;
                break;
            case "Left":
                PageArrayIndex -= 1;
                break;
        }

        SetMenuCountryChange(dirString);
        
        tempAutoMove = StartCoroutine(AutoMoveToTarget());
    }

    IEnumerator AutoMoveToTarget()
    {        
        IsChange = true;
        float tempTimer = 0;

        // Moves at 2 normalized units per second for 0.5 seconds, which covers the 0.5 gap to an
        // edge page in about 0.25 seconds.
        while(tempTimer < 0.5f)
        {
            tempTimer += Time.deltaTime;
		    scrollRect.horizontalNormalizedPosition = Mathf.MoveTowards(scrollRect.horizontalNormalizedPosition, TargetHorizontalPosition, Time.deltaTime*2f);
		    yield return null;
	    }
        // IsChange is false only after this coroutine finishes.
        IsChange = false;

        OnMenuCountryChange(this, MenuCountry);
        InitScrollMenu();
    }
}
