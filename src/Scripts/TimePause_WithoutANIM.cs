using UnityEngine;

/// <summary>
/// Declares no members, so attaching it adds no behaviour.
/// </summary>
public class TimePause_WithoutANIM : MonoBehaviour
{
}
