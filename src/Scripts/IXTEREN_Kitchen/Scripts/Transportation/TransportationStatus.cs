/*
 * Where a moving object spawns, faces and heads, and how fast it goes; HotAirBalloon moves toward
 * TargetPos at MoveSpeed units per second.
 */
using System;
using UnityEngine;

/// <summary>
/// 交通物件的屬性: 生成位置、朝向、目標位置、速度、停留時間
/// </summary>
[Serializable]
public struct TransportationStatus
{
    public SpawnPos SpawnPos;
    public TargetDirection TargetDir;
    public Vector3 TargetPos;
    public float MoveSpeed;
    public float StayTime;
}
