/*
 * Plain data holding three kitchen positions; it does no calculation itself.
 */
using System;
using UnityEngine;

/// <summary>
/// 廚房的左、中、右位置
/// </summary>
[Serializable]
public struct AnchorPoint
{
    public Vector3 L_Point;
    public Vector3 C_Point;
    public Vector3 R_Point;
}
