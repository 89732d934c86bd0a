/*
 * Moves a stacker sprite across the scene in two legs, drops a gift box between them, then
 * destroys itself. The side it starts on sets its facing and mirrors the waypoints. Gift events
 * are re-raised through the stacker's own events, and OnStackerFinish fires just before
 * destruction.
 */
using UnityEngine;
using System.Collections;
using Assets.Resource.UserInfo;
using System.IO;
using System;

public class StackerControl : SpriteControl {

    [Header("繼承物件")]
    public GameObject GiftBox;

    public Vector3[] MovePos;
    AnimatorStateInfo currentStatus;

    //Gift發送功能
    public event EventHandler Save_GiftEffect;

    /// <summary>
    /// Returns 1 when the stacker is right of its parent's origin, otherwise -1; x = 0 counts as
    /// left.
    /// </summary>
    private int CheckDir
    {
        get {
            if (this.gameObject.transform.localPosition.x > 0)
                return 1;
            else
                return -1;
        }
    }

	public void Start () {
        InitStart();
	}

    public void InitStart()
    {
        
        // CheckDir is read from the current position, so this mirroring must run before the first
        // move. Starting at x = 8 gives direction 1, the last waypoint becomes x = -8, and every
        // waypoint takes the stacker's own y.
        this.Body[5].transform.localScale = new Vector3(1 * CheckDir, 1, 1);
        int Last = MovePos.Length - 1;
        MovePos[0].x *= CheckDir;
        MovePos[Last].x = this.transform.localPosition.x * -1;
        for (int i = 0; i < MovePos.Length; i++) MovePos[i].y = this.transform.localPosition.y;

        {
            var Scale = this.transform.localScale;
            this.transform.localScale = new Vector3(Scale.x * CheckDir, Scale.y, Scale.z);
            this.Move(0);
        }
    }

    public void Move(int Index)
    {
        // Index values other than 0 and 1 still move to MovePos[Index], but with an empty
        // callback.
        Action action = () => { };
        switch(Index)
        {
            case 0:
                this.AnimCtrl.SetTrigger("Move");
                action = () => { StartCoroutine(CreateGift()); };
                break;
            case 1:
                this.AnimCtrl.SetTrigger("Move2");
                action = () => { OverEvent(); };
                break;
        }
        Item.MoveItem(this, this.gameObject, MovePos[Index], 0.025f, action);        
    }
    
	public IEnumerator CreateGift()
	{
        this.AnimCtrl.SetTrigger("Put");
        // The clip length is truncated to whole seconds: a 1.8-second clip gives a wait of 1 -
        // 0.43 = 0.57 seconds.
        int tempDelay = (int)AnimCtrl.GetCurrentAnimatorClipInfo(0).Length;
        yield return new WaitForSeconds(tempDelay - 0.43f);
		GameObject tempBox = Instantiate(GiftBox);
        GiftControl tempGift = tempBox.GetComponentInChildren<GiftControl>();
		SpriteRenderer tempSprite = tempBox.GetComponentInChildren<SpriteRenderer>();
        Vector3 parentV3 = this.gameObject.transform.localPosition;

        // The handlers forward with the gift as sender, so listeners on the stacker receive the
        // gift's events.
        tempGift.GiftEffect += new EventHandler(Start_Gift_Event);
        tempGift.OnGiftFinish += new EventHandler(Finish_Gift_Event);

        // Draws the box one sorting order above the last Body renderer.
        tempSprite.sortingOrder = Body[Body.Length - 1].sortingOrder + 1;
        // Places the box 1.2 units to the inner side: at x = 8 with direction 1, it lands at x =
        // 6.8.
        tempBox.transform.localPosition = new Vector3(parentV3.x - 1.2f * CheckDir, parentV3.y - 0.05f, 0);
        
        //SE
        string Path = string.Empty;
        AudioClip clip = Resources.Load<AudioClip>(Path);
        
        SoundPlayer.PlaySFX(clip);
        yield return new WaitForSeconds(0.1f);


		//移動到終點
		Move (1);
	}

    //銷毀自己
    public event EventHandler OnStackerFinish;
    public void OverEvent()
    {
        if (OnStackerFinish != null)
            OnStackerFinish(this, EventArgs.Empty);

        // Listeners are notified first, while the object still exists.
        Destroy(this.gameObject);
    }

    //接收通知聲音方向控制
    public void Start_Gift_Event(object sender , EventArgs e)
    {
        if (Save_GiftEffect != null)
            Save_GiftEffect(sender, e);
    }

    public event EventHandler Save_OnGiftFinish;
    public void Finish_Gift_Event(object sender , EventArgs e)
    {
        if (Save_OnGiftFinish != null)
            Save_OnGiftFinish(sender, e);
    }
}
