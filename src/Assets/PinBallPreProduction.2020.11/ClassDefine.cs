/*
 * Two static dictionaries keep per-category ball counts, shared across the whole program.
 */
using System.Collections.Generic;
using UnityEngine;

public struct BallStasticData
{
    public static Dictionary<BallCategory, int> ball_count = new Dictionary<BallCategory, int>();
    public static Dictionary<BallCategory, int> ball_total_count = new Dictionary<BallCategory, int>();
}
