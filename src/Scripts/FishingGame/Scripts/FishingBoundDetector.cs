/*
 * Each frame, builds an axis-aligned rectangle from two marker objects and draws it as green debug
 * lines. It then tests the target's position against each edge. For every edge that is reached, it
 * fires that edge's UnityEvent and redraws the edge in red. Events fire on every frame the target
 * stays at or past an edge, not just once when it crosses. Beyond a corner, two events fire in the
 * same frame.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[Serializable]
public class FishingBoundDetector : MonoBehaviour
{
    public GameObject test1;
    public GameObject test2;
    public GameObject testTarget;

    private Vector3 firstBoundPoint;
    private Vector3 secondBoundPoint;
    private Vector3 detectTarget;

    private float x_Left;
    private float x_Right;
    private float y_Top;
    private float y_Bottom;

    private Vector2 leftTopPoint;
    private Vector2 rightTopPoint;
    private Vector2 leftBottomPoint;
    private Vector2 rightBottomPoint;

    [SerializeField]
    private UnityEvent _OnReachLeft = new UnityEvent();

    [SerializeField]
    private UnityEvent _OnReachRight = new UnityEvent();

    [SerializeField]
    private UnityEvent _OnReachTop = new UnityEvent();

    [SerializeField]
    private UnityEvent _OnReachBottom = new UnityEvent();
    // Update is called once per frame
    void Update()
    {
        Detector(test1, test2, testTarget);
    }

    /// <summary>
    /// The markers may be in any order, because SortPosition puts them into left/right and
    /// top/bottom first.
    /// </summary>
    public void Detector(GameObject boundItem1, GameObject boundItem2, GameObject target)
    {
        firstBoundPoint = boundItem1.transform.position;
        secondBoundPoint = boundItem2.transform.position;
        SortPosition(firstBoundPoint, secondBoundPoint);

        // A duration of one frame's deltaTime keeps each debug line visible for about one frame,
        // so the outline follows the markers as they move.
        Debug.DrawLine(rightBottomPoint, rightTopPoint, Color.green, Time.deltaTime);
        Debug.DrawLine(rightTopPoint, leftTopPoint, Color.green, Time.deltaTime);
        Debug.DrawLine(leftTopPoint, leftBottomPoint, Color.green, Time.deltaTime);
        Debug.DrawLine(leftBottomPoint, rightBottomPoint, Color.green, Time.deltaTime);

        // The comparisons include equality, so a target exactly on an edge counts as reaching it.
        if (testTarget.transform.position.x <= x_Left)
        {
            _OnReachLeft?.Invoke();
            Debug.DrawLine(leftTopPoint, leftBottomPoint, Color.red, Time.deltaTime);
        }

        if (testTarget.transform.position.x >= x_Right)
        {
            _OnReachRight?.Invoke();
            Debug.DrawLine(rightBottomPoint, rightTopPoint, Color.red, Time.deltaTime);
        }

        if (testTarget.transform.position.y >= y_Top)
        {
            _OnReachTop?.Invoke();
            
            Debug.DrawLine(rightTopPoint, leftTopPoint, Color.red, Time.deltaTime);
        }

        if (testTarget.transform.position.y <= y_Bottom)
        {
            _OnReachBottom?.Invoke();
            
            Debug.DrawLine(leftBottomPoint, rightBottomPoint, Color.red, Time.deltaTime);
        }
    }
    /// <summary>
    /// Example: pos1 (3, -1) and pos2 (-2, 4) give x_Left -2, x_Right 3, y_Bottom -1 and y_Top 4.
    /// When the two values are equal, the else branch runs, and both edges get the same value.
    /// </summary>
    private void SortPosition(Vector3 pos1, Vector3 pos2)
    {
        if (pos1.x > pos2.x)
        {
            x_Right = pos1.x;
            x_Left = pos2.x;
        }
        else
        {
            x_Right = pos2.x;
            x_Left = pos1.x;
        }

        if (pos1.y > pos2.y)
        {
            y_Top = pos1.y;
            y_Bottom = pos2.y;
        }
        else
        {
            y_Top = pos2.y;
            y_Bottom = pos1.y;
        }

        rightBottomPoint = new Vector2(x_Right, y_Bottom);
        rightTopPoint = new Vector2(x_Right, y_Top);
        leftBottomPoint = new Vector2(x_Left, y_Bottom);
        leftTopPoint = new Vector2(x_Left, y_Top);
    }
}
