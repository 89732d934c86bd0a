/*
 * Swaps penguin sprites frame by frame. Each parameterless method reads CurrentCategory, picks one
 * sprite from the Inspector-assigned fields and writes it to a renderer. Awake caches two
 * renderers: the one on this GameObject and the one on the first active GameObject tagged
 * "Penguin". Walk, back-home and wow frames draw on the first, and jump frames draw on the second.
 * The first method of each sequence refreshes both caches through GetSpriteRender, and the later
 * frames reuse them. Only the walk frames assign a sprite for all six listed categories;
 * back-home, wow and jump assign one for Baby_Pygoscelis_adeliae alone.
 */
using UnityEngine;

public class PenguinBase : MonoBehaviour {

    #region Animation Classification Member
    /// <summary>
    /// Renderer on this GameObject, written by the walk, back-home and wow frames and cleared by
    /// SetOutLineSpriteEmpty. It stays null until Awake or GetSpriteRender assigns it.
    /// </summary>
    private SpriteRenderer CurrentSpriteRenderer;
    /// <summary>
    /// Renderer found by a scene-wide tag search, so it can belong to a different object from this
    /// one. The jump frames and SetInlineSpriteEmpty write to it.
    /// </summary>
    private SpriteRenderer CurrentInlineSpriteRenderer;
    /// <summary>
    /// Chooses which species' sprite fields every frame method reads. It is read anew on each call,
    /// so changing it mid-sequence switches species from the next frame on. A value matching none
    /// of the switch cases leaves the renderer's sprite as it was.
    /// </summary>
    public PenguinCategory CurrentCategory;
    #endregion

    #region Baby_Pygoscelis_adeliae

    #region Walk Animation

    /// <summary>
    /// Walk frames are shown as Move1, Move2, Move3, Move4 and then Move1 again by
    /// SetMoveFrameFive. An unassigned field is null, and assigning null to a renderer's sprite
    /// makes it draw nothing for that frame.
    /// </summary>
    public Sprite Baby_Pygoscelis_adeliae_Move1;

    public Sprite Baby_Pygoscelis_adeliae_Move2;

    public Sprite Baby_Pygoscelis_adeliae_Move3;

    public Sprite Baby_Pygoscelis_adeliae_Move4;

    #endregion

    #region Jump Animation

    /// <summary>
    /// For this category the jump frames go to the tagged renderer, not to the one on this
    /// GameObject.
    /// </summary>
    public Sprite Baby_Pygoscelis_adeliae_Jump1;

    public Sprite Baby_Pygoscelis_adeliae_Jump2;

    public Sprite Baby_Pygoscelis_adeliae_Jump3;

    #endregion

    #region Back Home Animation

    /// <summary>
    /// These are used as Back1, Back2, Back1 by BackHomeOne, BackHomeTwo and BackHomeThree.
    /// </summary>
    public Sprite Baby_Pygoscelis_adeliae_Back1;

    public Sprite Baby_Pygoscelis_adeliae_Back2;
    #endregion

    #region Wow Animation

    /// <summary>
    /// These are used as WoW1, WoW2, WoW1 by WoWFrameOne, WoWFrameTwo and WoWFrameThree.
    /// </summary>
    public Sprite Baby_Pygoscelis_adeliae_WoW1;

    public Sprite Baby_Pygoscelis_adeliae_WoW2;
    #endregion

    #endregion

    #region Aptenodytes_patagonicus

    #region Walk Animation

    /// <summary>
    /// Of this category's fields, the methods below read only the four Move sprites. Its jump,
    /// back-home and wow switch cases are empty, so the Jump, Back and WoW slots are never drawn.
    /// </summary>
    public Sprite Aptenodytes_patagonicus_Move1;

    public Sprite Aptenodytes_patagonicus_Move2;

    public Sprite Aptenodytes_patagonicus_Move3;

    public Sprite Aptenodytes_patagonicus_Move4;

    #endregion

    #region Jump Animation

