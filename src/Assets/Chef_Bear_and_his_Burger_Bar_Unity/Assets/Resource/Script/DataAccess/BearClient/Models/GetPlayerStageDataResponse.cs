/*
 * Returns the stage entries as a list of PlayerStageData.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetPlayerStageDataResponse : BearClientResponse
    {
        public GetPlayerStageDataResponse()
        {
        }
        public List<PlayerStageData> PlayerStageDataList { get; set; }
    }
}
