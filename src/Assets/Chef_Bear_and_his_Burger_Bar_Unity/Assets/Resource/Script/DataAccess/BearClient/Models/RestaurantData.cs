/*
 * Describes one restaurant: index, type, floor level, active flag, wall material and decorations
 * keyed by int position.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class RestaurantData
    {
        public int Index { get; set; }
        public string RestaurantType { get; set; }
        public int FloorLevel { get; set; }
        public bool IsUsing { get; set; }
        public DecorationData WallMaterial { get; set; }
        /// <summary>
        /// Starts empty, so lookups on a fresh instance need no null check.
        /// </summary>
        public Dictionary<int, DecorationData> Dic_PositionItem { get; set; } = new Dictionary<int, DecorationData>();
    }
}
