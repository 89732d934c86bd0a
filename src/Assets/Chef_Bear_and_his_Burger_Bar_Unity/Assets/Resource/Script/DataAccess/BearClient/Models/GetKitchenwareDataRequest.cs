/*
 * Sends a list of type strings to GetKitchenwareData, so one request can name several kitchenware
 * types.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetKitchenwareDataRequest : BearClientRequest
    {
        public GetKitchenwareDataRequest()
        {
            Path = "/Authenticate/GetKitchenwareData";
        }
        public List<string> TypeList { get; set; }
    }
}
