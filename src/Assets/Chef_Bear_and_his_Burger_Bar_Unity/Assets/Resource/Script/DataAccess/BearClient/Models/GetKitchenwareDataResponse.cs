/*
 * Returns the kitchenware entries as a list of KitchenwareData.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetKitchenwareDataResponse : BearClientResponse
    {
        public GetKitchenwareDataResponse()
        {
        }
        public List<KitchenwareData> KitchenwareDataList { get; set; }
    }
}
