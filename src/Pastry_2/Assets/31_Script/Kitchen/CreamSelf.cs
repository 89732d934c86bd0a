/*
 * Drives a cream-squeezing animation by hand. Press plays the "CreamAni" clip at a speed derived
 * from ProductionTime, and Release freezes it by setting that speed to zero. SqueezeFinish hides
 * the parent's collider and sprite and the bear paw hint, then reports the parent through
 * OnFinish. Start must run before Press or Release, since it caches the Animation and its state.
 */
using UnityEngine;

public class CreamSelf : MonoBehaviour {


    GameObject CreamObj;
    Animation CreamAnim;
    AnimationState CreamAnimState;

    public GameObject BearPawObj;

    public delegate void VoidDelegate(GameObject creamself);

    [Tooltip("製作時間最少0.1秒")]
    [SerializeField]
    private float _ProductionTime = 1f;

    /// <summary>
    /// Both accessors clamp to at least 0.1 seconds, so a value of 0 or less becomes 0.1 and the
    /// division in Press never reaches zero.
    /// </summary>
    public float ProductionTime
    {
        get
        {
            if (_ProductionTime <= 0.1f)
                _ProductionTime = 0.1f;
            return _ProductionTime;
        }
        set
        {
            if (value <= 0.1f)
                value = 0.1f;
            _ProductionTime = value;
        }
    }

    public VoidDelegate OnFinish;

    // Use this for initialization
    void Start () {
        CreamObj = gameObject;
        CreamAnim = CreamObj.GetComponent<Animation>();
        CreamAnimState = CreamAnim["CreamAni"];

    }

    public void SetBearPawObj(GameObject obj)
    {
        BearPawObj = obj;
    }
	
    public void Press()
    {
        if (CreamAnim.Play() == false)
        {
            CreamAnim.Play();
        }
        // Speed 1/ProductionTime stretches the clip: with ProductionTime 2 the state runs at 0.5,
        // so a one-second clip takes two seconds of holding.
        CreamAnimState.speed = 1f / ProductionTime;
    }

    public void Release()
    {
        CreamAnimState.speed = 0;        
    }

    private void SqueezeFinish()
    {
        CreamAnim.enabled = false;
        CreamObj.transform.parent.gameObject.GetComponent<Collider2D>().enabled = false;
        CreamObj.transform.parent.gameObject.GetComponent<SpriteRenderer>().enabled = false;
        BearPawObj.SetActive(false);
        // Listeners get the parent object, whose collider and renderer were just disabled, not the
        // cream object itself.
        OnFinish(gameObject.transform.parent.gameObject);
    }
}
