/*
 * Sets a ball's look from its category. InitializeBallStyle stores the category and gives the
 * BallActivity kind a smaller scale, a sprite loaded from Resources and a visible logo. It then
 * draws frame one. The frame methods pick, per category, one of three Inspector-assigned sprites
 * and write it to the SpriteRenderer cached in Awake, so Awake must run before
 * InitializeBallStyle. Frames cycle 1, 2, 3 and back to 1 through SetBllFrameFour.
 */
using UnityEngine;

public class PinBallBase : MonoBehaviour
{

    #region Animation Classification Member
    /// <summary>
    /// Renderer on this GameObject that every frame method and InitializeBallStyle write to. It is
    /// null until Awake assigns it.
    /// </summary>
    private SpriteRenderer CurrentBallSpriteRenderer;
    /// <summary>
    /// Read by each frame method on every call. InitializeBallStyle sets it, but it is public, so a
    /// direct change takes effect at the next frame call.
    /// </summary>
    public BallCategory CurrentCategory;
    public bool IsAlreadyEntered;

    /// <summary>
    /// Shown only for BallActivity. It must be assigned before InitializeBallStyle runs with that
    /// category, because SetActive is called on it there.
    /// </summary>
    public GameObject LogoObj;
    #endregion

    #region Animation Classification
    #region BallWhite
    /// <summary>
    /// Each colour has a plain set and a Super set of three frames, Type1 to Type3, shown by
    /// SetBallFrameOne, SetBllFrameTwo and SetBllFrameThree. An unassigned slot is null, and the
    /// renderer then draws nothing for that frame.
    /// </summary>
    public Sprite BallWhiteType1;

    public Sprite BallWhiteType2;

    public Sprite BallWhiteType3;

    public Sprite BallWhiteSuperType1;

    public Sprite BallWhiteSuperType2;

    public Sprite BallWhiteSuperType3;
    #endregion

    #region BallGreen
    public Sprite BallGreenType1;

    public Sprite BallGreenType2;

    public Sprite BallGreenType3;

    public Sprite BallGreenSuperType1;

    public Sprite BallGreenSuperType2;

    public Sprite BallGreenSuperType3;
    #endregion

    #region BallRed
    public Sprite BallRedType1;

    public Sprite BallRedType2;

    public Sprite BallRedType3;

    public Sprite BallRedSuperType1;

    public Sprite BallRedSuperType2;

    public Sprite BallRedSuperType3;
    #endregion

    #region BallYellow
    public Sprite BallYellowType1;

    public Sprite BallYellowType2;

    public Sprite BallYellowType3;

    public Sprite BallYellowSuperType1;

    public Sprite BallYellowSuperType2;

    public Sprite BallYellowSuperType3;
    #endregion

    #region BallPupple
    public Sprite BallPuppleType1;

    public Sprite BallPuppleType2;

    public Sprite BallPuppleType3;

    public Sprite BallPuppleSuperType1;

    public Sprite BallPuppleSuperType2;

    public Sprite BallPuppleSuperType3;
    #endregion

    #region BallOrange
    public Sprite BallOrangeType1;

    public Sprite BallOrangeType2;

    public Sprite BallOrangeType3;

    public Sprite BallOrangeSuperType1;

    public Sprite BallOrangeSuperType2;

    public Sprite BallOrangeSuperType3;
    #endregion

    #region BallTimeAdd30
    /// <summary>
    /// This region holds two categories, BallSlowDown and BallTime30s, each with three frames and
    /// no Super variant.
    /// </summary>
    public Sprite BallSlowDownType1;

    public Sprite BallSlowDownType2;

    public Sprite BallSlowDownType3;

    public Sprite BallTime30sType1;

    public Sprite BallTime30sType2;

    public Sprite BallTime30sType3;
    #endregion

    #region BallLargeShoppingCart
    /// <summary>
    /// BallLargeShoppingCart has three frames and no Super variant.
    /// </summary>
    public Sprite BallLargeShoppingCartType1;

    public Sprite BallLargeShoppingCartType2;

    public Sprite BallLargeShoppingCartType3;
    #endregion

    #endregion

    #region Ball Domain Member LOADING

