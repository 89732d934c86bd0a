/*
 * Reports seconds of online time (AddTime) to /Authenticate/AddPlayerAccumulateOnlineTime, with
 * the timeout lowered from the default 30000 to 5000.
 */
using UnityEngine;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class AddPlayerAccumulateOnlineTimeRequest : BearClientRequest
    {
        public AddPlayerAccumulateOnlineTimeRequest()
        {
            Path = "/Authenticate/AddPlayerAccumulateOnlineTime";
            TimeOut = 5000;
        }

        public int AddTime { get; set; }
    }
}
