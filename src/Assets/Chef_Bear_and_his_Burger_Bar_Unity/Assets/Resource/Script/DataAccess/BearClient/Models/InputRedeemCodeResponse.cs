/*
 * Response holding redeem code rewards as RewardData entries; the list stays null unless assigned.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class InputRedeemCodeResponse : BearClientResponse
    {
        public InputRedeemCodeResponse()
        {
        }
        public List<RewardData> RewardDataList { get; set; }
    }
}