    public Sprite Aptenodytes_patagonicus_Jump1;

    public Sprite Aptenodytes_patagonicus_Jump2;

    public Sprite Aptenodytes_patagonicus_Jump3;

    #endregion

    #region Back Home Animation

    public Sprite Aptenodytes_patagonicus_Back1;

    public Sprite Aptenodytes_patagonicus_Back2;
    #endregion

    #region Wow Animation

    public Sprite Aptenodytes_patagonicus_WoW1;

    public Sprite Aptenodytes_patagonicus_WoW2;
    #endregion

    #endregion

    #region Eudyptes_chrysoloph

    #region Walk Animation

    /// <summary>
    /// As with Aptenodytes_patagonicus, only the Move sprites of this category are read by the
    /// frame methods.
    /// </summary>
    public Sprite Eudyptes_chrysolophus_Move1;

    public Sprite Eudyptes_chrysolophus_Move2;

    public Sprite Eudyptes_chrysolophus_Move3;

    public Sprite Eudyptes_chrysolophus_Move4;

    #endregion

    #region Jump Animation

    public Sprite Eudyptes_chrysolophus_Jump1;

    public Sprite Eudyptes_chrysolophus_Jump2;

    public Sprite Eudyptes_chrysolophus_Jump3;

    #endregion

    #region Back Home Animation

    public Sprite Eudyptes_chrysolophus_Back1;

    public Sprite Eudyptes_chrysolophus_Back2;
    #endregion

    #region Wow Animation

    public Sprite Eudyptes_chrysolophus_WoW1;

    public Sprite Eudyptes_chrysolophus_WoW2;
    #endregion

    #endregion

    #region Pygoscelis_adeliae

    #region Walk Animation

    /// <summary>
    /// Only the Move sprites of this category are read; its jump, back-home and wow cases do
    /// nothing.
    /// </summary>
    public Sprite Pygoscelis_adeliae_Move1;

    public Sprite Pygoscelis_adeliae_Move2;

    public Sprite Pygoscelis_adeliae_Move3;

    public Sprite Pygoscelis_adeliae_Move4;

    #endregion

    #region Jump Animation

    public Sprite Pygoscelis_adeliae_Jump1;

    public Sprite Pygoscelis_adeliae_Jump2;

    public Sprite Pygoscelis_adeliae_Jump3;

    #endregion

    #region Back Home Animation

    public Sprite Pygoscelis_adeliae_Back1;

    public Sprite Pygoscelis_adeliae_Back2;
    #endregion

    #region Wow Animation

    public Sprite Pygoscelis_adeliae_WoW1;

    public Sprite Pygoscelis_adeliae_WoW2;
    #endregion

    #endregion

    #region Pygoscelis_antarcticus

    #region Walk Animation

    /// <summary>
    /// Only the Move sprites of this category are read; its jump, back-home and wow cases do
    /// nothing.
    /// </summary>
    public Sprite Pygoscelis_antarcticus_Move1;

    public Sprite Pygoscelis_antarcticus_Move2;

    public Sprite Pygoscelis_antarcticus_Move3;

    public Sprite Pygoscelis_antarcticus_Move4;

    #endregion

    #region Jump Animation

    public Sprite Pygoscelis_antarcticus_Jump1;

    public Sprite Pygoscelis_antarcticus_Jump2;

    public Sprite Pygoscelis_antarcticus_Jump3;

    #endregion

    #region Back Home Animation

    public Sprite Pygoscelis_antarcticus_Back1;

    public Sprite Pygoscelis_antarcticus_Back2;
    #endregion

    #region Wow Animation

    public Sprite Pygoscelis_antarcticus_WoW1;

    public Sprite Pygoscelis_antarcticus_WoW2;
    #endregion

    #endregion

    #region Pygoscelis_papua

    #region Walk Animation

    /// <summary>
    /// Only the Move sprites of this category are read; its jump, back-home and wow cases do
    /// nothing.
    /// </summary>
    public Sprite Pygoscelis_papua_Move1;

