/*
 * Animates a UI item in two steps, one frame at a time. It first grows to 1.1 times its scale,
 * then slides its anchored position to TargetAnchoredPosition while turning toward 35 degrees
 * about z. At the end it destroys its GameObject and calls OnFinish.
 */
using UnityEngine;

public class StoreItemEffect : MonoBehaviour
{
    private RectTransform selfRectTransform;
    private Vector3 targetLocalScale;

    public Vector3 TargetPosition = new Vector3(0, -5f, 90);
    public Vector2 TargetAnchoredPosition;

    /// <summary>
    /// 0 means scaling, 1 means moving, and 2 means finished, after which Update does nothing.
    /// </summary>
    private int currentStep = 0;

    public delegate void StoreItemEffectDelegate();
    public StoreItemEffectDelegate OnFinish;
    void Start()
    {
        selfRectTransform = GetComponent<RectTransform>();
        // Keeps the current x so that only y changes during the slide; the y comes from whoever
        // sets TargetAnchoredPosition.
        TargetAnchoredPosition.x = selfRectTransform.anchoredPosition.x;
        targetLocalScale = new Vector3(transform.localScale.x * 1.1f, transform.localScale.y * 1.1f, 1);
        TargetPosition = new Vector3(transform.position.x, -5f, 90);
    }

    // Update is called once per frame
    void Update()
    {
        switch (currentStep)
        {
            case 0:
                // Grows at 0.3 units per second until x is within 0.01 of its target; starting
                // from (1, 1, 1), this takes roughly 0.4 seconds.
                if ((targetLocalScale.x - this.transform.localScale.x) > 0.01f)
                {
                    this.transform.localScale = Vector3.MoveTowards(this.transform.localScale, targetLocalScale, Time.deltaTime * 0.3f);
                }
                else
                {
                    currentStep++;
                }
                break;
            case 1:
                if (selfRectTransform.anchoredPosition != TargetAnchoredPosition)
                {
                    selfRectTransform.anchoredPosition = Vector2.MoveTowards(selfRectTransform.anchoredPosition, TargetAnchoredPosition, Time.deltaTime * 1500);
                    selfRectTransform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(new Vector3(0, 0, 35)), Time.deltaTime * 3);
                }
                else
                {
                    // Destroy takes effect at the end of the frame, so OnFinish still runs;
                    // OnFinish must be assigned, or the call throws.
                    Destroy(this.gameObject);
                    OnFinish();
                    currentStep++;
                }
                break;
        }
    }
}