    /// <summary>
    /// Prefix for Resources.Load, whose path is relative to a Resources folder and has no file
    /// extension. Joined with "MiniGame_Activity", it forms the BallActivity sprite path.
    /// </summary>
    private string strBallActivityPath = "MiniGame/";

    #endregion

    // Those init operators should strictly behind the definition zone
    #region Initial Operators
    private void Awake()
    {
        // Cached once here and never fetched again, so the SpriteRenderer component has to stay on
        // this object.
        CurrentBallSpriteRenderer = gameObject.GetComponent<SpriteRenderer>();
    }
    #endregion

    #region BallStyleMethods
    private void Start()
    {
    }

    private void Update()
    {
    }
    #endregion

    #region BallAnimationMethod

    /// <summary>
    /// Sets up a ball for the given category and draws its first frame. For BallActivity, the scale
    /// becomes 0.8 on x and y with z kept at 1, and the Resources sprite is drawn. SetBallFrameOne
    /// has no BallActivity case, so that loaded sprite stays. For any other category the scale is
    /// left alone and frame one is drawn, for example BallRedType1 for BallRed.
    /// </summary>
    public void InitializeBallStyle(BallCategory Category)
    {
        this.CurrentCategory = Category;
        if (Category == BallCategory.BallActivity)
        {
            this.gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            // Resources.Load returns null when no sprite exists at that path, and the renderer
            // then draws nothing.
            CurrentBallSpriteRenderer.sprite = Resources.Load<Sprite>(strBallActivityPath + "MiniGame_Activity");
            LogoObj.SetActive(true);
        }
        // Runs for every category, so a non-activity ball shows its Type1 sprite at once instead
        // of waiting for the next frame call.
        SetBallFrameOne();

    }

    #region ReloadBall Style When Penguin Base Enter
    /// <summary>
    /// First frame of the ball cycle. The switch has no default, so BallActivity or any unlisted
    /// category keeps the sprite already on the renderer.
    /// </summary>
    void SetBallFrameOne()
    {

        switch (CurrentCategory)
        {
            case BallCategory.BallWhite:
                CurrentBallSpriteRenderer.sprite = BallWhiteType1;
                break;
            case BallCategory.BallRed:
                CurrentBallSpriteRenderer.sprite = BallRedType1;
                break;
            case BallCategory.BallYellow:
                CurrentBallSpriteRenderer.sprite = BallYellowType1;
                break;
            case BallCategory.BallPupple:
                CurrentBallSpriteRenderer.sprite = BallPuppleType1;
                break;

            case BallCategory.BallWhiteSuper:
                CurrentBallSpriteRenderer.sprite = BallWhiteSuperType1;
                break;
            case BallCategory.BallRedSuper:
                CurrentBallSpriteRenderer.sprite = BallRedSuperType1;
                break;
            case BallCategory.BallYellowSuper:
                CurrentBallSpriteRenderer.sprite = BallYellowSuperType1;
                break;
            case BallCategory.BallPuppleSuper:
                CurrentBallSpriteRenderer.sprite = BallPuppleSuperType1;
                break;
            case BallCategory.BallOrange:
                CurrentBallSpriteRenderer.sprite = BallOrangeType1;
                break;
            case BallCategory.BallOrangeSuper:
                CurrentBallSpriteRenderer.sprite = BallOrangeSuperType1;
                break;
            case BallCategory.BallTime30s:
                CurrentBallSpriteRenderer.sprite = BallTime30sType1;
                break;
            case BallCategory.BallSlowDown:
                CurrentBallSpriteRenderer.sprite = BallSlowDownType1;
                break;
            case BallCategory.BallGreen:
                CurrentBallSpriteRenderer.sprite = BallGreenType1;
                break;
            case BallCategory.BallGreenSuper:
                CurrentBallSpriteRenderer.sprite = BallGreenSuperType1;
                break;
            case BallCategory.BallLargeShoppingCart:
                CurrentBallSpriteRenderer.sprite = BallLargeShoppingCartType1;
                break;
        }
    }

