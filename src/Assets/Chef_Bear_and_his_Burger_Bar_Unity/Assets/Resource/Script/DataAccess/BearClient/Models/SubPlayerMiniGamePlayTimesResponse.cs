/*
 * Response with mini game energy, VitaminB quantity and remaining ad watch times.
 */
using System;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class SubPlayerMiniGamePlayTimesResponse : BearClientResponse
    {
        public SubPlayerMiniGamePlayTimesResponse()
        {
        }
        public int MiniGameEnergy { get; set; }
        /// <summary>
        /// Nullable, so a missing recover time is null rather than a default DateTime.
        /// </summary>
        public DateTime? EnergyRecoverTime { get; set; }
        public int VitaminBQty { get; set; }
        public int RemainWatchADTimes { get; set; }
    }
}