    public Sprite Pygoscelis_papua_Move2;

    public Sprite Pygoscelis_papua_Move3;

    public Sprite Pygoscelis_papua_Move4;

    #endregion

    #region Jump Animation

    public Sprite Pygoscelis_papua_Jump1;

    public Sprite Pygoscelis_papua_Jump2;

    public Sprite Pygoscelis_papua_Jump3;

    #endregion

    #region Back Home Animation

    public Sprite Pygoscelis_papua_Back1;

    public Sprite Pygoscelis_papua_Back2;
    #endregion

    #region Wow Animation

    public Sprite Pygoscelis_papua_WoW1;

    public Sprite Pygoscelis_papua_WoW2;
    #endregion

    #endregion


    // Those init operators should strictly behind the definition zone
    #region Initial Operators
    private void Awake()
    {
        // Both lookups run here so that frames which never call GetSpriteRender, such as
        // SetMoveFrameTwo, still have renderers. FindGameObjectWithTag returns null when no active
        // object carries the tag, and the chained GetComponent then throws. An active tagged
        // object therefore has to exist when this runs.
        CurrentSpriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        CurrentInlineSpriteRenderer = GameObject.FindGameObjectWithTag("Penguin").GetComponent<SpriteRenderer>();
    }
    #endregion

    #region General Methods
    /// <summary>
    /// Get Animator object's SpriteRenderer object.
    /// </summary>
    private void GetSpriteRender()
    {
        // Repeats Awake's lookups so the first frame of each sequence draws on renderers fetched
        // at that moment. The second and third frames of a sequence skip this and use whatever was
        // cached last.
        CurrentSpriteRenderer = gameObject.GetComponent<SpriteRenderer>();
        CurrentInlineSpriteRenderer = GameObject.FindGameObjectWithTag("Penguin").GetComponent<SpriteRenderer>();
    }
    #endregion

    #region Walk Methods

    private void Start() { }

    /// <summary>
    /// First walk frame: refreshes both renderers, then shows Move1 of the current category on this
    /// GameObject's renderer.
    /// </summary>
    void SetMoveFrameOne()
    {
        // This must come before the switch, because SetMoveFrameTwo through SetMoveFrameFive do
        // not refresh and draw on what it leaves cached.
        GetSpriteRender();

        switch (CurrentCategory)
        {
            case PenguinCategory.Baby_Pygoscelis_adeliae:
                CurrentSpriteRenderer.sprite = Baby_Pygoscelis_adeliae_Move1;
                break;
            case PenguinCategory.Aptenodytes_patagonicus:
                CurrentSpriteRenderer.sprite = Aptenodytes_patagonicus_Move1;
                break;
            case PenguinCategory.Eudyptes_chrysolophus:
                CurrentSpriteRenderer.sprite = Eudyptes_chrysolophus_Move1;
                break;
            case PenguinCategory.Pygoscelis_adeliae:
                CurrentSpriteRenderer.sprite = Pygoscelis_adeliae_Move1;
                break;
            case PenguinCategory.Pygoscelis_antarcticus:
                CurrentSpriteRenderer.sprite = Pygoscelis_antarcticus_Move1;
                break;
            case PenguinCategory.Pygoscelis_papua:
                CurrentSpriteRenderer.sprite = Pygoscelis_papua_Move1;
                break;
        }
    }

