/*
 * Keeps this object's x within a range where a view as wide as the main camera's stays over the
 * fishPanel sprite. Awake derives the range from the sprite's scaled width and the camera's
 * orthographic half-width, taking the main camera's x at that moment as the panel centre. It also
 * publishes the panel's own edges as static values. ToRightMove and ToLeftMove shift x by 2 units
 * per second and clamp after each step, so they are meant to be called every frame while moving.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    public Transform fishPanel;

    private SpriteRenderer fishPanelSprite;

    private float spriteHalfWidth;
    private float cameraHalfWidth;

    public Vector3 spritePos;
    public Vector3 leftBoundPos; 
    
    //MAX_X 是指右上側的 X
    private float MAX_X = 0;
    //MIN_X 是指坐下側的 X
    private float MIN_X = 0;

    public static float fishPanelMAX_X = 0;
    public static float fishPanelMIN_X = 0;

    void Awake()
    {
        // Example: a sprite 20 units wide at scale 1 gives spriteHalfWidth 10, and
        // orthographicSize 5 at aspect 1.6 gives cameraHalfWidth 8. With the camera at x 0, the
        // clamp range is -2 to 2 and the panel edges are -10 and 10.
        fishPanelSprite = this.fishPanel.GetComponent<SpriteRenderer>();
        //SpriteRenderer.Sprite.Bounds.Max=>右上側XY的最大值 主要時間找最右上角的X距離 
        //SpriteRenderer.Sprite.Bounds.Min=>坐下側XY的最小值 主要時間找最左下角的X距離
        //fishPanel.localScale.x 指魚板圖片整體的Scale
        spriteHalfWidth = (fishPanelSprite.sprite.bounds.max.x - fishPanelSprite.sprite.bounds.min.x) * fishPanel.localScale.x / 2f;
        //首先他是依螢幕高度為基礎，所以要乘 (居中為主hight/2)
        //orthographicSize 是指 相機看到世界由中心往下左&右&上的距離，依定義他等同於Camera.main.hight/2;
        cameraHalfWidth = Camera.main.orthographicSize * Camera.main.aspect;
        //MAX_X 是指右上側的 X，所以要"把魚板中心看作是中心點"+"魚板中心點往右側加上最大範圍"-"魚板中心點到螢幕中心的X距離"
        MAX_X = Camera.main.transform.position.x + spriteHalfWidth - cameraHalfWidth;
        //MIN_X 是指坐下側的 X，所以要"把魚板中心看作是中心點"-"魚板中心點往左側加上最大範圍"+"魚板中心點到螢幕中心的X距離"
        MIN_X = Camera.main.transform.position.x - spriteHalfWidth + cameraHalfWidth;

        //算出魚板裡的剪裁邊
        fishPanelMAX_X = Camera.main.transform.position.x + spriteHalfWidth;
        // Static, so other scripts can read the panel edges without a reference; they hold the
        // values from the last CameraMove to run Awake.
        fishPanelMIN_X = Camera.main.transform.position.x - spriteHalfWidth;

    }

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
     
    }

    public void ToRightMove()
    {
        // Translate works in this object's local space by default; the clamp afterwards works on
        // world x.
        this.gameObject.transform.Translate(Vector2.right * Time.deltaTime * 2);
        SetBoundClamp();
    }

    public void ToLeftMove()
    {
        this.gameObject.transform.Translate(Vector2.left * Time.deltaTime * 2);
        SetBoundClamp();
    }

    /// <summary>
    /// Only x is limited, while y and z are kept as they are.
    /// </summary>
    private void SetBoundClamp()
    {
        //Mathf.Clamp 在最大值最小值間整理 this.transform.position.X 並回傳新數值
        this.transform.position = new Vector3(
            Mathf.Clamp(this.transform.position.x, MIN_X, MAX_X),
            this.transform.position.y,
            this.transform.position.z);
    }

    /// <summary>
    /// Recomputes both widths so scale changes since Awake count, then puts the object at the right
    /// bound, one unit above the camera and at the camera's z.
    /// </summary>
    private void SetRight()
    {
        //首先他是依螢幕高度為基礎，所以要乘 (居中為主hight/2)
        //Sprite.Bounds.Max=>右上側XY的最大值 主要時間找最右上角的X距離 
        //fishPanel.localScale.x 指魚板圖片整體的Scale
        spriteHalfWidth = (fishPanelSprite.sprite.bounds.max.x - fishPanelSprite.sprite.bounds.min.x) * fishPanel.localScale.x / 2f;
        //首先他是依螢幕高度為基礎，所以要乘 (居中為主hight/2)
        //orthographicSize 是指 相機看到世界由中心往下左&右&上的距離，依定義他等同於Camera.main.hight/2;
        cameraHalfWidth = Camera.main.orthographicSize * Camera.main.aspect;
        this.transform.position = new Vector3(
            Camera.main.transform.position.x + spriteHalfWidth - cameraHalfWidth,
            Camera.main.transform.position.y + 1,
            Camera.main.transform.position.z
        );
    }
}