    /// <summary>
    /// Second frame, choosing the Type2 sprite for the same set of categories that SetBallFrameOne
    /// covers.
    /// </summary>
    void SetBllFrameTwo()
    {

        switch (CurrentCategory)
        {
            case BallCategory.BallWhite:
                CurrentBallSpriteRenderer.sprite = BallWhiteType2;
                break;
            case BallCategory.BallRed:
                CurrentBallSpriteRenderer.sprite = BallRedType2;
                break;
            case BallCategory.BallYellow:
                CurrentBallSpriteRenderer.sprite = BallYellowType2;
                break;
            case BallCategory.BallPupple:
                CurrentBallSpriteRenderer.sprite = BallPuppleType2;
                break;

            case BallCategory.BallWhiteSuper:
                CurrentBallSpriteRenderer.sprite = BallWhiteSuperType2;
                break;
            case BallCategory.BallRedSuper:
                CurrentBallSpriteRenderer.sprite = BallRedSuperType2;
                break;
            case BallCategory.BallYellowSuper:
                CurrentBallSpriteRenderer.sprite = BallYellowSuperType2;
                break;
            case BallCategory.BallPuppleSuper:
                CurrentBallSpriteRenderer.sprite = BallPuppleSuperType2;
                break;
            case BallCategory.BallOrange:
                CurrentBallSpriteRenderer.sprite = BallOrangeType2;
                break;
            case BallCategory.BallOrangeSuper:
                CurrentBallSpriteRenderer.sprite = BallOrangeSuperType2;
                break;
            case BallCategory.BallTime30s:
                CurrentBallSpriteRenderer.sprite = BallTime30sType2;
                break;
            case BallCategory.BallSlowDown:
                CurrentBallSpriteRenderer.sprite = BallSlowDownType2;
                break;
            case BallCategory.BallGreen:
                CurrentBallSpriteRenderer.sprite = BallGreenType2;
                break;
            case BallCategory.BallGreenSuper:
                CurrentBallSpriteRenderer.sprite = BallGreenSuperType2;
                break;
            case BallCategory.BallLargeShoppingCart:
                CurrentBallSpriteRenderer.sprite = BallLargeShoppingCartType2;
                break;
        }

    }

    /// <summary>
    /// Third frame, choosing the Type3 sprite of the current category.
    /// </summary>
    void SetBllFrameThree()
    {

        switch (CurrentCategory)
        {
            case BallCategory.BallWhite:
                CurrentBallSpriteRenderer.sprite = BallWhiteType3;
                break;
            case BallCategory.BallRed:
                CurrentBallSpriteRenderer.sprite = BallRedType3;
                break;
            case BallCategory.BallYellow:
                CurrentBallSpriteRenderer.sprite = BallYellowType3;
                break;
            case BallCategory.BallPupple:
                CurrentBallSpriteRenderer.sprite = BallPuppleType3;
                break;

            case BallCategory.BallWhiteSuper:
                CurrentBallSpriteRenderer.sprite = BallWhiteSuperType3;
                break;
            case BallCategory.BallRedSuper:
                CurrentBallSpriteRenderer.sprite = BallRedSuperType3;
                break;
            case BallCategory.BallYellowSuper:
                CurrentBallSpriteRenderer.sprite = BallYellowSuperType3;
                break;
            case BallCategory.BallPuppleSuper:
                CurrentBallSpriteRenderer.sprite = BallPuppleSuperType3;
                break;
            case BallCategory.BallOrange:
                CurrentBallSpriteRenderer.sprite = BallOrangeType3;
                break;
            case BallCategory.BallOrangeSuper:
                CurrentBallSpriteRenderer.sprite = BallOrangeSuperType3;
                break;
            case BallCategory.BallTime30s:
                CurrentBallSpriteRenderer.sprite = BallTime30sType3;
                break;
            case BallCategory.BallSlowDown:
                CurrentBallSpriteRenderer.sprite = BallSlowDownType3;
                break;
            case BallCategory.BallGreen:
                CurrentBallSpriteRenderer.sprite = BallGreenType3;
                break;
            case BallCategory.BallGreenSuper:
                CurrentBallSpriteRenderer.sprite = BallGreenSuperType3;
                break;
            case BallCategory.BallLargeShoppingCart:
                CurrentBallSpriteRenderer.sprite = BallLargeShoppingCartType3;
                break;
        }
    }

    /// <summary>
    /// The fourth frame reuses SetBallFrameOne, so four calls in a row show Type1, Type2, Type3,
    /// Type1.
    /// </summary>
    void SetBllFrameFour()
    {
        SetBallFrameOne();
    }
    #endregion

    #endregion
}
