using UnityEngine;

/// <summary>
/// 任務板上的大熊
/// </summary>
public class MenuBear : MonoBehaviour
{
}