    /// <summary>
    /// Second walk frame, showing Move2 on the renderer cached by the last refresh.
    /// </summary>
    void SetMoveFrameTwo()
    {

        switch (CurrentCategory)
        {
            case PenguinCategory.Baby_Pygoscelis_adeliae:
                CurrentSpriteRenderer.sprite = Baby_Pygoscelis_adeliae_Move2;
                break;
            case PenguinCategory.Aptenodytes_patagonicus:
                CurrentSpriteRenderer.sprite = Aptenodytes_patagonicus_Move2;
                break;
            case PenguinCategory.Eudyptes_chrysolophus:
                CurrentSpriteRenderer.sprite = Eudyptes_chrysolophus_Move2;
                break;
            case PenguinCategory.Pygoscelis_adeliae:
                CurrentSpriteRenderer.sprite = Pygoscelis_adeliae_Move2;
                break;
            case PenguinCategory.Pygoscelis_antarcticus:
                CurrentSpriteRenderer.sprite = Pygoscelis_antarcticus_Move2;
                break;
            case PenguinCategory.Pygoscelis_papua:
                CurrentSpriteRenderer.sprite = Pygoscelis_papua_Move2;
                break;
        }
    }

    /// <summary>
    /// Third walk frame, showing Move3 on the same cached renderer.
    /// </summary>
    void SetMoveFrameThree()
    {

        switch (CurrentCategory)
        {
            case PenguinCategory.Baby_Pygoscelis_adeliae:
                CurrentSpriteRenderer.sprite = Baby_Pygoscelis_adeliae_Move3;
                break;
            case PenguinCategory.Aptenodytes_patagonicus:
                CurrentSpriteRenderer.sprite = Aptenodytes_patagonicus_Move3;
                break;
            case PenguinCategory.Eudyptes_chrysolophus:
                CurrentSpriteRenderer.sprite = Eudyptes_chrysolophus_Move3;
                break;
            case PenguinCategory.Pygoscelis_adeliae:
                CurrentSpriteRenderer.sprite = Pygoscelis_adeliae_Move3;
                break;
            case PenguinCategory.Pygoscelis_antarcticus:
                CurrentSpriteRenderer.sprite = Pygoscelis_antarcticus_Move3;
                break;
            case PenguinCategory.Pygoscelis_papua:
                CurrentSpriteRenderer.sprite = Pygoscelis_papua_Move3;
                break;
        }
    }

    /// <summary>
    /// Fourth walk frame, showing Move4.
    /// </summary>
    void SetMoveFrameFour()
    {

        switch (CurrentCategory)
        {
            case PenguinCategory.Baby_Pygoscelis_adeliae:
                CurrentSpriteRenderer.sprite = Baby_Pygoscelis_adeliae_Move4;
                break;
            case PenguinCategory.Aptenodytes_patagonicus:
                CurrentSpriteRenderer.sprite = Aptenodytes_patagonicus_Move4;
                break;
            case PenguinCategory.Eudyptes_chrysolophus:
                CurrentSpriteRenderer.sprite = Eudyptes_chrysolophus_Move4;
                break;
            case PenguinCategory.Pygoscelis_adeliae:
                CurrentSpriteRenderer.sprite = Pygoscelis_adeliae_Move4;
                break;
            case PenguinCategory.Pygoscelis_antarcticus:
                CurrentSpriteRenderer.sprite = Pygoscelis_antarcticus_Move4;
                break;
            case PenguinCategory.Pygoscelis_papua:
                CurrentSpriteRenderer.sprite = Pygoscelis_papua_Move4;
                break;
        }
    }

    /// <summary>
    /// The fifth walk frame repeats Move1 without a refresh. Five calls in order read Move1, Move2,
    /// Move3, Move4, Move1, so the walk ends on the pose it started with.
    /// </summary>
    void SetMoveFrameFive()
    {

        switch (CurrentCategory)
        {
            case PenguinCategory.Baby_Pygoscelis_adeliae:
                CurrentSpriteRenderer.sprite = Baby_Pygoscelis_adeliae_Move1;
                break;
            case PenguinCategory.Aptenodytes_patagonicus:
                CurrentSpriteRenderer.sprite = Aptenodytes_patagonicus_Move1;
                break;
            case PenguinCategory.Eudyptes_chrysolophus:
                CurrentSpriteRenderer.sprite = Eudyptes_chrysolophus_Move1;
                break;
            case PenguinCategory.Pygoscelis_adeliae:
                CurrentSpriteRenderer.sprite = Pygoscelis_adeliae_Move1;
                break;
            case PenguinCategory.Pygoscelis_antarcticus:
                CurrentSpriteRenderer.sprite = Pygoscelis_antarcticus_Move1;
                break;
            case PenguinCategory.Pygoscelis_papua:
                CurrentSpriteRenderer.sprite = Pygoscelis_papua_Move1;
                break;
        }
    }

