/// <summary>
/// ChangeScene 換場景的觸發方式
/// </summary>
public enum ChangeButtonOption
{
    /// <summary>
    /// OnPointerDown is 0, so an unset option triggers on pointer down.
    /// </summary>
    OnPointerDown,
    OnMouseDown,
    OnMouseUp
}
