/*
 * Response with current energy and a nullable UpdateEnergyTime, which is null when no time is
 * given.
 */
using System;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class UpdatePlayerEnergyResponse : BearClientResponse
    {
        public UpdatePlayerEnergyResponse()
        {
        }
        public int Energy { get; set; }
        public DateTime? UpdateEnergyTime { get; set; }
    }
}
