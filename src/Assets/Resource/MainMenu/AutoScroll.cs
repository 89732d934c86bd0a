/*
 * Pans a strip of landmarks horizontally in three phases driven from Update. First comes a fast
 * run from the start position to minPanelWidth, then a slower run to a randomly chosen stop, then
 * an endless slow back-and-forth between the two ends. Start measures the children and places the
 * strip, ResetLandMark restarts the sequence, and CanMove gates all motion.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoScroll : MonoBehaviour {

    // 最大移動範圍
    private float panelWidth = 0;
    private float childPanelWidth = 0;
    private float offset = 0;
    private RectTransform panelRect;

    // 巡航資料
    private float MoveSpeed = 30;
    private float maxPanelWidth = 0;
    private float minPanelWidth = -540;

    private float targetPanelPosX = 0;
    private float panelRectPosX = 0;
    public bool CanMove = false;

    // 巡航步驟。0:右到左、1:左到右、2:左右左右
    private int currentStep = 0;

    void Awake()
    {
        panelRect = GetComponent<RectTransform>();
    }
	
	// Use this for initialization
	void Start () {
        SetAllLandMarkWidth();
	}
	
	// Update is called once per frame
	void Update () {
        if (CanMove)
        {
            MoveLandMarkPos();
        }
	}

    void SetAllLandMarkWidth()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            childPanelWidth += transform.GetChild(i).GetComponent<RectTransform>().sizeDelta.x;
        }

        offset = GetComponent<HorizontalLayoutGroup>().spacing;
        panelWidth = childPanelWidth + offset * (transform.childCount - 1);
        // With a panel width of 1620, maxPanelWidth = -(1620 - 540) = -1080. The strip therefore
        // starts at x = -1080, and step 0 pans it to -540.
        maxPanelWidth = -(GetComponent<RectTransform>().sizeDelta.x + minPanelWidth);

        targetPanelPosX = minPanelWidth;
        panelRect.anchoredPosition = new Vector2(maxPanelWidth, panelRect.anchoredPosition.y);

        CanMove = true;
    }

    /// <summary>
    /// 將LandMark位置重設到最左側(起始位置)
    /// </summary>
    public void ResetLandMark()
    {
        currentStep = 0;
        targetPanelPosX = minPanelWidth;
        panelRect.anchoredPosition = new Vector2(maxPanelWidth, panelRect.anchoredPosition.y);
    }

    /// <summary>
    /// 控制LandMark移動
    /// </summary>
    public void MoveLandMarkPos()
    {
        switch (currentStep)
        {
            case 0:
                // MoveTowards returns the target exactly once it is within one step, so this float
                // equality does end each phase.
                if (panelRectPosX != targetPanelPosX)
                {
                    // Speed is 30 * 40 = 1200 units per second.
                    panelRectPosX = Mathf.MoveTowards(panelRect.anchoredPosition.x, targetPanelPosX, Time.deltaTime * MoveSpeed * 40);
                    panelRect.anchoredPosition = new Vector2(panelRectPosX, panelRect.anchoredPosition.y);
                }
                else
                {
                    int RandomNum = Random.Range(0, 3);
                    // RandomNum is 0, 1 or 2. With maxPanelWidth at -1080, the target becomes
                    // -540, -900 or -1260.
                    targetPanelPosX = minPanelWidth + (maxPanelWidth * (RandomNum / (float)3));
                    currentStep++;
                }
                break;
            case 1:
                if (panelRectPosX != targetPanelPosX)
                {
                    // Speed is 30 * 35 = 1050 units per second.
                    panelRectPosX = Mathf.MoveTowards(panelRect.anchoredPosition.x, targetPanelPosX, Time.deltaTime * MoveSpeed * 35);
                    panelRect.anchoredPosition = new Vector2(panelRectPosX, panelRect.anchoredPosition.y);
                }
                else
                {
                    targetPanelPosX = maxPanelWidth;
                    currentStep++;
                }
                break;
            case 2:
                if (panelRectPosX != targetPanelPosX)
                {
                    // Uses MoveSpeed alone, 30 units per second, for the slow patrol.
                    panelRectPosX = Mathf.MoveTowards(panelRect.anchoredPosition.x, targetPanelPosX, Time.deltaTime * MoveSpeed);
                    panelRect.anchoredPosition = new Vector2(panelRectPosX, panelRect.anchoredPosition.y);
                }
                else
                {
                    // Toggles the target between minPanelWidth and maxPanelWidth, so this phase
                    // never ends on its own.
                    targetPanelPosX = (targetPanelPosX != minPanelWidth)? minPanelWidth : maxPanelWidth;
                }
                break;
        }
    }
}