    #endregion

    #region Back Home Methods

    /// <summary>
    /// First back-home frame: refreshes the renderers, then shows Back1 on this GameObject for
    /// Baby_Pygoscelis_adeliae only. Every other listed category hits an empty case, and the
    /// renderer keeps whatever sprite was last drawn on it.
    /// </summary>
    void BackHomeOne()
    {
        GetSpriteRender();

        switch (CurrentCategory)
        {
            case PenguinCategory.Baby_Pygoscelis_adeliae:
                CurrentSpriteRenderer.sprite = Baby_Pygoscelis_adeliae_Back1;
                break;
            case PenguinCategory.Aptenodytes_patagonicus:
                break;
            case PenguinCategory.Eudyptes_chrysolophus:
                break;
            case PenguinCategory.Pygoscelis_adeliae:
                break;
            case PenguinCategory.Pygoscelis_antarcticus:
                break;
            case PenguinCategory.Pygoscelis_papua:
                break;
        }
    }

    /// <summary>
    /// Second back-home frame, showing Back2 for Baby_Pygoscelis_adeliae on the renderer cached by
    /// the last refresh; other categories change nothing.
    /// </summary>
    void BackHomeTwo()
    {

        switch (CurrentCategory)
        {
            case PenguinCategory.Baby_Pygoscelis_adeliae:
                CurrentSpriteRenderer.sprite = Baby_Pygoscelis_adeliae_Back2;
                break;
            case PenguinCategory.Aptenodytes_patagonicus:
                break;
            case PenguinCategory.Eudyptes_chrysolophus:
                break;
            case PenguinCategory.Pygoscelis_adeliae:
                break;
            case PenguinCategory.Pygoscelis_antarcticus:
                break;
            case PenguinCategory.Pygoscelis_papua:
                break;
        }
    }

    /// <summary>
    /// The third back-home frame delegates to BackHomeOne, so it shows Back1 again and also
    /// refreshes both renderer caches.
    /// </summary>
    void BackHomeThree()
    {
        BackHomeOne();
    }


    #endregion

    #region Wow Methods

    /// <summary>
    /// First wow frame: refreshes the renderers, then shows WoW1 on this GameObject for
    /// Baby_Pygoscelis_adeliae. The other listed categories leave the sprite untouched.
    /// </summary>
    void WoWFrameOne()
    {
        GetSpriteRender();
        switch (CurrentCategory)
        {
            case PenguinCategory.Baby_Pygoscelis_adeliae:
                CurrentSpriteRenderer.sprite = Baby_Pygoscelis_adeliae_WoW1;
                break;
            case PenguinCategory.Aptenodytes_patagonicus:
                break;
            case PenguinCategory.Eudyptes_chrysolophus:
                break;
            case PenguinCategory.Pygoscelis_adeliae:
                break;
            case PenguinCategory.Pygoscelis_antarcticus:
                break;
            case PenguinCategory.Pygoscelis_papua:
                break;
        }
    }

    /// <summary>
    /// Second wow frame, showing WoW2 for Baby_Pygoscelis_adeliae without a refresh.
    /// </summary>
    void WoWFrameTwo()
    {

        switch (CurrentCategory)
        {
            case PenguinCategory.Baby_Pygoscelis_adeliae:
                CurrentSpriteRenderer.sprite = Baby_Pygoscelis_adeliae_WoW2;
                break;
            case PenguinCategory.Aptenodytes_patagonicus:
                break;
            case PenguinCategory.Eudyptes_chrysolophus:
                break;
            case PenguinCategory.Pygoscelis_adeliae:
                break;
            case PenguinCategory.Pygoscelis_antarcticus:
                break;
            case PenguinCategory.Pygoscelis_papua:
                break;
        }
    }

