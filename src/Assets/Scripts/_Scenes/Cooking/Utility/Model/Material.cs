/*
 * Static slots for three materials, Default, Light and Current, shared across the scene.
 */
using UnityEngine;

namespace Assets.Resource.Cooking
{
    public static class BearCookingMaterial
    {
        public static Material Default { get; set; }

        public static Material Light { get; set; }

        public static Material Current { get; set; }
    }
}
