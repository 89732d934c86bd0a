/*
 * Resizes this panel's height to fit its grid children on Start and on each enable, keeping the
 * width.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdjustScrollPanel : MonoBehaviour
{
    private float panelHeight;
    private float childPanelHeight;
    private float offset;
    private float paddingTop;
    private int columnCount;
    private Image panelImage;
    // Use this for initialization
    void Start()
    {
        panelImage = GetComponent<Image>();
        SetPanelHeight();
    }

    private void OnEnable()
    {
        panelImage = GetComponent<Image>();
        SetPanelHeight();
    }



    public void SetPanelHeight()
    {
        childPanelHeight = GetComponent<GridLayoutGroup>().cellSize.y;
        offset = GetComponent<GridLayoutGroup>().spacing.y;
        paddingTop = GetComponent<GridLayoutGroup>().padding.top;
        columnCount = GetComponent<GridLayoutGroup>().constraintCount;

        // Rows are the child count divided by constraintCount, rounded up; gaps are the count
        // minus one divided the same way, rounded down. For example, 5 children, 2 columns, cell
        // 100, spacing 10 and padding 20 give 300 + 20 + 20 = 340. Only the top padding is added.
        panelHeight = (childPanelHeight * Mathf.Ceil((float)transform.childCount / (float)columnCount)) + offset * Mathf.Floor((float)(transform.childCount - 1) / (float)columnCount) + paddingTop;
        panelImage.rectTransform.sizeDelta = new Vector2(panelImage.rectTransform.sizeDelta.x, panelHeight);
    }

    public float GetPanelHeight()
    {
        return panelHeight;
    }
}