    /// <summary>
    /// The third wow frame reruns WoWFrameOne, giving the sequence WoW1, WoW2, WoW1.
    /// </summary>
    void WoWFrameThree()
    {
        WoWFrameOne();
    }

    #endregion

    #region Jump Methods

    /// <summary>
    /// First jump frame: refreshes the renderers, then writes Jump1 to CurrentInlineSpriteRenderer,
    /// the tagged object's renderer. The sprite on this GameObject stays as it was. Only
    /// Baby_Pygoscelis_adeliae gets a jump sprite here.
    /// </summary>
    void PenguinJumpOne()
    {
        GetSpriteRender();

        switch (CurrentCategory)
        {
            case PenguinCategory.Baby_Pygoscelis_adeliae:
                CurrentInlineSpriteRenderer.sprite = Baby_Pygoscelis_adeliae_Jump1;
                break;
            case PenguinCategory.Aptenodytes_patagonicus:
                break;
            case PenguinCategory.Eudyptes_chrysolophus:
                break;
            case PenguinCategory.Pygoscelis_adeliae:
                break;
            case PenguinCategory.Pygoscelis_antarcticus:
                break;
            case PenguinCategory.Pygoscelis_papua:
                break;
        }
    }

    /// <summary>
    /// Second jump frame, showing Jump2 on the tagged renderer cached by the last refresh.
    /// </summary>
    void PenguinJumpTwo()
    {

        switch (CurrentCategory)
        {
            case PenguinCategory.Baby_Pygoscelis_adeliae:
                CurrentInlineSpriteRenderer.sprite = Baby_Pygoscelis_adeliae_Jump2;
                break;
            case PenguinCategory.Aptenodytes_patagonicus:
                break;
            case PenguinCategory.Eudyptes_chrysolophus:
                break;
            case PenguinCategory.Pygoscelis_adeliae:
                break;
            case PenguinCategory.Pygoscelis_antarcticus:
                break;
            case PenguinCategory.Pygoscelis_papua:
                break;
        }

    }

    /// <summary>
    /// Third jump frame, showing Jump3 on the tagged renderer.
    /// </summary>
    void PenguinJumpThree()
    {

        switch (CurrentCategory)
        {
            case PenguinCategory.Baby_Pygoscelis_adeliae:
                CurrentInlineSpriteRenderer.sprite = Baby_Pygoscelis_adeliae_Jump3;
                break;
            case PenguinCategory.Aptenodytes_patagonicus:
                break;
            case PenguinCategory.Eudyptes_chrysolophus:
                break;
            case PenguinCategory.Pygoscelis_adeliae:
                break;
            case PenguinCategory.Pygoscelis_antarcticus:
                break;
            case PenguinCategory.Pygoscelis_papua:
                break;
        }
    }

    /// <summary>
    /// The fourth jump frame reruns PenguinJumpOne. The sequence is Jump1, Jump2, Jump3, Jump1,
    /// with a renderer refresh at both ends.
    /// </summary>
    void PenguinJumpFour()
    {
        PenguinJumpOne();
    }

    #endregion

    #region Additional Methods

    /// <summary>
    /// Clears this GameObject's sprite so its renderer draws nothing. It uses the cached renderer,
    /// so Awake must have run first.
    /// </summary>
    void SetOutLineSpriteEmpty()
    {
        CurrentSpriteRenderer.sprite = null;
    }

    /// <summary>
    /// Clears the sprite on the tagged object's renderer, the one the jump frames write to, so
    /// whatever jump frame was last shown disappears.
    /// </summary>
    void SetInlineSpriteEmpty()
    {
        CurrentInlineSpriteRenderer.sprite = null;
    }

    private void Update() { }

    #endregion

}
