/*
 * Returns the exchangeable products as a list of BonusProductData.
 */
using System.Collections.Generic;

namespace Assets.Resource.Common.Script.DataAccess.BearClient
{
    public class GetBonusProductListResponse : BearClientResponse
    {
        public GetBonusProductListResponse()
        {
        }
        public List<BonusProductData> BonusProductList { get; set; }
    }
}
