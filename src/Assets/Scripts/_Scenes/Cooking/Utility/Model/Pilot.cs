/*
 * Three static lists of Pilot records, each holding an object with its current and target
 * positions. Limousines also tracks one current object.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Resource.Cooking
{
    public static class Scooter
    {
        public static List<Pilot> Value = new List<Pilot>();
    }

    public static class Bus
    {
        public static List<Pilot> Value = new List<Pilot>();
    }

    public static class Limousines
    {
        public static List<Pilot> Value = new List<Pilot>();

        public static GameObject CurrentLimousines { get; set; }
    }

    public class Pilot
    {
        public Vector3 Position { get; set; }

        public Vector3 TargetPosition { get; set; }

        public GameObject Obj { get; set; }

    }
}
