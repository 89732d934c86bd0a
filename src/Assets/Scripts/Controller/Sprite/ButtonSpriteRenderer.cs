/*
 * Invokes the inspector-assigned StartFunction event whenever this object's collider receives a
 * mouse press.
 */
using UnityEngine;
using UnityEngine.Events;

public class ButtonSpriteRenderer : MonoBehaviour
{
    public UnityEvent StartFunction;

    private void Start()
    {
        Debug.LogWarning(">>> StartFunction要註冊方法");
    }

    private void OnMouseDown()
    {
        StartFunction.Invoke();
    }
}
